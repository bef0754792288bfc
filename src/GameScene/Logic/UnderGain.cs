/*
 * Trigger volume for coins and collection items that reach the scoring area: each one fires its
 * event as a gain, and coins are also checked for goods. Basic coins build a combo that stays open
 * while each arrives within 0.6 s of the last. When that window lapses, Update scores the combo,
 * which may drop a bonus coin whose chance grows with each miss, and awards mission progress and
 * experience. Every coin also feeds a bomb roll whose chance grows after each failed roll, once
 * the player's level and the bomb flags allow it.
 */
using UnityEngine;
using System;

[AddComponentMenu("Project/Scenes/GameScene/Logic/UnderGain")]
public class UnderGain : MonoBehaviour
{
    public GameScene m_GameScene = null;

    // Private constants
    //----------------------------------------------------------
    private const float COMBO_CHECK_INTERVAL = 0.6f;
    //----------------------------------------------------------

    // Private variables
    //----------------------------------------------------------
    private int m_ComboCount = 0;
    private float m_ComboDeltaTime = 0.0f;
    /// <summary>
    /// Coins counted since the bomb count was last reset.
    /// </summary>
    private IntData m_GainDropBombCount = null;
    private bool m_SetBomb = false;
    //----------------------------------------------------------

    // Private methods
    //----------------------------------------------------------
    void Start()
    {
        m_GainDropBombCount = new IntData();
        m_SetBomb = false;

        // Set basic barrier percent
        DM.Inst.PlayerData.UnderGainBomb = 10;
        
        ResetComboCount();
    }

    void Update()
    {
        // Update combo count
        if (m_ComboCount > 0) UpdateComboCount();
    }

    void OnTriggerEnter(Collider other)
    {
        CoinEventHndr coinHndr = other.gameObject.GetComponent<CoinEventHndr>();
        if (coinHndr != null)
        {
            // Combo and bomb bookkeeping run before the coin's own event fires.
            AddComboCount(coinHndr);
            BombCheckCount();

            coinHndr.TriggerEvent(true);
            m_GameScene.GameMgr.CheckGainGoodsItem(coinHndr.m_CoinType);
        }

		// Checked separately from the coin handler, so collection items fire their own gain event.
		CollectionEventHndr collHndr = other.gameObject.GetComponent<CollectionEventHndr>();
		if (collHndr != null)
		{
			collHndr.TriggerEvent(true);
		}
    }
    //----------------------------------------------------------

    // Private methods
    //----------------------------------------------------------
    private void ResetComboCount()
    {
        m_ComboCount = 0;
        m_ComboDeltaTime = 0f;
    }

    private void UpdateComboCount()
    {
        // The countdown runs only while a combo is open, since Update skips it at a zero count.
        m_ComboDeltaTime -= Time.deltaTime;
        if (m_ComboDeltaTime <= 0f)
        {
            CheckComboCount();
            ResetComboCount();
        }
    }

