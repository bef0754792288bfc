/*
 * Raises a wall carrying left and right box colliders, holds it up for a skill-dependent time,
 * then lowers it back, as a three-phase state machine driven from Update. InstallBarrier starts
 * the sequence, or extends or reverses one already running. The phase methods advance on
 * accumulated frame time and hand off to one another, and ResetBarrier clears all flags and timers
 * once the wall is down. Start must run first to find the objects and record the start and raised
 * positions.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/Logic/SideBarrier")]
public class SideBarrier : MonoBehaviour
{
    // Private variables
    //----------------------------------------------------------
    private const float MOVE_DISTANCE = 4.3f;
    private const float MOVE_DURATION = 2.0f;

    public GameObject m_GameSceneObj = null;
	public GameScene m_GameScene = null;
	
	private GameObject m_BarrierObj = null;
    private GameObject m_BarrierCollObj = null;
    /// <summary>
    /// The colliders are enabled only from a fresh installation until the wall is fully lowered
    /// again.
    /// </summary>
    private BoxCollider m_BarrierCollL = null;
    private BoxCollider m_BarrierCollR = null;

    private readonly Vector3 MOVE_DIRECTION = Vector3.up;
    /// <summary>
    /// Seconds elapsed in the current up or down movement, shared by both phases.
    /// </summary>
    private float m_MoveDeltaTime = 0.0f;
    private float m_StayDeltaTime = 0.0f;
    private float m_StayDuration = 0.0f;
    private Vector3 m_StartPos = Vector3.zero;
    private Vector3 m_EndPos = Vector3.zero;
    private bool m_IsMovingUp = false;
    private bool m_IsStaying = false;
    private bool m_IsMovingDown = false;
    //----------------------------------------------------------

    // Private methods
    //----------------------------------------------------------
    void Start()
    {
        FindGameObjects();

        m_StartPos = m_BarrierObj.transform.localPosition;
        m_EndPos = m_StartPos + (MOVE_DIRECTION * MOVE_DISTANCE);

        ResetBarrier();
    }

    void Update()
    {
        // Checked in order, so a phase switched on by an earlier check also runs in the same
        // frame.
        if (m_IsMovingUp) UpdateMovingUp();
        if (m_IsStaying) UpdateStaying();
        if (m_IsMovingDown) UpdateMovingDown();
    }

    public void ResetBarrier()
    {
        // Leaves the wall's position as is; UpdateMovingDown snaps it to the start before calling
        // this.
        m_BarrierCollL.enabled = false;
        m_BarrierCollR.enabled = false;
        m_MoveDeltaTime = 0.0f;
        m_StayDeltaTime = 0.0f;
        m_StayDuration = 0.0f;
        m_IsMovingUp = false;
        m_IsStaying = false;
        m_IsMovingDown = false;
    }
    //----------------------------------------------------------

    // Public methods
    //----------------------------------------------------------
    public void InstallBarrier()
    {
        if (m_IsMovingUp||m_IsStaying||m_IsMovingDown)
        {
            // While rising or raised, a new install only restarts the hold timer with a fresh
            // duration, extending the time the wall stays up.
            if (m_IsMovingUp || m_IsStaying)
            {
                m_StayDeltaTime = 0.0f;
                m_StayDuration = GetStayDuration();
            }
            else
            {
                // While lowering, the movement reverses from the current height: after 0.5 s down
                // the wall sits 4.3 - 1.075 = 3.225 up, and a rising timer of 2.0 - 0.5 = 1.5 s
                // gives the same 4.3 * 1.5 / 2 = 3.225.
                m_MoveDeltaTime = MOVE_DURATION - m_MoveDeltaTime;
                m_IsMovingDown = false;
                m_IsMovingUp = true;
                m_StayDeltaTime = 0.0f;
                m_StayDuration = GetStayDuration();
            }
        }
        else
        {
            // From rest, the colliders switch on and a full rise begins with the start sound.
            m_BarrierCollL.enabled = true;
            m_BarrierCollR.enabled = true;
            m_MoveDeltaTime = 0.0f;
            m_StayDeltaTime = 0.0f;
            m_StayDuration = GetStayDuration();
            m_IsMovingUp = true;

            GL.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.WallStart);
        }
    }
    //----------------------------------------------------------

    // Private methods
    //----------------------------------------------------------
    private void FindGameObjects()
    {
		m_BarrierObj = m_GameSceneObj.transform.FindChild("Map/Bg_Wall").gameObject;
        m_BarrierCollObj = m_GameSceneObj.transform.FindChild("Colliders/SideBarriers").gameObject;
        // Parents the collider group under the wall so the colliders rise and fall with it.
        m_BarrierCollObj.transform.parent = m_BarrierObj.transform;
        m_BarrierCollL = m_BarrierCollObj.transform.FindChild("Left").GetComponent<BoxCollider>();
        m_BarrierCollR = m_BarrierCollObj.transform.FindChild("Right").GetComponent<BoxCollider>();
    }

    private void UpdateMovingUp()
    {
        m_MoveDeltaTime += Time.deltaTime;
        if (m_MoveDeltaTime > MOVE_DURATION)
        {
            m_BarrierObj.transform.localPosition = m_EndPos;
            m_MoveDeltaTime = 0.0f;
            m_StayDeltaTime = 0.0f;
            m_IsMovingUp = false;
            m_IsStaying = true;
        }
        else
        {
            // Distance grows linearly with time, 4.3 units over 2 s; e.g. after 1 s the wall is
            // 2.15 above its start.
            m_BarrierObj.transform.localPosition = Vector3.MoveTowards(m_StartPos, m_EndPos, ((MOVE_DISTANCE * m_MoveDeltaTime) / MOVE_DURATION));
        }
    }

    private void UpdateStaying()
    {
        m_StayDeltaTime += Time.deltaTime;
        // The hold time is in seconds, since summed frame time is compared against it; the end
        // sound plays as lowering begins.
        if (m_StayDeltaTime > m_StayDuration)
        {
            m_StayDeltaTime = 0.0f;
            m_MoveDeltaTime = 0.0f;
            m_IsStaying = false;
            m_IsMovingDown = true;
			
            GL.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.WallEnd);
        }
    }

    private void UpdateMovingDown()
    {
        m_MoveDeltaTime += Time.deltaTime;
        if (m_MoveDeltaTime > MOVE_DURATION)
        {
            // Once lowered, the wall is snapped to its start and all state is cleared, which
            // disables the colliders.
            m_BarrierObj.transform.localPosition = m_StartPos;
            ResetBarrier();
        }
        else
        {
            m_BarrierObj.transform.localPosition = Vector3.MoveTowards(m_EndPos, m_StartPos, ((MOVE_DISTANCE * m_MoveDeltaTime) / MOVE_DURATION));
        }
    }


    /// <summary>
    /// The hold time is 1 second without Wall coin data, otherwise 10 plus the truncated skill
    /// value.
    /// </summary>
    private int GetStayDuration()
    {
		int duration = 0; 
		CoinData wallData = DM.Inst.GetCoinData(CoinType.Wall);
		if (wallData == null)
			return 1;

		duration = 10 + (int)DM.Inst.PlayerData.SetSkill(5);
	
		return duration;
    }
    //----------------------------------------------------------
}
