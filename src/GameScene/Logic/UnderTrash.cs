/*
 * Trigger volume for coins and collection items that fall off the field: each fires its event as a
 * loss, and coins are also checked for goods. Every lost coin feeds a bomb roll that needs 100
 * lost coins between rolls and grows its chance after each miss. While the FirstHelpPop1 flag is
 * set, every third lost coin tries to show the coin how-to help popup. Start sets the counters and
 * starting bomb chance and must run before any coin arrives.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/Logic/UnderTrash")]
public class UnderTrash : MonoBehaviour
{
	public GameScene m_GameScene = null;

    // Private variables
    //----------------------------------------------------------
    private IntData m_DropSpecialCoinCount = null;
    /// <summary>
    /// Lost coins counted toward the help popup; cleared each time the popup check fires.
    /// </summary>
    private IntData m_TrashCoinCount = null;
    private IntData m_TrashDropBombCount = null; // 코인 받을때마다 +++
    private bool m_SetBomb = false;
    //----------------------------------------------------------

    // Private methods
    //----------------------------------------------------------
    void Start()
    {
        m_DropSpecialCoinCount = new IntData(20);
        m_TrashCoinCount = new IntData();
        m_TrashDropBombCount = new IntData();

        m_SetBomb = false;

        // Set basic barrier percent
        DM.Inst.PlayerData.UnderTrashBomb = 20;
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        CoinEventHndr coinHndr = other.gameObject.GetComponent<CoinEventHndr>();
        if (coinHndr != null)
        {
            coinHndr.TriggerEvent(false);
            m_GameScene.GameMgr.CheckTrashGoodsItem(coinHndr.m_CoinType);

            CheckDropSpecialCoin();
        }

		CollectionEventHndr collHndr = other.gameObject.GetComponent<CollectionEventHndr>();
		if (collHndr != null)
		{
			collHndr.TriggerEvent(false);
		}
    }
    //----------------------------------------------------------

    // Private methods
    //----------------------------------------------------------
    private void CheckDropSpecialCoin()
    {
        m_TrashCoinCount.Data++;
        m_TrashDropBombCount.Data++;
        m_SetBomb = m_GameScene.m_BombSet;

        // Same gating as the scoring-side bomb roll: FirstBomb off, no bomb set in the scene, and
        // level 50 or above.
        if (!DM.Inst.ConfigData.FirstBomb && !m_SetBomb)
        {
            if (50 <= DM.Inst.PlayerData.Level)
            {
				// Rolls start only after 100 lost coins since the last reset.
				if (100 <= m_TrashDropBombCount.Data)
                {
                    if (Time.frameCount % 30 == 0) m_GameScene.GCManager();

                    int randDropBomb = UnityEngine.Random.Range(0, 100);
                    // The roll is 0..99 compared with <=, so the starting chance of 20 succeeds on
                    // 21 of 100 values.
                    if (randDropBomb <= DM.Inst.PlayerData.UnderTrashBomb)
                    {
                        // Success sets a 45 to 60 s bomb timer plus the truncated skill value,
                        // drops one bomb, and restarts the count at 0 and the chance at 10.
                        DM.Inst.PlayerData.BombDeltaTime = UnityEngine.Random.Range(45f, 60f) + (int)DM.Inst.PlayerData.SetSkill(22);
                        m_GameScene.GameMgr.DropChocoBomb(1);
                        m_TrashDropBombCount.Data = 0;
                        DM.Inst.PlayerData.UnderTrashBomb = 10;
                    }
                    else
                    {
                        // A miss adds 10 and clears the count, so another 100 coins are needed;
                        // from 10 or 20 the chance lands on 100, where any roll succeeds.
                        if (DM.Inst.PlayerData.UnderTrashBomb != 100)
                        {
                            DM.Inst.PlayerData.UnderTrashBomb += 10;
                            m_TrashDropBombCount.Data = 0;
                        }
                    }
                }
            }
        }

        // The help check runs for every lost coin, whatever the bomb gates decided.
        if (DM.Inst.ConfigData.FirstHelpPop1 && 3 <= m_TrashCoinCount.Data)
        {
            // With a popup open, all popups close and the flag stays set, so the help is retried
            // after three more lost coins.
            if (GL.Inst.PopupMgr.HasPopup())
            {
                GL.Inst.PopupMgr.DestroyAllPopup();
            }
            else
            {
                DM.Inst.ConfigData.FirstHelpPop1 = false;
                HelpPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Help, 0.2f) as HelpPopup;
                popup.HelpType = HelpPopup.Type.CoinHowto;
            }

            m_TrashCoinCount.Data = 0;
        }
    }

    private void DoDropSpecialCoin()
    {
        CoinType[] coinTypes = new CoinType[]
        {
            CoinType.LongPush,
            CoinType.Shake,
            CoinType.Wall,
            CoinType.Coin25Exp,
            CoinType.Coin50Exp,
            CoinType.Coin75Exp,
            CoinType.Coin100Exp,
            CoinType.Special,
            CoinType.Shower,
        };

        int randomDroppingCoin = UnityEngine.Random.Range(0, 100);
        int odds = 0;
        CoinType dropCoinType = CoinType.None;
        int coinProb = 0;

        float themeEffRate = m_GameScene.GameMgr.GetThemeEffect(ThemeEffectType.DropSpecialCoin);

        CoinData coinData = null;
        for (int i = 0; i < coinTypes.Length; ++i)
        {
            coinData = DM.Inst.GetCoinData(coinTypes[i]);
            if (coinData == null)
                continue;


            coinProb = coinData.Probability;

			coinProb += Mathf.RoundToInt(coinProb * themeEffRate);

            odds += coinProb;
            if (randomDroppingCoin < odds)
            {
                dropCoinType = coinTypes[i];
                break;
            }
        }

        if (dropCoinType != CoinType.None)
        {
            m_GameScene.GameMgr.DropCoin(dropCoinType, CoinGenerator.DropType.Dozer);
        }
    }
    //----------------------------------------------------------
}
