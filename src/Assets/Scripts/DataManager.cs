/*
 * Holds numeric and text values behind UnityMemoryProtector, and converts InGameData (a scene's
 * coin and collection records) to and from bytes in four formats. IntData, FloatData and
 * StringData keep only a byte buffer and an index: each setter hands the value to
 * UnityMemoryProtector.Encrypt, which fills that pair by reference, and each getter passes the
 * pair to Decrypt. InGameDataSerializer has matching static serialize and deserialize methods for
 * XML, BinaryFormatter, a compact JSON map and a hand-packed byte layout. Bytes must be read back
 * by the partner of the method that wrote them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// 시즌 데이터 저장 및 처리
/// </summary>
public class SeasonData {
    public SeasonData() {
    }
}

/// <summary>
/// 정수형 데이터 저장 및 처리
/// </summary>
public class IntData {
    /// <summary>
    /// Index and buffer are written together by Encrypt and read together by Decrypt, so they only
    /// mean something as a pair and neither should be changed on its own.
    /// </summary>
    private int m_IntDataIndex;
    private byte[] m_IntDataBuffer;

    /// <summary>
    /// Both constructors go through the Data setter so the buffer and index are filled before the
    /// first read.
    /// </summary>
    public IntData() {
        Data = 0;
    }
    public IntData(int data) {
        Data = data;
    }
    /// <summary>
    /// 정수형 데이터 가져오기
    /// </summary>
    public int Data {
        get {
            // Decrypt writes the value into temp by reference, and the starting 0 is what comes
            // back if it leaves temp untouched.
            int temp = 0;
            UnityMemoryProtector.Decrypt(ref temp, m_IntDataBuffer, m_IntDataIndex);
            return temp;
        }
        set {
            // Both fields are passed by ref so Encrypt may replace them, and the getter reads
            // whatever pair was stored last.
            UnityMemoryProtector.Encrypt(value, ref m_IntDataBuffer, ref m_IntDataIndex);
        }
    }
}

/// <summary>
/// 소수형 데이터 저장 및 처리
/// </summary>
public class FloatData {
    /// <summary>
    /// The buffer and index are paired the same way as in IntData, here holding a float.
    /// </summary>
    private int m_FloatDataIndex;
    private byte[] m_FloatDataBuffer;

    public FloatData() {
        Data = 0f;
    }

    public FloatData(float data) {
        Data = data;
    }

    /// <summary>
    /// 소수형 데이터 가져오기
    /// </summary>
    public float Data {
        get {
            float temp = 0;
            UnityMemoryProtector.Decrypt(ref temp, m_FloatDataBuffer, m_FloatDataIndex);
            return temp;
        }
        set {
            UnityMemoryProtector.Encrypt(value, ref m_FloatDataBuffer, ref m_FloatDataIndex);
        }
    }
}

/// <summary>
/// 문자열 데이터 저장 및 처리
/// </summary>
public class StringData {
    private int m_StringDataIndex;
    private byte[] m_StringDataBuffer;

    /// <summary>
    /// Starts from string.Empty rather than null, so the default constructor never hands null to
    /// the setter.
    /// </summary>
    public StringData() {
        Data = string.Empty;
    }

    public StringData(string data) {
        Data = data;
    }

    /// <summary>
    /// 문자열 데이터 가져오기
    /// </summary>
    public string Data {
        get {
            string temp = string.Empty;
            UnityMemoryProtector.Decrypt(ref temp, m_StringDataBuffer, m_StringDataIndex);
            return temp;
        }
        set {
            UnityMemoryProtector.Encrypt(value, ref m_StringDataBuffer, ref m_StringDataIndex);
        }
    }
}

/// <summary>
/// InGameData 직렬화/역직렬화
/// </summary>
public class InGameDataSerializer {

    /// <summary>
    /// These names become the JSON field names written by DoJsonSerialize and looked up by
    /// DoJsonDeserialize, so renaming one stops it matching data saved under the old name.
    /// </summary>
    private const string KEY_COINDATA = "coindata";
    private const string KEY_COINTYPE = "type";
    private const string KEY_COINPOS = "pos";
    private const string KEY_COINROT = "rot";

    /// <summary>
    /// Collection records reuse "type", "pos" and "rot" and add "itemtype". The two record kinds
    /// sit in separate top-level lists, so the shared names do not collide.
    /// </summary>
    private const string KEY_COLLDATA = "collectiondata";
    private const string KEY_COLLTYPE = "type";
    private const string KEY_COLLITEMTYPE = "itemtype";
    private const string KEY_COLLPOS = "pos";
    private const string KEY_COLLROT = "rot";

    /// <summary>
    /// 바이너리 역직렬화 시 게임 데이터 타입만 허용
    /// </summary>
    private sealed class InGameDataBinder : SerializationBinder {
        /// <summary>
        /// BinaryFormatter calls this for each type name in the stream. Arrays are unwrapped to
        /// their innermost element type, so int[][] is judged as int. The type passes only if that
        /// element is a primitive, string, or a type from InGameData's assembly, so a
        /// List&lt;int&gt; field would be rejected. An unresolvable name gives null from GetType
        /// and fails the same check.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName) {
            Type type = Type.GetType(typeName + ", " + assemblyName, false);
            Type elementType = type;
            while (elementType != null && elementType.IsArray)
                elementType = elementType.GetElementType();
            if (elementType == null || !(elementType.IsPrimitive || elementType == typeof(string) || elementType.Assembly == typeof(InGameData).Assembly))
                throw new SerializationException("Unexpected type in game data: " + typeName);
            // The resolved type is returned with its array rank intact, not the unwrapped element
            // type.
            return type;
        }
    }

    /// <summary>
    /// XML 데이터 serialize
    /// </summary>
    public static byte[] DoXmlSerialize(InGameData gameData) {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(InGameData));
        MemoryStream memoryStream = new MemoryStream();
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
        xmlSerializer.Serialize(xmlTextWriter, gameData);
        // Closing the writer flushes its buffered text into memoryStream and closes the stream;
        // MemoryStream.ToArray still returns the bytes afterwards.
        xmlTextWriter.Close();
        return memoryStream.ToArray();
    }

    /// <summary>
    /// XML 데이터 deserialize
    /// </summary>
    public static InGameData DoXmlDeserialize(byte[] data) {
        // The whole array is read as one InGameData document, and XmlSerializer reports malformed
        // XML as InvalidOperationException.
        XmlSerializer xmlDeserializer = new XmlSerializer(typeof(InGameData));
        MemoryStream memoryStream = new MemoryStream(data);
        InGameData gameData = (InGameData)xmlDeserializer.Deserialize(memoryStream);
        memoryStream.Close();
        return gameData;
    }

    /// <summary>
    /// 바이너리 데이터 serialize
    /// </summary>
    public static byte[] DoBinarySerialize(InGameData gameData) {
        // Writes the full object graph together with type names, which DoBinaryDeserialize then
        // checks through InGameDataBinder.
        IFormatter formatter = new BinaryFormatter();
        MemoryStream memoryStream = new MemoryStream();
        formatter.Serialize(memoryStream, gameData);
        memoryStream.Close();
        return memoryStream.ToArray();
    }

    /// <summary>
    /// 바이너리 데이터 deserialize
    /// </summary>
    public static InGameData DoBinaryDeserialize(byte[] data) {
        IFormatter formatter = new BinaryFormatter();
        // The binder must be set before Deserialize, so that every type named in the stream goes
        // through BindToType and a disallowed one raises SerializationException.
        formatter.Binder = new InGameDataBinder();
        MemoryStream memoryStream = new MemoryStream(data);
        InGameData gameData = (InGameData)formatter.Deserialize(memoryStream);
        memoryStream.Close();
        return gameData;
    }

    /// <summary>
    /// 축약된 Json 데이터 serialize
    /// </summary>
    public static byte[] DoJsonSerialize(InGameData gameData) {
        // Builds a tree of dictionaries and lists whose top map holds "coindata" and
        // "collectiondata", each a list of per-item maps. Position and rotation are stored as
        // short positional arrays instead of named fields.
        Dictionary<string, object> dataDicKeyMap = new Dictionary<string, object>();

        // 코인 데이터
        List<object> sceneCoinTypeList = new List<object>();
        Dictionary<string, object> sceneCoinTypeItemMap = null;

        // Only the first m_CoinCount entries are written, so m_CoinData must hold at least that
        // many. A count of 0 still writes the key with an empty list.
        for (int i = 0; i < gameData.m_CoinCount; i++) {
            sceneCoinTypeItemMap = new Dictionary<string, object>();
            // The enum is saved as its int value and cast back to the same enum on load, so its
            // numbering must stay fixed.
            sceneCoinTypeItemMap.Add(KEY_COINTYPE, (int)(gameData.m_CoinData[i].m_Type));

            List<object> coinPosRotList = new List<object>();
            // Math.Round widens the float to double and keeps 3 decimals, so 1.23456f is saved as
            // 1.235, and positions and rotations round-trip only to that precision.
            coinPosRotList.Add(Math.Round(gameData.m_CoinData[i].m_PosX, 3));
            coinPosRotList.Add(Math.Round(gameData.m_CoinData[i].m_PosY, 3));
            coinPosRotList.Add(Math.Round(gameData.m_CoinData[i].m_PosZ, 3));
            sceneCoinTypeItemMap.Add(KEY_COINPOS, coinPosRotList);

            // The rotation list holds four entries in X, Y, Z, W order, which DoJsonDeserialize
            // reads back by index 0 to 3.
            coinPosRotList = new List<object>();
            coinPosRotList.Add(Math.Round(gameData.m_CoinData[i].m_RotX, 3));
            coinPosRotList.Add(Math.Round(gameData.m_CoinData[i].m_RotY, 3));
            coinPosRotList.Add(Math.Round(gameData.m_CoinData[i].m_RotZ, 3));
            coinPosRotList.Add(Math.Round(gameData.m_CoinData[i].m_RotW, 3));
            sceneCoinTypeItemMap.Add(KEY_COINROT, coinPosRotList);

            sceneCoinTypeList.Add(sceneCoinTypeItemMap);
        }
        dataDicKeyMap.Add(KEY_COINDATA, sceneCoinTypeList);

        // 수집 데이터
        List<object> sceneColTypeList = new List<object>();
        Dictionary<string, object> sceneColTypeItemMap = null;

        List<object> sceneColPosRotList;
        // Same shape as coins, plus the item type, and the list order must match the indexes used
        // when reading.
        for (int i = 0; i < gameData.m_CollCount; i++) {
            sceneColTypeItemMap = new Dictionary<string, object>();
            sceneColTypeItemMap.Add(KEY_COLLTYPE, (int)(gameData.m_CollData[i].m_Type));
            sceneColTypeItemMap.Add(KEY_COLLITEMTYPE, (int)(gameData.m_CollData[i].m_ItemType));

            sceneColPosRotList = new List<object>();
            sceneColPosRotList.Add(Math.Round(gameData.m_CollData[i].m_PosX, 3));
            sceneColPosRotList.Add(Math.Round(gameData.m_CollData[i].m_PosY, 3));
            sceneColPosRotList.Add(Math.Round(gameData.m_CollData[i].m_PosZ, 3));
            sceneColTypeItemMap.Add(KEY_COLLPOS, sceneColPosRotList);

            sceneColPosRotList = new List<object>();
            sceneColPosRotList.Add(Math.Round(gameData.m_CollData[i].m_RotX, 3));
            sceneColPosRotList.Add(Math.Round(gameData.m_CollData[i].m_RotY, 3));
            sceneColPosRotList.Add(Math.Round(gameData.m_CollData[i].m_RotZ, 3));
            sceneColPosRotList.Add(Math.Round(gameData.m_CollData[i].m_RotW, 3));
            sceneColTypeItemMap.Add(KEY_COLLROT, sceneColPosRotList);

            sceneColTypeList.Add(sceneColTypeItemMap);
        }
        dataDicKeyMap.Add(KEY_COLLDATA, sceneColTypeList);

        // DoJsonDeserialize must turn these bytes back into a tree with the matching
        // JsonUtil.ByteArrayToJsonObject.
        return JsonUtil.JsonObjectToByteArray(dataDicKeyMap);
    }

    /// <summary>
    /// 축약된 Json 데이터 deserialize
    /// </summary>
    public static InGameData DoJsonDeserialize(byte[] data) {
        // Counts are taken from the JSON list lengths, so after loading m_CoinCount equals
        // m_CoinData.Length and m_CollCount equals m_CollData.Length.
        InGameData gameData = new InGameData();
        Dictionary<string, object> dataDicKeyMap = JsonUtil.ByteArrayToJsonObject(data);

        List<object> sceneCoinTypeList = JsonUtil.GetListValue(dataDicKeyMap, KEY_COINDATA);

        Dictionary<string, object> sceneCoinTypeItemMap = null;
        List<object> coinPosRotList = null;

        int sceneCoinTypeCount = sceneCoinTypeList.Count;

        gameData.m_CoinCount = sceneCoinTypeCount;
        gameData.m_CoinData = new InGameData.CoinData[gameData.m_CoinCount];

        for (int i = 0; i < sceneCoinTypeCount; i++) {
            sceneCoinTypeItemMap = (Dictionary<string, object>)sceneCoinTypeList[i];
            // JsonUtil returns integers as long; each is narrowed to int before the enum cast,
            // mirroring the int written by DoJsonSerialize.
            gameData.m_CoinData[i].m_Type = (CoinType)(int)JsonUtil.GetLongValue(sceneCoinTypeItemMap, KEY_COINTYPE);

            coinPosRotList = JsonUtil.GetListValue(sceneCoinTypeItemMap, KEY_COINPOS);
            // Indexes 0 to 2 are X, Y, Z as written, and a shorter list makes the indexer throw
            // ArgumentOutOfRangeException.
            gameData.m_CoinData[i].m_PosX = JsonUtil.GetFloatValue(coinPosRotList[0]);
            gameData.m_CoinData[i].m_PosY = JsonUtil.GetFloatValue(coinPosRotList[1]);
            gameData.m_CoinData[i].m_PosZ = JsonUtil.GetFloatValue(coinPosRotList[2]);

            coinPosRotList = JsonUtil.GetListValue(sceneCoinTypeItemMap, KEY_COINROT);
            gameData.m_CoinData[i].m_RotX = JsonUtil.GetFloatValue(coinPosRotList[0]);
            gameData.m_CoinData[i].m_RotY = JsonUtil.GetFloatValue(coinPosRotList[1]);
            gameData.m_CoinData[i].m_RotZ = JsonUtil.GetFloatValue(coinPosRotList[2]);
            gameData.m_CoinData[i].m_RotW = JsonUtil.GetFloatValue(coinPosRotList[3]);
        }

        // The collection list is read the same way, and its length becomes m_CollCount.
        List<object> sceneColTypeList = JsonUtil.GetListValue(dataDicKeyMap, KEY_COLLDATA);

        Dictionary<string, object> sceneColTypeItemMap = null;
        List<object> sceneColPosRotList = null;

        int sceneColTypeCount = sceneColTypeList.Count;

        gameData.m_CollCount = sceneColTypeCount;
        gameData.m_CollData = new InGameData.CollectionData[gameData.m_CollCount];

        for (int i = 0; i < sceneColTypeCount; i++) {
            sceneColTypeItemMap = (Dictionary<string, object>)sceneColTypeList[i];
            gameData.m_CollData[i].m_Type = (CollectionType)(int)JsonUtil.GetLongValue(sceneColTypeItemMap, KEY_COLLTYPE);
            gameData.m_CollData[i].m_ItemType = (CollectionItemType)(int)JsonUtil.GetLongValue(sceneColTypeItemMap, KEY_COLLITEMTYPE);

            sceneColPosRotList = JsonUtil.GetListValue(sceneColTypeItemMap, KEY_COLLPOS);
            gameData.m_CollData[i].m_PosX = JsonUtil.GetFloatValue(sceneColPosRotList[0]);
            gameData.m_CollData[i].m_PosY = JsonUtil.GetFloatValue(sceneColPosRotList[1]);
            gameData.m_CollData[i].m_PosZ = JsonUtil.GetFloatValue(sceneColPosRotList[2]);

            sceneColPosRotList = JsonUtil.GetListValue(sceneColTypeItemMap, KEY_COLLROT);
            gameData.m_CollData[i].m_RotX = JsonUtil.GetFloatValue(sceneColPosRotList[0]);
            gameData.m_CollData[i].m_RotY = JsonUtil.GetFloatValue(sceneColPosRotList[1]);
            gameData.m_CollData[i].m_RotZ = JsonUtil.GetFloatValue(sceneColPosRotList[2]);
            gameData.m_CollData[i].m_RotW = JsonUtil.GetFloatValue(sceneColPosRotList[3]);
        }

        return gameData;
    }

    /// <summary>
    /// 수동 데이터 serialize
    /// /직접 byte화 시킨 데이터는 압축, XML, Json 컨버팅 과정을 거치지 않아 용량이 매우 작음
    /// </summary>
    public static byte[] DoManualSerialize(InGameData gameData) {
        // The layout, in BitConverter's byte order, is an int coin count, then per coin an int
        // type and seven floats (32 bytes), then an int collection count, then per collection two
        // ints and seven floats (36 bytes). With 2 coins and 1 collection that is 4 + 64 + 4 + 36
        // = 108 bytes. Nothing but these values is written.
        List<byte> manualDataBytes = new List<byte>();

        // 코인 카운트
        manualDataBytes.AddRange(BitConverter.GetBytes(gameData.m_CoinCount));

        // 코인 데이터
        for (int i = 0; i < gameData.m_CoinCount; i++) {
            // Fields are appended in a fixed order that DoManualDeserialize reads back in the same
            // sequence, so any reordering must be made in both methods.
            manualDataBytes.AddRange(BitConverter.GetBytes((int)gameData.m_CoinData[i].m_Type));
            // Floats keep full single precision here, unlike the 3-decimal rounding in
            // DoJsonSerialize.
            manualDataBytes.AddRange(BitConverter.GetBytes(gameData.m_CoinData[i].m_PosX));
            manualDataBytes.AddRange(BitConverter.GetBytes(gameData.m_CoinData[i].m_PosY));
            manualDataBytes.AddRange(BitConverter.GetBytes(gameData.m_CoinData[i].m_PosZ));
            manualDataBytes.AddRange(BitConverter.GetBytes(gameData.m_CoinData[i].m_RotX));
            manualDataBytes.AddRange(BitConverter.GetBytes(gameData.m_CoinData[i].m_RotY));
            manualDataBytes.AddRange(BitConverter.GetBytes(gameData.m_CoinData[i].m_RotZ));
            manualDataBytes.AddRange(BitConverter.GetBytes(gameData.m_CoinData[i].m_RotW));
        }

        // 수집 카운트
        manualDataBytes.AddRange(BitConverter.GetBytes(gameData.m_CollCount));

        // 수집 데이터
        for (int i = 0; i < gameData.m_CollCount; i++) {
            // Item type follows type for collections, which accounts for the 4 extra bytes per
            // collection record.
            manualDataBytes.AddRange(BitConverter.GetBytes((int)gameData.m_CollData[i].m_Type));
            manualDataBytes.AddRange(BitConverter.GetBytes((int)gameData.m_CollData[i].m_ItemType));
            manualDataBytes.AddRange(BitConverter.GetBytes(gameData.m_CollData[i].m_PosX));
            manualDataBytes.AddRange(BitConverter.GetBytes(gameData.m_CollData[i].m_PosY));
            manualDataBytes.AddRange(BitConverter.GetBytes(gameData.m_CollData[i].m_PosZ));
            manualDataBytes.AddRange(BitConverter.GetBytes(gameData.m_CollData[i].m_RotX));
            manualDataBytes.AddRange(BitConverter.GetBytes(gameData.m_CollData[i].m_RotY));
            manualDataBytes.AddRange(BitConverter.GetBytes(gameData.m_CollData[i].m_RotZ));
            manualDataBytes.AddRange(BitConverter.GetBytes(gameData.m_CollData[i].m_RotW));
        }

        return manualDataBytes.ToArray();
    }

    /// <summary>
    /// 수동 데이터 deserialize
    /// /직접 byte화 시킨 데이터는 압축, XML, Json 컨버팅 과정을 거치지 않아 용량이 매우 작음
    /// </summary>
    public static InGameData DoManualDeserialize(byte[] data) {
        // loadPoint is the read cursor into data, and each read advances it by the size of the
        // value just read, mirroring the write order of DoManualSerialize.
        InGameData gameData = new InGameData();
        int loadPoint = 0;

        // 코인 카운트
        gameData.m_CoinCount = BitConverter.ToInt32(data, loadPoint);
        // When fewer than 4 bytes remain at loadPoint, BitConverter.ToInt32 throws
        // ArgumentException or ArgumentOutOfRangeException, so truncated data fails partway
        // through.
        loadPoint += sizeof(int);

        // The array size comes straight from the stored count, and a negative count makes this
        // allocation throw OverflowException.
        gameData.m_CoinData = new InGameData.CoinData[gameData.m_CoinCount];

        // 코인 데이터
        for (int i = 0; i < gameData.m_CoinCount; i++) {
            gameData.m_CoinData[i].m_Type = (CoinType)BitConverter.ToInt32(data, loadPoint);
            loadPoint += sizeof(int);
            gameData.m_CoinData[i].m_PosX = BitConverter.ToSingle(data, loadPoint);
            loadPoint += sizeof(float);
            gameData.m_CoinData[i].m_PosY = BitConverter.ToSingle(data, loadPoint);
            loadPoint += sizeof(float);
            gameData.m_CoinData[i].m_PosZ = BitConverter.ToSingle(data, loadPoint);
            loadPoint += sizeof(float);
            gameData.m_CoinData[i].m_RotX = BitConverter.ToSingle(data, loadPoint);
            loadPoint += sizeof(float);
            gameData.m_CoinData[i].m_RotY = BitConverter.ToSingle(data, loadPoint);
            loadPoint += sizeof(float);
            gameData.m_CoinData[i].m_RotZ = BitConverter.ToSingle(data, loadPoint);
            loadPoint += sizeof(float);
            gameData.m_CoinData[i].m_RotW = BitConverter.ToSingle(data, loadPoint);
            loadPoint += sizeof(float);
        }

        // 수집 카운트
        gameData.m_CollCount = BitConverter.ToInt32(data, loadPoint);
        // The collection count's offset depends on the coin count: with 2 coins it was read at 4 +
        // 2 * 32 = 68, and loadPoint now moves to 72.
        loadPoint += sizeof(int);

        gameData.m_CollData = new InGameData.CollectionData[gameData.m_CollCount];

        // 수집 데이터
        for (int i = 0; i < gameData.m_CollCount; i++) {
            // Two ints, type then item type, come before the seven floats, matching the 36-byte
            // collection record.
            gameData.m_CollData[i].m_Type = (CollectionType)BitConverter.ToInt32(data, loadPoint);
            loadPoint += sizeof(int);
            gameData.m_CollData[i].m_ItemType = (CollectionItemType)BitConverter.ToInt32(data, loadPoint);
            loadPoint += sizeof(int);
            gameData.m_CollData[i].m_PosX = BitConverter.ToSingle(data, loadPoint);
            loadPoint += sizeof(float);
            gameData.m_CollData[i].m_PosY = BitConverter.ToSingle(data, loadPoint);
            loadPoint += sizeof(float);
            gameData.m_CollData[i].m_PosZ = BitConverter.ToSingle(data, loadPoint);
            loadPoint += sizeof(float);
            gameData.m_CollData[i].m_RotX = BitConverter.ToSingle(data, loadPoint);
            loadPoint += sizeof(float);
            gameData.m_CollData[i].m_RotY = BitConverter.ToSingle(data, loadPoint);
            loadPoint += sizeof(float);
            gameData.m_CollData[i].m_RotZ = BitConverter.ToSingle(data, loadPoint);
            loadPoint += sizeof(float);
            gameData.m_CollData[i].m_RotW = BitConverter.ToSingle(data, loadPoint);
            loadPoint += sizeof(float);
        }

        // Bytes after the last collection record are ignored, since loadPoint is never compared
        // with data.Length.
        return gameData;
    }
}
