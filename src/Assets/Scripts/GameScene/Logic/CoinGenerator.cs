/*
 * Creates the coins, bombs, boxes and special items that land on the pusher board. Each one is
 * cloned from a child of m_CoinParentObj found by the enum name, placed and launched by rigidbody,
 * and given a CoinEventHndr. Each frame Update throttles player taps and casts rays through the UI
 * camera and then the main camera to find the touch pad. It clamps the hit point into the drop box
 * and spends one coin unless heart time is on. Timed drops run as coroutines that drop one item,
 * wait, and start a new coroutine with one less. Start must run FindGameObjects before input is
 * handled, because the rays need both cameras and the touch pad.
 */
using UnityEngine;
using System.Collections;


[AddComponentMenu("Project/Scenes/GameScene/Logic/CoinGenerator")]
public class CoinGenerator : MonoBehaviour
{

    // 코인 드롭 타입
    public enum DropType
    {
        /// <summary>
        /// None is -1, so Dozer starts at 0 and Count equals the number of real drop sources, which
        /// is 2.
        /// </summary>
        None = -1,
        Dozer,  
        BoxOpen,  // 초코 박스

        Count  // Max number
    };

    private enum EventType
    {
        Mouse = 0,
        Touch
    };

    /// <summary>
    /// A tap can drop at most once every 0.2 s. After 20 drops in a combo, input is ignored until
    /// the combo timer passes 5.5 s.
    /// </summary>
    private const float TOUCH_EVENT_COMBO_DURATION = 5.5f;
    private const int TOUCH_EVENT_COMBO_LIMIT = 20;
    private const float TOUCH_EVENT_INTERVAL = 0.2f;

    private const float COIN_SHOWER_INTERVAL = 0.2f;
    private const float BIGCOIN_SHOWER_INTERVAL = 0.5f;
    private const float CHOCOBOX_DROP_INTERVAL = 0.5f;

    public GameScene m_GameScene;
    public GameObject m_GameSceneObj;       // 게임Scene Root Object
    public GameObject m_CoinParentObj;     // Coin Prefab이 들어있는 부모 object
    public GameObject m_CoinRuntimeObj;    // 생성된 코인 오브젝트들의 부모 object

    // Object Reference
    private Camera m_MainCamera;
    private Camera m_UICamera;
    private GameObject m_TouchPad;

    // Private Value
    private float m_TouchEventDeltaTime;
    private float m_TouchComboDeltaTime;
    private int m_TouchComboCount;

    /// <summary>
    /// These are the bounds that tap drops are clamped into. The max y of 4.5 is used as the drop
    /// height by every shower and tap drop.
    /// </summary>
    private readonly Vector3 DROPPOS_LIMIT_MIN = new Vector3(-1.25f, 0.0f, -53.8f);
    private readonly Vector3 DROPPOS_LIMIT_MAX = new Vector3(1.25f, 4.5f, -52.6f);
    private readonly Vector3 DROP_POSITION_DOZER = new Vector3(-0.8f, 4.5f, -50.5f);
    private readonly Vector3 DROP_POSITION_DOZER_NEW = new Vector3(0.4f, 4.5f, -50.5f);
    private readonly Vector3 DROP_POSITION_DOZER_BOMB = new Vector3(0.0f, 4.5f, -50.5f);
    private readonly Vector3 DROP_POSITION_BOXOPEN = new Vector3(0f, 6f, -46.5f);
    private readonly Vector3 DROP_VELOCITY_COIN = new Vector3(0, -3.5f, 0);
    private readonly Vector3 DROP_VELOCITY_DOZER = new Vector3(1, 0, 1.5f);
    private readonly Vector3 DROP_VELOCITY_DOZER_NEW = new Vector3(-1, 0, 1.5f);
    private readonly Vector3 DROP_VELOCITY_BOXOPEN = new Vector3(0, -2.5f, 0);

    /// <summary>
    /// DoBasicCoinShower sets this to 1 and passes it as the grid index where DoBasicCoinShower_New
    /// begins.
    /// </summary>
    private int m_MaxShowerCount;

    //-----------------------------------------------------------------

    void Start()
    {
        FindGameObjects();

        m_TouchEventDeltaTime = 0.0f;
        m_TouchComboDeltaTime = 0.0f;
        m_TouchComboCount = 0;
    }

