/*
 * Spawns collection items by cloning a template found under m_CollParentObj at the path
 * "Type/ItemType". Each clone is placed under m_CollRuntimeObj, gets live physics and receives a
 * freshly added CollectionEventHndr holding the type, scene references and drop-sound flag.
 * SpawnInitialCollection restores saved items at their stored position and rotation with zero
 * velocity and no sound. The public DropCollection launches a new item from a fixed point with a
 * fixed velocity and sound on. The two private overloads do the same setup and differ only in how
 * rotation is set.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/Logic/CollectionGenerator")]
public class CollectionGenerator : MonoBehaviour {

    public GameScene m_GameScene;
    public GameObject m_GameSceneObj;       // 게임Scene Root Object
    public GameObject m_CollParentObj;      // Coin Prefab이 들어있는 부모 object
    public GameObject m_CollRuntimeObj;     // 생성된 코인 오브젝트들의 부모 object
    
    /// <summary>
    /// Every new drop starts at this point, not at the template's own position.
    /// </summary>
    private readonly Vector3 DROP_POSITION = new Vector3(1f, 4.5f, -53f);
    /// <summary>
    /// Applied with ForceMode.VelocityChange, so it becomes the item's starting velocity whatever
    /// its mass.
    /// </summary>
    private readonly Vector3 DROP_VELOCITY = new Vector3(-0.8f, 0, 1.5f);

    //-----------------------------------------------------------
    #region Overriden Method

    void Start () {
	}
    
    void Update () {
	
	}

    #endregion
    //-----------------------------------------------------------
    #region Public Method
    
    public void SpawnInitialCollection(InGameData gameData) {
        // Only the first m_CollCount entries are read, so the count must not exceed the length of
        // m_CollData.
        int collCount = gameData.m_CollCount;
        InGameData.CollectionData collData;
        for (int i = 0; i < collCount; i++ ) {
            collData = gameData.m_CollData[i];
            DropCollection(collData.m_Type, collData.m_ItemType, collData.Position, collData.Rotation, Vector3.zero, false);
        }
    }

    public void DropCollection(CollectionType type, CollectionItemType itemType) {
        // The Vector3 fifth argument picks the overload that tilts the template's rotation instead
        // of taking a saved one.
        DropCollection(type, itemType, DROP_POSITION, DROP_VELOCITY, true);
    }

    #endregion

    //-----------------------------------------------------------
    #region Private Method

    void DropCollection(CollectionType type, CollectionItemType itemType, Vector3 pos, Vector3 vel, bool sound) {
        GameObject collObj = GetCollection(type, itemType);
        // A missing template has already logged a warning in GetCollection, and nothing is
        // spawned.
        if (collObj == null) return;

        Vector3 vecRot;
        Quaternion rotation = collObj.transform.rotation;
        vecRot = rotation.eulerAngles;
        // Adds one degree to the X Euler angle, for example 0 to 1, before positioning.
        vecRot.x += 1f;
        rotation = Quaternion.Euler(vecRot);

        collObj.transform.rotation = rotation;
        collObj.transform.position = pos;
        Rigidbody coinRigid = collObj.GetComponent<Rigidbody>();
        // Physics is switched on here whatever the template's kinematic and gravity settings are.
        coinRigid.isKinematic = false;
        coinRigid.useGravity = true;
        coinRigid.AddForce(vel, ForceMode.VelocityChange);

        CollectionEventHndr collEvHndr = collObj.AddComponent<CollectionEventHndr>();
        collEvHndr.m_CollectionType = type;
        collEvHndr.m_CollectionItemType = itemType;
        collEvHndr.m_GameSceneObj = m_GameSceneObj;
        collEvHndr.m_GameScene = m_GameScene;
        collEvHndr.m_IsDropSoundPlay = sound;
    }

    void DropCollection(CollectionType type, CollectionItemType itemType, Vector3 pos, Quaternion rot, Vector3 vel, bool sound) {
        GameObject collObj = GetCollection(type, itemType);
        if (collObj == null) return;

        // The saved rotation is used exactly as stored, with no tilt.
        collObj.transform.rotation = rot;
        collObj.transform.position = pos;
        Rigidbody coinRigid = collObj.GetComponent<Rigidbody>();
        coinRigid.isKinematic = false;
        coinRigid.useGravity = true;
        coinRigid.AddForce(vel, ForceMode.VelocityChange);

        CollectionEventHndr collEvHndr = collObj.AddComponent<CollectionEventHndr>();
        collEvHndr.m_CollectionType = type;
        collEvHndr.m_CollectionItemType = itemType;
        collEvHndr.m_GameSceneObj = m_GameSceneObj;
        collEvHndr.m_GameScene = m_GameScene;
        collEvHndr.m_IsDropSoundPlay = sound;
    }

    GameObject GetCollection(CollectionType type, CollectionItemType itemType) {
        string collType = type.ToString();
        string iType = itemType.ToString();
        string coinName = collType + "/" + iType;
        // The slash path finds a child named after the type, then its grandchild named after the
        // item type.
        Transform prefab = m_CollParentObj.transform.FindChild(coinName);
        if(prefab == null) {
            GL.Inst.DebugLogWarning("GollectionGenerator::GetCollection(" + coinName + "): GameObject is null!" );
            return null;   
        }
        GameObject collObj = Instantiate(prefab.gameObject) as GameObject;
        // Clones are grouped under the runtime parent, apart from the templates they were copied
        // from.
        collObj.transform.parent = m_CollRuntimeObj.transform;
        return collObj;
    }

    #endregion
    
}
