/*
 * Applies one collection reward when the component starts and then removes itself. It switches on
 * m_CollectionData.ActionType and calls GameScene or GameMgr to drop coins or grant boxes,
 * experience, heart gauge or shakes. m_CollectionData must be set before Start runs, and amounts
 * come from N1Value and N2Value.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/Logic/CollectionEffector")]
public class CollectionEffector : MonoBehaviour {

    /// <summary>
    /// -1 marks an N value as unset. GetBetweenN1N2Value treats any value above -1 as set.
    /// </summary>
    private const int NVALUE_NONE = -1;

    public GameScene m_GameScene;

    public CollectionData m_CollectionData;

    //-----------------------------------------------------------
    #region Overriden Method

    void Start () {
        ApplyCollectionEffect();
	}
	
	void Update () {
	    
	}

    #endregion

    //-----------------------------------------------------------
    #region Private Method
    //-----------------------------------------------------------

    void ApplyCollectionEffect() {
        switch (m_CollectionData.ActionType) {
            case CollectionActionType.BasicCoin:
                DropBasicCoin();
                break;
            case CollectionActionType.BasicCoinX2:
                DropBasicXCoin(CoinType.Basicx2);
                break;
            case CollectionActionType.BasicCoinX5:
                DropBasicXCoin(CoinType.Basicx5);
                break;
            case CollectionActionType.BasicCoinX10:
                DropBasicXCoin(CoinType.Basicx10);
                break;
            case CollectionActionType.BasicCoinXRandom:
                CoinType[] coinTypes = new CoinType[] {
                    CoinType.Basicx2,
                    CoinType.Basicx5,
                    CoinType.Basicx10
                };
                int coinTypeIdx = UnityEngine.Random.Range(0, coinTypes.Length);
                DropBasicXCoin(coinTypes[coinTypeIdx]);
                break;
            case CollectionActionType.ChocoBox:
                EarnChocoBox();
                break;
            case CollectionActionType.Exp:
                EarnExp();
                break;
            case CollectionActionType.HeartGauge:
                EarnHeartGauge();
                break;
            case CollectionActionType.SpecialCoinRandom:
                DropSpecialCoin();
                break;
            case CollectionActionType.Shake:
                EarnShake();
                break;
        }
        // This destroys only the component, not its GameObject, so the reward is applied once. It
        // is also reached for action types that match no case.
        Destroy(this);
    }

    void DropBasicCoin() {
        // The shower size is 8 plus the SPECIAL_DROP skill value, truncated to int.
        int coinCount = 8 + (int)DM.Inst.PlayerData.SetSkill(GameEnum.Skill.SPECIAL_DROP);
        m_GameScene.GameMgr.DropBasicCoinShower(coinCount, true);
    }

    void DropBasicXCoin(CoinType bigCoinType) {
        int value = GetBetweenN1N2Value();
        m_GameScene.GameMgr.DropBigCoinShower(bigCoinType, value, true);
    }

    void DropSpecialCoin() {
        m_GameScene.GameMgr.DropRandomSpecialCoinShower(m_CollectionData.N1Value, false);
    }

    void EarnChocoBox() {
        m_GameScene.EarnChocoBox(m_CollectionData.N1Value);
    }

    /// <summary>
    /// Grants a percentage of the experience span between GetMaxExp(Level - 1) and ExpMax. For
    /// example, with 1000 and 1500 and a value of 20, the grant is 500 × 0.2 = 100.
    /// </summary>
    void EarnExp() {
        int value = GetBetweenN1N2Value();
        float ratio = value / 100f;
        int max = DM.Inst.PlayerData.GetMaxExp(DM.Inst.PlayerData.Level - 1);
        int nextMax = DM.Inst.PlayerData.ExpMax;
        int diffMax = nextMax - max;
        int exp = (int)(diffMax * ratio);
        m_GameScene.EarnExp(exp);
    }

    void EarnHeartGauge() {
        int value = GetBetweenN1N2Value();
        // Turns a percent into a fraction, so 30 becomes 0.3. The fraction is passed with 0 as the
        // first argument.
        float ratio = value / 100f;
        m_GameScene.EarnScore(0, ratio);
    }

    void EarnShake() {
        m_GameScene.EarnShake(m_CollectionData.N1Value);
    }

    /// <summary>
    /// Returns 0 if N1 is unset, even when N2 is set. With only N1 set it returns N1, and with both
    /// set it returns a random int from N1 to N2 inclusive, because of the +1. For example, N1 5
    /// and N2 10 give 5 to 10.
    /// </summary>
    int GetBetweenN1N2Value() {
        int value = 0;
        if (m_CollectionData.N1Value > NVALUE_NONE) {
            value = m_CollectionData.N1Value;
            if (m_CollectionData.N2Value > NVALUE_NONE) {
                value = UnityEngine.Random.Range(m_CollectionData.N1Value, m_CollectionData.N2Value + 1);
            }
        }
        return value;
    }

    #endregion
}