    void Update()
    {
        UpdateTouchEvent();
    }

    /* Drop initial Coin ********************************************/
    public void SpawnInitialCoin() {
        // Lays out a 5 by 6 grid of 30 basic coins at height 1.5. x runs from -2.4 to 2.6 and z
        // from -50 to -43.75, in steps of 1.25. Each coin falls straight down and is passed false
        // for the collision flag.
        int width = 5;
        int height = 6;

        float initialWidthPos = -2.4f;
        float initialHeightPos = -50f;
        float gab = 1.25f;

        Vector3 pos = new Vector3(initialWidthPos, 1.5f, initialHeightPos);
        for (int j = 0; j < height; j++) {
            pos.x = initialWidthPos;
            pos.z = initialHeightPos + gab * j;
            for (int i = 0; i < width; i++) {
                pos.x = initialWidthPos + gab * i;
                DropCoin(CoinType.Basic, pos, DROP_VELOCITY_COIN, false);
            }
        }
    }

    /// <summary>
    /// Rebuilds a saved board from the first m_CoinCount entries, each with its saved type,
    /// position and rotation and zero velocity. m_CoinData must hold at least m_CoinCount entries.
    /// </summary>
    public void SpawnInitialCoin(InGameData gameData) {
        int coinCount = gameData.m_CoinCount;
        InGameData.CoinData coinData;
        for (int i = 0; i < coinCount; i++ ) {
            coinData = gameData.m_CoinData[i];
            DropCoin(coinData.m_Type, coinData.Position, coinData.Rotation, Vector3.zero, false);
        }
    }

    /// <summary>
    /// Each public Drop method only starts a coroutine and returns at once. The items arrive over
    /// the following frames, spaced by the interval constants.
    /// </summary>
    public void DropBomb_Basic(int count) {
        StartCoroutine(DoDropBomb(count));
    }

    public void DropBox_BasicCoinShower(int count, int dir) {
        StartCoroutine(DoBox_BasicCoinShower(count, dir));
    }

    /* Dropping large amount of coins ****************************************/
    public void DropBasicCoinShower(int count) {
        StartCoroutine(DoBasicCoinShower(count));
    }
    public void DropBigCoinShower(CoinType bigCoinType, int count) {
        StartCoroutine(DoBigCoinShower(bigCoinType, count));
    }
    public void DropChocoBox(int count) {
        StartCoroutine(DoDropChocoBox(count));
    }

    /* Dropping coins from Doser or BoxOpenner *******************************/
    public void DropRandomSpecialCoin(int count) {
        StartCoroutine(DoDropRandomSpecialCoin(count));
    }

    /// <summary>
    /// For Dozer, Random.Range(0, 100) returns 0 to 99, so each of the two spawn and velocity pairs
    /// gets a 50% chance. Any other value besides BoxOpen leaves both vectors at zero.
    /// </summary>
    public void DropCoin(CoinType coinType, DropType dropType) {
        Vector3 coinPos = Vector3.zero;
        Vector3 coinVel = Vector3.zero;

        switch (dropType) {
            case DropType.Dozer:
                if (Random.Range(0, 100) < 50) {
                    coinPos = DROP_POSITION_DOZER;
                    coinVel = DROP_VELOCITY_DOZER;
                }
                else {
                    coinPos = DROP_POSITION_DOZER_NEW;
                    coinVel = DROP_VELOCITY_DOZER_NEW;
                }
                break;

            case DropType.BoxOpen:
                coinPos = DROP_POSITION_BOXOPEN;
                coinVel = DROP_VELOCITY_BOXOPEN;
                break;
        }
        // z is always replaced with -53.8. For example, the BoxOpen point (0, 6, -46.5) becomes
        // (0, 6, -53.8).
        coinPos.z = DROPPOS_LIMIT_MIN.z;    // limit z position
        DropCoin(coinType, coinPos, coinVel, true);
    }