    private void BombCheckCount()
    {
        m_GainDropBombCount.Data++;
        m_SetBomb = m_GameScene.m_BombSet;

        // Rolls happen only while FirstBomb is off, no bomb is set in the scene, and the player is
        // level 50 or above.
        if (!DM.Inst.ConfigData.FirstBomb && !m_SetBomb)
		{
            if (50 <= DM.Inst.PlayerData.Level)
			{
                Debug.Log("m_GainDropBombCount.Data=" + m_GainDropBombCount.Data);

                // With a threshold of 1, every qualifying coin rolls.
                if (1 <= m_GainDropBombCount.Data)   // 코인 개수기준
				{
                    // GCManager runs only when the frame count is a multiple of 30.
                    if (Time.frameCount % 30 == 0) m_GameScene.GCManager();

                    int randDropBomb = UnityEngine.Random.Range(0, 100);
                    
                    Debug.Log("득점폭탄rand%:" + randDropBomb + "// 누적%" + DM.Inst.PlayerData.UnderGainBomb + "//코인::" + m_GainDropBombCount.Data);
                    // The roll is 0..99 and compared with <=, so a chance of 10 succeeds on 11 of
                    // 100 values and a chance of 100 always succeeds.
                    if (randDropBomb <= DM.Inst.PlayerData.UnderGainBomb)
                    {
                        // Success sets the bomb timer to 45 to 60 s plus the truncated skill
                        // value, drops one bomb and restarts the chance at 5.
                        DM.Inst.PlayerData.BombDeltaTime = UnityEngine.Random.Range(45f, 60f) + (int)DM.Inst.PlayerData.SetSkill(22);
                        m_GameScene.GameMgr.DropChocoBomb(1);
                        m_GainDropBombCount.Data = 0;
                        DM.Inst.PlayerData.UnderGainBomb = 5;
                    }
                    else
                    {
                        // A failure raises the chance by 5 until it reaches 100; steps from 10 or
                        // 5 land on 100 exactly, where it stays.
                        if (DM.Inst.PlayerData.UnderGainBomb != 100)
                        {
                            DM.Inst.PlayerData.UnderGainBomb += 5;
                            m_GainDropBombCount.Data = 0;
                        }
                    }
                }
            }
        }
    }

    private void AddComboCount(CoinEventHndr coinHndr)
    {
        // Only the four basic coin types extend the combo, each one restarting the 0.6 s window.
        switch (coinHndr.m_CoinType)
        {
            case CoinType.Basic:
            case CoinType.Basicx2:
            case CoinType.Basicx5:
            case CoinType.Basicx10:
                m_ComboCount++;
                m_ComboDeltaTime = COMBO_CHECK_INTERVAL;
                break;
        }
    }

    private void CheckComboCount()
    {
        int baseRatio = 0;
     
        // A single coin is not a combo and produces nothing.
        if (m_ComboCount > 1)
        {
            EffectManager effectMgr = GL.Inst.EffectMgr;
            SoundManager soundMgr = GL.Inst.SoundMgr;
            ComboType comboType = ComboType.None;
            // Counts of 5 and up all score as Excellent; baseRatio is the drop chance a combo type
            // falls back to after a successful drop.
            switch (m_ComboCount)
            {
                case 2:
                    comboType = ComboType.Double;
                    baseRatio = 20;
                    break;
                case 3:
                    comboType = ComboType.Triple;
                    baseRatio = 20;
                    break;
                case 4:
                    comboType = ComboType.Quadruple;
                    soundMgr.PlaySound(PlayType.OneShot, GameSceneSound.GainChocoQuadruple);
                    baseRatio = 34;
                    break;
                default:
                    comboType = ComboType.Excellent;
                    soundMgr.PlaySound(PlayType.OneShot, GameSceneSound.GainChocoExcellent);
                    baseRatio = 34;
                    break;
            }

            // The effect plays before the combo data lookup, so it shows even when that data is
            // missing.
            effectMgr.ShowEffect(EffectType.ChocoComboEffect, new object[] { comboType }, 0f, true);

            ComboData comboData = DM.Inst.GetComboData(comboType);
            if (comboData == null) return;

            CoinType bonusCoinType = comboData.BonusCoinType;
            // Quadruple combos shift the configured bonus coin type by a random 1 to 6 steps along
            // the CoinType enum.
            if (comboType == ComboType.Quadruple)
            {
                bonusCoinType = bonusCoinType + UnityEngine.Random.Range(1, 7);
            }

            // Mission progress and experience are still awarded when DropBonusCoin returns early
            // for missing coin data.
            DropBonusCoin(bonusCoinType, baseRatio, comboType);

			// 득점 보너스 코인 획득(업적)
			DM.Inst.PlayerData.SetMission((int)Mission.Combo, 1);

            AddBonusScore(comboData);
        }
    }

