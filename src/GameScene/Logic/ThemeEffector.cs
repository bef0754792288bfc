/*
 * Maps the player's equipped Castle and Coin theme items to a bonus value for the requested theme
 * effect, returning 0 for any other effect type.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/Logic/ThemeEffector")]
public class ThemeEffector : MonoBehaviour
{
	public GameScene m_GameScene = null;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public float GetThemeEffect(ThemeEffectType effectType)
	{
		float value = 0.0f;

		switch (effectType)
		{
		case ThemeEffectType.DropSpecialCoin:
			value = GetDropSpecialCoinRate();
			break;
		case ThemeEffectType.HeartTime:
			value = GetHeartTimeInc();
			break;
		}

		return value;
	}

	private float GetDropSpecialCoinRate()
	{
		float rate = 0.0f;

		int castleValue = DM.Inst.PlayerData.GetUsedThemeItem(ThemeType.Castle);
		int coinValue = DM.Inst.PlayerData.GetUsedThemeItem(ThemeType.Coin);

		// Castle item 1 gives 0.05, raised to 0.10 with Coin item 2; Coin item 2 alone gives 0.03.
		if (castleValue == 1)
		{
			rate = 0.05f;
			if (coinValue == 2)
			{
				rate += 0.05f;
			}
		}
		else if (coinValue == 2)
		{
			rate = 0.03f;
		}

		return rate;
	}

	private float GetHeartTimeInc()
	{
		float rate = 0.0f;

		int castleValue = DM.Inst.PlayerData.GetUsedThemeItem(ThemeType.Castle);
		int coinValue = DM.Inst.PlayerData.GetUsedThemeItem(ThemeType.Coin);

		// Castle item 2 gives 5, raised to 10 with Coin item 3; Coin item 3 alone gives 3.
		if (castleValue == 2)
		{
			rate = 5f;
			if (coinValue == 3)
			{
				rate += 5f;
			}
		}
		else if (coinValue == 3)
		{
			rate += 3f;
		}

		return rate;
	}
}
