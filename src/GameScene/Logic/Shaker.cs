/*
 * Plays floor and camera shake effects for coin and item events through iTween, then vibrates the
 * device. ShakeFloor picks a punch strength and duration per ShakeType. The special-coin case
 * repeats a shorter shake a configured number of times, half a second apart, by having a coroutine
 * restart itself. Start must have found the floor collider before any shake is requested.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Project/Scenes/GameScene/Logic/Shaker")]
public class Shaker : MonoBehaviour
{
    // Public types
    //----------------------------------------------------------
    public enum ShakeType
    {
        None = -1,
        Item,
        BigCoin,
        SpecialCoin,
        Count,
    }
    //----------------------------------------------------------

    // Private constants
    //----------------------------------------------------------
    private const float COIN_PUNCH_INTERVAL = 0.5f;
    //----------------------------------------------------------

    // Public variables
    //----------------------------------------------------------
    public GameObject m_GameSceneObj = null;
    public GameScene m_GameScene = null;
    //----------------------------------------------------------

    // Private variables
    //----------------------------------------------------------
    private GameObject m_FloorCollObj = null;
    /// <summary>
    /// Punch offset for the floor collider: a small lift on y with a larger push on z.
    /// </summary>
    private readonly Vector3 PUNCH_AMOUNT = new Vector3(0.0f, 0.12f, 0.3f);
    private readonly Vector3 SHAKE_AMOUNT_CAM = new Vector3(0.15f, 0.15f, 0.0f);
    //----------------------------------------------------------

    // Private methods
    //----------------------------------------------------------
    void Start()
    {
        FindGameObjects();
    }

    void Update()
    {
    }
    //----------------------------------------------------------

    // Public methods
    //----------------------------------------------------------
    public void ShakeFloor(ShakeType type)
    {
        switch (type)
        {
            case ShakeType.Item:
                ShakeItem();
                break;
            case ShakeType.BigCoin:
                ShakeBigCoin();
                break;
            // Returning here when the Shake coin data is missing exits the method, so the
            // vibration below is skipped too.
            case ShakeType.SpecialCoin:
                {
                    CoinData shakeData = DM.Inst.GetCoinData(CoinType.Shake);
                    if (shakeData == null)
                        return;

                    // The number of shakes comes from the coin data's N1Value; a value of one or
                    // less still gives a single shake.
                    int count = shakeData.N1Value;
                    StartCoroutine(ShakeSpecialCoin(count));
                }
                break;
        }

        // Reached by every type except a SpecialCoin with missing data, including None and Count,
        // which shake nothing.
        GL.Inst.Vibrate();
    }


    //----------------------------------------------------------

    // Private methods
    //----------------------------------------------------------
    private void FindGameObjects()
    {
        m_FloorCollObj = GameObject.Find("Colliders/Floor");
    }

    private void ShakeItem()
    {
        iTween.PunchPosition(m_FloorCollObj, PUNCH_AMOUNT, 0.65f);
        iTween.ShakePosition(m_GameScene.RenderCam.gameObject, SHAKE_AMOUNT_CAM, 0.5f);
    }

    private void ShakeBigCoin()
    {
        iTween.PunchPosition(m_FloorCollObj, PUNCH_AMOUNT, 0.5f);
        iTween.ShakePosition(m_GameScene.RenderCam.gameObject, SHAKE_AMOUNT_CAM, 0.5f);
    }

    private IEnumerator ShakeSpecialCoin(int count)
    {
        iTween.PunchPosition(m_FloorCollObj, PUNCH_AMOUNT, 0.35f);
        iTween.ShakePosition(m_GameScene.RenderCam.gameObject, SHAKE_AMOUNT_CAM, 0.2f);

        // Each run shakes once, then after the interval starts a new run with one less count; e.g.
        // a count of 3 shakes at 0, 0.5 and 1.0 seconds.
        count--;
        yield return new WaitForSeconds(COIN_PUNCH_INTERVAL);
        if (count > 0) StartCoroutine(ShakeSpecialCoin(count));
    }
    //----------------------------------------------------------
}
