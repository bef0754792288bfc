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
        Transform coinParent = coinRuntimeObj.transform;
        m_CoinData = new CoinData[coinParent.childCount];
        for (int i = 0; i < coinParent.childCount; i++) {
            Transform coin = coinParent.GetChild(i);
            CoinEventHndr coinEv = coin.gameObject.GetComponent<CoinEventHndr>();
            if (coinEv == null)
                continue;

            CoinData data = new CoinData();
            data.m_Type = coinEv.m_CoinType;
            data.m_PosX = coin.position.x;
            data.m_PosY = coin.position.y;
            data.m_PosZ = coin.position.z;
            data.m_RotX = coin.rotation.x;
            data.m_RotY = coin.rotation.y;
            data.m_RotZ = coin.rotation.z;
            data.m_RotW = coin.rotation.w;
            m_CoinData[m_CoinCount++] = data;
        }

        Transform collParent = collRuntimeObj.transform;
        m_CollData = new CollectionData[collParent.childCount];
        for (int i = 0; i < collParent.childCount; i++) {
            Transform coll = collParent.GetChild(i);
            CollectionEventHndr collEv = coll.gameObject.GetComponent<CollectionEventHndr>();
            if (collEv == null)
                continue;

            CollectionData data = new CollectionData();
            data.m_Type = collEv.m_CollectionType;
            data.m_ItemType = collEv.m_CollectionItemType;
            data.m_PosX = coll.position.x;
            data.m_PosY = coll.position.y;
            data.m_PosZ = coll.position.z;
            data.m_RotX = coll.rotation.x;
            data.m_RotY = coll.rotation.y;
            data.m_RotZ = coll.rotation.z;
            data.m_RotW = coll.rotation.w;
            m_CollData[m_CollCount++] = data;
        }
    }
}
