/*
 * Drives the pusher back and forth along local +z every frame while no popup is open. It advances
 * at a fixed speed to a near end point, or to a farther one while long pushes are queued, then
 * returns to its start and pauses briefly before the next stroke. Start records the start position
 * and end points. LongPush queues extended strokes that each end in a coin shower, and ResetDozer
 * puts the pusher back at its start and halts it until MoveDozer is set again.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Project/Scenes/GameScene/Logic/Dozer")]
public class Dozer : MonoBehaviour
{
    // Private variables
    //----------------------------------------------------------
    private const float MOVE_DISTANCE = 3.0f;
	/// <summary>
	/// Base reach of an extended stroke; a skill-based percentage of it is added on top, e.g. if
	/// SetSkill(3) returned 10 the reach would be 5.9 + 0.59 = 6.49 units.
	/// </summary>
	private const float MOVE_LONG_DISTANCE = 5.9f;
    private const float MOVE_VELOCITY = 1.5f;
    /// <summary>
    /// Seconds the pusher rests at its start position after each return stroke, measured by summing
    /// frame time.
    /// </summary>
    private const float MOVE_STOP = 0.3f;
	
	public GameObject m_GameSceneObj = null;
	public GameScene m_GameScene = null;

	private GameObject m_DozerObj = null;
	private GameObject m_DozerRenderObj = null;
    private readonly Vector3 MOVE_DIRECTION = Vector3.forward;
    /// <summary>
    /// Current travel direction, either MOVE_DIRECTION or its negation; it flips each time an end
    /// point is passed.
    /// </summary>
    private Vector3 m_MoveDirVector = Vector3.zero;
    private Vector3 m_StartPos = Vector3.zero;
	private Vector3 m_EndLongPos = Vector3.zero;
	private Vector3 m_EndPos = Vector3.zero;
    private bool m_MoveDozer = false;	
	/// <summary>
	/// Queued extended strokes; each forward stroke that reaches the far end while this is above
	/// zero consumes one and triggers a coin shower.
	/// </summary>
	private int m_LongPushCount = 0;
	private bool m_StopTime = false;
	private float m_StopNow = 0.0f;

    // Private methods
    //----------------------------------------------------------
    void Start()
    {
        FindGameObjects();

        m_MoveDirVector = MOVE_DIRECTION;
        m_StartPos = m_DozerObj.transform.localPosition;

		Vector3 skillUpDist = Vector3.zero;
		skillUpDist.z = (MOVE_LONG_DISTANCE * DM.Inst.PlayerData.SetSkill(3)) / 100.0f;
		
		m_EndLongPos = m_StartPos + (MOVE_DIRECTION * MOVE_LONG_DISTANCE);
		m_EndLongPos.z += skillUpDist.z;
		
        m_EndPos = m_StartPos + (MOVE_DIRECTION * MOVE_DISTANCE);
        m_MoveDozer = true;
        m_LongPushCount = 0;
        m_StopTime = false;
        m_StopNow = 0.0f;
    }

    void Update()
    {
        if (m_MoveDozer && GL.Inst.PopupMgr.HasPopup()==false)
        {
           UpdateMoveDozer();
        }
    }
    //----------------------------------------------------------

    // Public methods
    //----------------------------------------------------------
    public bool MoveDozer
    {
        get { return m_MoveDozer; }
        set { m_MoveDozer = value; }
    }

    public void ResetDozer()
    {
        m_MoveDirVector = MOVE_DIRECTION;
        m_DozerObj.transform.localPosition = m_StartPos;
        m_MoveDozer = false;
        m_LongPushCount = 0;
    }

	public void LongPush()
	{
		m_LongPushCount++;
	}
    //----------------------------------------------------------

    // Private methods
    //----------------------------------------------------------
    private void FindGameObjects()
    {
        m_DozerObj = GameObject.Find("Colliders/Pusher");
        m_DozerRenderObj = GameObject.Find("Map/Pusher");

        // Parents the rendered pusher under the collider object so moving the collider also moves
        // the visible model.
        m_DozerRenderObj.transform.parent = m_DozerObj.transform;
    }

    private void UpdateMoveDozer()
    {
        Vector3 oldPosition = m_DozerObj.transform.localPosition;
		Vector3 endPos = Vector3.zero;
		
		// The target depends on the stroke: the start position on the way back, the extended end
		// while long pushes are queued, otherwise the normal end.
		if (m_MoveDirVector != MOVE_DIRECTION)
			endPos = m_StartPos;
		else if (m_LongPushCount > 0)
		{
			Vector3 skillUpDist = Vector3.zero;
			skillUpDist.z = (MOVE_LONG_DISTANCE * DM.Inst.PlayerData.SetSkill(3)) / 100.0f;
			
			m_EndLongPos = m_StartPos + (MOVE_DIRECTION * MOVE_LONG_DISTANCE);
			m_EndLongPos.z += skillUpDist.z;

			endPos = m_EndLongPos;
		}
		else
			endPos = m_EndPos;

        // The pause skips all movement and ends on the frame after the accumulated time exceeds
        // MOVE_STOP.
        if (m_StopTime)
        {
            if (m_StopNow > MOVE_STOP) m_StopTime = false;
            else m_StopNow += Time.deltaTime;

            return;
        }
        Vector3 movement = m_MoveDirVector * MOVE_VELOCITY * Time.deltaTime;
        oldPosition += movement;

        // Comparing projections onto the travel direction detects passing the target in either
        // direction; moving along -z, a position 0.01 below the start's z projects higher than the
        // start and counts as arrival, and the pusher snaps to the target.
        if (Vector3.Dot(oldPosition, m_MoveDirVector) > Vector3.Dot(endPos, m_MoveDirVector))
        {
            // Change move direction
            m_DozerObj.transform.localPosition = endPos;

            if (m_LongPushCount > 0 && m_MoveDirVector == MOVE_DIRECTION)
            {
                m_LongPushCount--;

                DoLongPushCoinShower();
            }

            // Only arrival back at the start sets up the pause, just before the direction flips to
            // forward again.
            if (m_MoveDirVector.z == -1.0f)
            {
                m_StopTime = true;
                m_StopNow = 0.0f;
            }

            m_MoveDirVector *= -1.0f;
        }
        else
        {
            // Move dozer
            m_DozerObj.transform.localPosition = oldPosition;
        }
    }

    private void DoLongPushCoinShower()
    {
		CoinData coinData = DM.Inst.GetCoinData(CoinType.LongPush);
		// No shower happens when the LongPush coin data is missing, though the queued push is
		// still consumed.
		if (coinData == null)
			return;

        // The shower size is the skill value truncated to an int.
        int dropCount = (int)DM.Inst.PlayerData.SetSkill(4);

        m_GameScene.GameMgr.DropBasicCoinShower(dropCount, false);
    }

    private IEnumerator StopDozer()
    {
        yield return new WaitForSeconds(5.3f);
    }
    //----------------------------------------------------------
}