    private void DropBonusCoin(CoinType coinType, int baseRatio, ComboType comboType)
    {
        float ratio = 0;

        CoinData coinData = DM.Inst.GetCoinData(coinType);
        if (coinData == null) return;

        // Each combo type keeps its own stored chance in PlayerData; the truncated skill value is
        // added on top for the roll.
        int randCoinDrop = UnityEngine.Random.Range(0, 100);

        DM.Inst.PlayerData.TotalScore = 0;

        // A successful roll drops the bonus coin and resets that type's chance to baseRatio; a
        // miss raises it by 20 for Double, 10 for Triple and 33 for Quadruple and Excellent.
        if (comboType == ComboType.Double)
        {
            ratio = DM.Inst.PlayerData.ComboRatio_Double + (int)DM.Inst.PlayerData.SetSkill(10);

            // E.g. a stored chance of 20 with no skill bonus drops on rolls 0..19; a miss raises
            // it to 40 for the next Double.
            if (randCoinDrop < ratio)
            {
                DM.Inst.PlayerData.ComboRatio_Double = baseRatio;
                m_GameScene.GameMgr.DropCoin(coinType, CoinGenerator.DropType.Dozer);
            }
            else
            {
                // 기본 콤보 획률 확률 증가 계산
                DM.Inst.PlayerData.ComboRatio_Double += 20;
            }
        }
        else if (comboType == ComboType.Triple)
        {
            ratio = DM.Inst.PlayerData.ComboRatio_Triple + (int)DM.Inst.PlayerData.SetSkill(10);

            if (randCoinDrop < ratio)
            {
                DM.Inst.PlayerData.ComboRatio_Triple = baseRatio;
                m_GameScene.GameMgr.DropCoin(coinType, CoinGenerator.DropType.Dozer);
            }
            else
            {
                // 트리플 콤보 획률 확률 증가 계산
                DM.Inst.PlayerData.ComboRatio_Triple += 10;
            }
        }
        else if (comboType == ComboType.Quadruple)
        {
            ratio = DM.Inst.PlayerData.ComboRatio_Quadruple + (int)DM.Inst.PlayerData.SetSkill(10);

            if (randCoinDrop < ratio)
            {
                DM.Inst.PlayerData.ComboRatio_Quadruple = baseRatio;
                m_GameScene.GameMgr.DropCoin(coinType, CoinGenerator.DropType.Dozer);

				// If a popup is already open, all popups are closed and the help flag stays set,
				// so the help shows on a later Quadruple drop instead.
				if (DM.Inst.ConfigData.FirstHelpPop7)
				{
					// 도움말 7번 설명 띄우기
					if (GL.Inst.PopupMgr.HasPopup())
					{
						GL.Inst.PopupMgr.DestroyAllPopup();
					}
					else
					{
						DM.Inst.ConfigData.FirstHelpPop7 = false;
						HelpPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Help, 0.2f) as HelpPopup;
						popup.HelpType = HelpPopup.Type.SpecialCoin;
					}
				}
            }
            else
            {
                // 쿼드 루플 콤보 획률 확률 증가 계산
                DM.Inst.PlayerData.ComboRatio_Quadruple += 33;
            }
        }
        else if (comboType == ComboType.Excellent)
        {
            ratio = DM.Inst.PlayerData.ComboRatio_Excellent + (int)DM.Inst.PlayerData.SetSkill(10);

            if (randCoinDrop < ratio)
            {
                DM.Inst.PlayerData.ComboRatio_Excellent = baseRatio;
                m_GameScene.GameMgr.DropCoin(coinType, CoinGenerator.DropType.Dozer);
            }
            else
            {
                // 기본 콤보 획률 확률 증가 계산
                DM.Inst.PlayerData.ComboRatio_Excellent += 33;
            }
        }
    }

    private void AddBonusScore(ComboData comboData)
    {
        m_GameScene.EarnExp(comboData.BonusScore);
    }
    //----------------------------------------------------------
}
