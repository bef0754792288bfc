/*
 * Snapshot of the coins and collection items on the game table, kept for saving. The two-argument
 * constructor scans the direct children of two runtime parent objects. For each child that carries
 * the matching handler component, it records the type and the world position and rotation as plain
 * floats. The default constructor leaves both arrays empty with zero counts, and the snapshot
 * constructor chains to it before overwriting them. Position and Rotation rebuild the Unity values
 * from the stored floats.
 */
using System;
using UnityEngine;

/// <summary>
/// 게임 테이블 위의 코인, 수집품 배치 (InGameDataSerializer 로 저장)
/// </summary>
[Serializable]
public class InGameData {
    [Serializable]
    public struct CoinData {
        public CoinType m_Type;
        public float m_PosX;
        public float m_PosY;
        public float m_PosZ;
        public float m_RotX;
        public float m_RotY;
        public float m_RotZ;
        public float m_RotW;

        /// <summary>
        /// this() zeroes every field before the type and ReadPose fill them in.
        /// </summary>
        public CoinData(CoinEventHndr coinEv) : this() {
            m_Type = coinEv.m_CoinType;
            ReadPose(coinEv.transform, out m_PosX, out m_PosY, out m_PosZ, out m_RotX, out m_RotY, out m_RotZ, out m_RotW);
        }

        public Vector3 Position { get { return new Vector3(m_PosX, m_PosY, m_PosZ); } }
        public Quaternion Rotation { get { return new Quaternion(m_RotX, m_RotY, m_RotZ, m_RotW); } }
    }

    [Serializable]
    public struct CollectionData {
        public CollectionType m_Type;
        public CollectionItemType m_ItemType;
        public float m_PosX;
        public float m_PosY;
        public float m_PosZ;
        public float m_RotX;
        public float m_RotY;
        public float m_RotZ;
        public float m_RotW;

        public CollectionData(CollectionEventHndr collEv) : this() {
            m_Type = collEv.m_CollectionType;
            m_ItemType = collEv.m_CollectionItemType;
            ReadPose(collEv.transform, out m_PosX, out m_PosY, out m_PosZ, out m_RotX, out m_RotY, out m_RotZ, out m_RotW);
        }

        public Vector3 Position { get { return new Vector3(m_PosX, m_PosY, m_PosZ); } }
        public Quaternion Rotation { get { return new Quaternion(m_RotX, m_RotY, m_RotZ, m_RotW); } }
    }

    public int m_CoinCount;
    public CoinData[] m_CoinData;
    public int m_CollCount;
    public CollectionData[] m_CollData;

    public InGameData() {
        m_CoinCount = 0;
        m_CoinData = new CoinData[0];
        m_CollCount = 0;
        m_CollData = new CollectionData[0];
    }

    /// <summary>
    /// 런타임 부모 아래의 코인(CoinEventHndr), 수집품(CollectionEventHndr) 위치와 회전을 기록
    /// </summary>
    public InGameData(GameObject coinRuntimeObj, GameObject collRuntimeObj) : this() {
        m_CoinData = Collect<CoinEventHndr, CoinData>(coinRuntimeObj, coinEv => new CoinData(coinEv), out m_CoinCount);
        m_CollData = Collect<CollectionEventHndr, CollectionData>(collRuntimeObj, collEv => new CollectionData(collEv), out m_CollCount);
    }

    // 런타임 부모의 자식 중 TEv 가 붙은 것들의 기록 (배열 길이는 자식 수, 앞의 count 개가 채워진다)
    private static T[] Collect<TEv, T>(GameObject runtimeObj, Func<TEv, T> read, out int count) where TEv : Component {
        Transform parent = runtimeObj.transform;
        // Example: five children, three of them with the component, give an array of length 5 and
        // a count of 3, with slots 3 and 4 left at default values (zero pose, default type).
        T[] datas = new T[parent.childCount];
        count = 0;
        // Children are visited in sibling order, so the records keep that order.
        for (int i = 0; i < parent.childCount; i++) {
            TEv ev = parent.GetChild(i).gameObject.GetComponent<TEv>();
            if (ev != null)
                datas[count++] = read(ev);
        }
        return datas;
    }

    private static void ReadPose(Transform t, out float posX, out float posY, out float posZ, out float rotX, out float rotY, out float rotZ, out float rotW) {
        // Reads the world-space pose, not the local values relative to the runtime parent.
        posX = t.position.x;
        posY = t.position.y;
        posZ = t.position.z;
        rotX = t.rotation.x;
        rotY = t.rotation.y;
        rotZ = t.rotation.z;
        rotW = t.rotation.w;
    }
}