    /// <summary>
    /// Uses the same lookup by enum name as GetCoin. The clone is not parented under
    /// m_CoinRuntimeObj, and the method returns null when no such child exists.
    /// </summary>
    public GameObject GetGoodsEventItem(CoinType type) {
        string coinName = type.ToString();
        Transform prefab = m_CoinParentObj.transform.FindChild(coinName);
        if(prefab == null) {
            GL.Inst.DebugLogWarning("GoinGenerator::GetGoodsEventItem(" + coinName + "): GameObject is null!" );
            return null;   
        }
        return Instantiate(prefab.gameObject) as GameObject;
    }

    /// <summary>
    /// The UI camera is looked up by name across the whole scene. The main camera and touch pad are
    /// looked up by path under m_GameSceneObj.
    /// </summary>
    void FindGameObjects() {
        GameObject uiCamObj = GameObject.Find("UI Camera");

        GameObject mainCam = m_GameSceneObj.transform.FindChild("MainCamera").gameObject;
        if(mainCam != null) {
            m_MainCamera = mainCam.camera;
        }
        if (uiCamObj != null) {
            m_UICamera = uiCamObj.camera;
        }
        m_TouchPad = m_GameSceneObj.transform.FindChild("Colliders/TouchPad").gameObject;
    }

    /// <summary>
    /// The combo timer only runs once a combo has at least one drop. The tap timer only resets on a
    /// handled drop, so once 0.2 s have passed, input is checked every frame. For example, 0.1 s
    /// after a drop the method returns at once. After the 20th drop it also returns until the combo
    /// timer exceeds 5.5 s, which resets both the timer and the count.
    /// </summary>
    void UpdateTouchEvent() {
        m_TouchEventDeltaTime += Time.deltaTime;

        if (m_TouchComboCount > 0) {
            m_TouchComboDeltaTime += Time.deltaTime;
        }

        if (m_TouchEventDeltaTime < TOUCH_EVENT_INTERVAL) {
            return;
        }

        // touch event delay
        if(m_TouchComboDeltaTime > TOUCH_EVENT_COMBO_DURATION) {
            m_TouchComboDeltaTime = 0.0f;
            m_TouchComboCount = 0;
        } else if(m_TouchComboCount >= TOUCH_EVENT_COMBO_LIMIT) {
            return;
        }

        bool handled = false;
        // Android and iPhone read touches, and every other platform reads the left mouse button.
        if (GL.Inst.IsAndroid() || GL.Inst.IsIPhone()) {
            handled = TouchEvent();
        } else {
            handled = MouseEvent();
        }

        if (handled) {
            m_TouchEventDeltaTime = 0.0f;
            m_TouchComboCount++;
            m_GameScene.GameMgr.OnCoinDrop();
        }
    }

    bool MouseEvent() {
        if(Input.GetMouseButtonDown(0)) {
            return EventHndr(Input.mousePosition, EventType.Mouse);
        }
        return false;
    }

    bool TouchEvent() {
        if (Input.touchCount > 0) {
            // Only the first touch counts, and only in its Began phase, so holding or dragging a
            // finger never repeats a drop.
            TouchPhase phase = Input.GetTouch(0).phase;
            Vector2 touchPos = Input.GetTouch(0).position;

            bool ret = false;
            switch (phase) {
                case TouchPhase.Began:
                    ret = EventHndr(touchPos, EventType.Touch);
                    break;

                case TouchPhase.Ended:
                case TouchPhase.Stationary:
                case TouchPhase.Canceled:
                case TouchPhase.Moved:
                    break;
            }
            return ret;
        }
        return false;
    }

    /// <summary>
    /// pos is a boxed Vector2 for touch and a boxed Vector3 for mouse. evType must match it,
    /// because unboxing to the other type throws InvalidCastException.
    /// </summary>
    bool EventHndr(System.Object pos, EventType evType) {
        Ray ray = new Ray();
        RaycastHit hitInfo = new RaycastHit();

        // UI Camera - raycasting..
        if (m_UICamera != null) {
            if (evType == EventType.Touch) {
                ray = m_UICamera.ScreenPointToRay((Vector2)pos);
            } else {
                ray = m_UICamera.ScreenPointToRay((Vector3)pos);
            }
            // Any collider hit through the UI camera takes the tap, so no coin drops.
            if (Physics.Raycast(ray, out hitInfo)) {
                return false;
            }
        }

        if (m_MainCamera != null) {
            if (evType == EventType.Touch) {
                ray = m_MainCamera.ScreenPointToRay((Vector2)pos);
            } else {
                ray = m_MainCamera.ScreenPointToRay((Vector3)pos);
            }

            bool reachedTouchPad = false;
            // When something other than the touch pad is hit first, the ray restarts 0.01 past
            // that hit point. This repeats until the pad is reached or nothing more is hit.
            while (!reachedTouchPad) {    // 앞에 TPad.collider가 있는 경우를 대비한 코드
                if (Physics.Raycast(ray, out hitInfo)) {
                    if (hitInfo.collider.gameObject == m_TouchPad) {
                        reachedTouchPad = true;
                    } else {
                        ray.origin = hitInfo.point + ray.direction * 0.01f;
                    }
                } else {
                    break;
                }
            }

            if (reachedTouchPad) {
                // With no coins and no heart time, the coin UI is punched and a sound plays. The
                // method then returns false, so the tap timer and combo count do not change.
                if (DM.Inst.PlayerData.Coin > 0 || m_GameScene.IsHeartTime) {
                    float posX = hitInfo.point.x;
                    float posZ = hitInfo.point.z;

                    // For example, a hit at x 2.0, z -50 clamps to x 1.25, z -52.6, and the drop
                    // height is always 4.5.
                    posX = (posX > DROPPOS_LIMIT_MAX.x) ? DROPPOS_LIMIT_MAX.x : posX;
                    posX = (posX < DROPPOS_LIMIT_MIN.x) ? DROPPOS_LIMIT_MIN.x : posX;
                    posZ = (posZ > DROPPOS_LIMIT_MAX.z) ? DROPPOS_LIMIT_MAX.z : posZ;
                    posZ = (posZ < DROPPOS_LIMIT_MIN.z) ? DROPPOS_LIMIT_MIN.z : posZ;

                    Vector3 position = new Vector3(posX, DROPPOS_LIMIT_MAX.y, posZ);
                    DropCoin(CoinType.Basic, position, DROP_VELOCITY_COIN, true);

                    // During heart time the drop is free and adds no mission progress, but the
                    // coin UI is still refreshed.
                    if (!m_GameScene.IsHeartTime) {
                        DM.Inst.PlayerData.Coin--;
                        DM.Inst.PlayerData.SetMission(EventMissionType.DropCoin, 1);
                    }
                    m_GameScene.GameUIMgr.UpdateCoinUI();
                    return true;
                } else {
                    m_GameScene.GameUIMgr.PunchCoinUI();
                    GL.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.ChocoLack);
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Takes the prefab's rotation, tilts x by -89 for Box or +1 for other types, and adds a random
    /// yaw of 0 to 180. VelocityChange sets the start velocity at once, ignoring mass. Bomb types
    /// also receive a Bomb component.
    /// </summary>
    void DropCoin(CoinType type, Vector3 pos, Vector3 vel, bool collisionEvent) {
        GameObject coinObj = GetCoin(type);
        if (coinObj == null) return;

        Vector3 vecRot;
        Quaternion rotation = coinObj.transform.rotation;
        vecRot = rotation.eulerAngles;
        vecRot.x += (type == CoinType.Box) ? -89f : 1f;
        vecRot.y += UnityEngine.Random.Range(0f, 180f);
        rotation = Quaternion.Euler(vecRot);

        coinObj.transform.position = pos;
        coinObj.transform.rotation = rotation;
        Rigidbody coinRigid = coinObj.GetComponent<Rigidbody>();
        coinRigid.isKinematic = false;
        coinRigid.useGravity = true;
        coinRigid.AddForce(vel, ForceMode.VelocityChange);

        CoinEventHndr coinEv = coinObj.AddComponent<CoinEventHndr>();
        coinEv.m_CoinType = type;
        coinEv.m_GameSceneObj = m_GameSceneObj;
        coinEv.m_GameScene = m_GameScene;
        coinEv.m_CollisionEvent = collisionEvent;

        if (type == CoinType.Bomb) {
            coinObj.AddComponent<Bomb>();
        }
    }

    /// <summary>
    /// Keeps the given rotation exactly and adds no Bomb component. It is used to restore saved
    /// coins.
    /// </summary>
    void DropCoin(CoinType type, Vector3 pos, Quaternion rot, Vector3 vel, bool collisionEvent) {
        GameObject coinObj = GetCoin(type);
        if (coinObj == null) return;

        coinObj.transform.position = pos;
        coinObj.transform.rotation = rot;
        Rigidbody coinRigid = coinObj.GetComponent<Rigidbody>();
        coinRigid.isKinematic = false;
        coinRigid.useGravity = true;
        coinRigid.AddForce(vel, ForceMode.VelocityChange);

        CoinEventHndr coinEv = coinObj.AddComponent<CoinEventHndr>();
        coinEv.m_CoinType = type;
        coinEv.m_GameSceneObj = m_GameSceneObj;
        coinEv.m_GameScene = m_GameScene;
        coinEv.m_CollisionEvent = collisionEvent;
    }

    /// <summary>
    /// Each CoinType name must match a child's name under m_CoinParentObj, or the lookup logs a
    /// warning and returns null. Callers then skip the drop.
    /// </summary>
    public GameObject GetCoin(CoinType type) {
        string coinName = type.ToString();
        Transform prefab = m_CoinParentObj.transform.FindChild(coinName);
        if (prefab == null) {
            GL.Inst.DebugLogWarning("GoinGenerator::GetCoin(" + coinName + "): GameObject is null!");
            return null;
        }

        GameObject coinObj = Instantiate(prefab.gameObject) as GameObject;
        coinObj.transform.parent = m_CoinRuntimeObj.transform;
        return coinObj;
    }

    /// <summary>
    /// Drops into a grid three columns wide. The column is ingCount % 3, stepping x down from 1.25
    /// by 1.25. The row is ingCount / 3, stepping z forward from -53.8 by 1.25. For example,
    /// ingCount 4 gives x 0 and z -52.55.
    /// </summary>
    IEnumerator DoBasicCoinShower_New(int count, int ingCount) {
        float posX = DROPPOS_LIMIT_MAX.x;
        float posZ = DROPPOS_LIMIT_MIN.z;
        float gab = 1.25f;

        if (count > 0) {
            Vector3 pos = new Vector3(posX - gab * (ingCount % 3), DROPPOS_LIMIT_MAX.y, posZ + gab * (ingCount/3));
            DropCoin(CoinType.Basic, pos, DROP_VELOCITY_COIN, true);
            count--;
        }

        yield return new WaitForSeconds(COIN_SHOWER_INTERVAL);

        if (count > 0) {
            ingCount++;
            StartCoroutine(DoBasicCoinShower_New(count, ingCount));
        }
    }

    // 초코 박스 이벤트
    public void ChocoBoxTotalEvent(int count) {
        StartCoroutine(DoChocoBoxTotalEvent(1));
    }

    // 초코 박스 이벤트
    IEnumerator DoChocoBoxTotalEvent(int count) {
        if (count > 0) {
            int coinCount = 8 + (int)DM.Inst.PlayerData.SetSkill(GameEnum.Skill.SPECIAL_DROP);
            m_GameScene.GameMgr.SpecialEvtShake(Shaker.ShakeType.SpecialCoin);
            yield return new WaitForSeconds(3.0f);

            // 벽이 튀어나오는 이벤트
            m_GameScene.GameMgr.SpecialEvtSideWall();       // 벽 튀어나오는 이벤트
            yield return new WaitForSeconds(3.0f);

            // 초코 드랍
            m_GameScene.GameMgr.DropBox_BasicCoinShower(coinCount, true, 0);
            yield return new WaitForSeconds(3.0f);

            m_GameScene.GameMgr.SpecialEvtLongPush();       // 반둥이의 긴 혀 튀어나오는 이벤트

        }
    }

    IEnumerator DoBox_BasicCoinShower(int count, int dir) {
        if (count > 0) {
            Vector3 dropPos = Vector3.zero;

            dropPos.x = Random.Range(DROPPOS_LIMIT_MIN.x, DROPPOS_LIMIT_MAX.x);
            dropPos.y = DROPPOS_LIMIT_MAX.y;
            dropPos.z = Random.Range(DROPPOS_LIMIT_MIN.z, DROPPOS_LIMIT_MAX.z);

            // dir 1 moves the random z forward by 6, so the range becomes -47.8 to -46.6.
            if (dir == 1) dropPos.z += 6;

            DropCoin(CoinType.Basic, dropPos, DROP_VELOCITY_COIN, true);
            count--;
        }

        yield return new WaitForSeconds(COIN_SHOWER_INTERVAL);

        if (count > 0) {
            StartCoroutine(DoBox_BasicCoinShower(count, dir));
        }
    }

    /// <summary>
    /// Drops the first coin at the grid corner (1.25, 4.5, -53.8), which is index 0. It then hands
    /// the remaining count to DoBasicCoinShower_New at index 1, so the grid carries on from there.
    /// </summary>
    IEnumerator DoBasicCoinShower(int count) {
        float posX = DROPPOS_LIMIT_MAX.x;
        float posZ = DROPPOS_LIMIT_MIN.z;

        if (count > 0) {
            Vector3 dropPos = Vector3.zero;
            dropPos.x = posX;
            dropPos.y = DROPPOS_LIMIT_MAX.y;
            dropPos.z = posZ;
            DropCoin(CoinType.Basic, dropPos, DROP_VELOCITY_COIN, true);
            count--;
        }

        yield return new WaitForSeconds(COIN_SHOWER_INTERVAL);

        if(count > 0) {
            m_MaxShowerCount = 1;
            StartCoroutine(DoBasicCoinShower_New(count, m_MaxShowerCount));
        }
    }

    IEnumerator DoBigCoinShower(CoinType bigCoinType, int count) {
        if (count > 0) {
            Vector3 dropPos = Vector3.zero;
            
            dropPos.x = Random.Range(DROPPOS_LIMIT_MIN.x, DROPPOS_LIMIT_MAX.x);
            dropPos.y = DROPPOS_LIMIT_MAX.y;
            dropPos.z = Random.Range(DROPPOS_LIMIT_MIN.z, DROPPOS_LIMIT_MAX.z);

            DropCoin(bigCoinType, dropPos, DROP_VELOCITY_COIN, true);
            count--;
        }
        
        yield return new WaitForSeconds(BIGCOIN_SHOWER_INTERVAL);

        if (count > 0) {
            StartCoroutine(DoBigCoinShower(bigCoinType, count));
        }
    }

    IEnumerator DoDropBomb(int count) {
        if (count > 0) {
            // Every bomb drops at the same fixed point with the box-open velocity and sets
            // m_BombSet on the scene.
            DropCoin(CoinType.Bomb, DROP_POSITION_DOZER_BOMB, DROP_VELOCITY_BOXOPEN, true);
            m_GameScene.m_BombSet = true;
            count--;
        }

        yield return new WaitForSeconds(CHOCOBOX_DROP_INTERVAL);

        if (count > 0) {
            StartCoroutine(DoDropBomb(count));
        }
    }


    IEnumerator DoDropChocoBox(int count) {
        if(count > 0) {
            DropCoin(CoinType.Box, DROP_POSITION_BOXOPEN, DROP_VELOCITY_BOXOPEN, true);
            count--;
        }

        yield return new WaitForSeconds(CHOCOBOX_DROP_INTERVAL);

        if(count > 0) {
            StartCoroutine(DoDropChocoBox(count));
        }
    }


    IEnumerator DoDropRandomSpecialCoin(int count) {
        if (count > 0) {
            CoinType[] coinTypes = new CoinType[] {
                CoinType.LongPush,
                CoinType.Wall,
                CoinType.Coin25Exp,
                CoinType.Coin50Exp,
                CoinType.Coin75Exp,
                CoinType.Coin100Exp,
                CoinType.Special,
                CoinType.Shower
            };
            // The int overload of Random.Range excludes its max, so each of the 8 types is equally
            // likely.
            int coinTypeIdx = UnityEngine.Random.Range(0, coinTypes.Length);

            DropCoin(coinTypes[coinTypeIdx], DROP_POSITION_BOXOPEN, DROP_VELOCITY_BOXOPEN, true);
            count--;
        }

        yield return new WaitForSeconds(CHOCOBOX_DROP_INTERVAL);

        if (count > 0) {
            StartCoroutine(DoDropRandomSpecialCoin(count));
        }
    }
}
