/*
 * Drives what happens to a single dropped coin object once it lands or reaches a scoring area. The
 * first collision with anything that is not a direct child of Colliders/Walls plays a drop sound
 * and, for the big coin, triggers a shake and coin shower. An area then calls TriggerEvent, which
 * routes the coin to either the gain path or the trash path. Both paths update score, currency,
 * skills and mission counters, run type-specific effects or special events through
 * CheckGainCoinType, and end by destroying the coin. The gain path exits early if DM has no data
 * for the coin type.
 */
using Project.Scripts.UI.Popup;
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/Logic/CoinEventHndr")]
public class CoinEventHndr : MonoBehaviour
{
	/// <summary>
	/// Every branch in this class is chosen by this value, and several checks compare it by range,
	/// so they rely on CoinType's declaration order.
	/// </summary>
	public CoinType	m_CoinType;
	/// <summary>
	/// Root object searched for the Colliders/Walls group; it must be assigned before Start runs.
	/// </summary>
	public UnityEngine.GameObject m_GameSceneObj;
	public GameScene m_GameScene;
	/// <summary>
	/// Must be set true for the drop reaction to fire; OnCollisionEnter clears it, so the drop
	/// sound and drop effects happen at most once per coin.
	/// </summary>
	public bool	m_CollisionEvent;

	UnityEngine.GameObject m_WallParentObj;
	/// <summary>
	/// Remembers the object that triggered the drop reaction.
	/// </summary>
	UnityEngine.GameObject m_TempColObj;

	private void Start()
	{
		this.FindGameObjects();
	}

	//////////////////////////////////////////////////////////////
	// 충돌 트리거
	// 2013.10.22
	//////////////////////////////////////////////////////////////
	private void OnCollisionEnter(Collision other)
	{
		// Collisions with side walls are ignored, so only the first hit on anything else, such as
		// the floor or another coin, counts as landing.
		if (m_CollisionEvent && CheckCollisionObj(other.gameObject))
		{
			m_TempColObj = other.gameObject;
			m_CollisionEvent = false;
			this.DropCoinEventHndr();
		}
	}

	//////////////////////////////////////////////////////////////
	// Trigger - Area에서 호출
	// 2013.10.24
	//////////////////////////////////////////////////////////////
	public void TriggerEvent(bool isGainArea)
	{
		if (isGainArea)
			this.GainEventHndr();
		else
			this.TrashEventHndr();
	}

	private void FindGameObjects()
	{
		// FindChild accepts the slash path, so Walls must sit under a Colliders child of the game
		// scene object.
		m_WallParentObj = m_GameSceneObj.transform.FindChild("Colliders/Walls").gameObject;
	}

	//////////////////////////////////////////////////////////////
	// Wall 들간 충돌체크
	// 2013.11.01
	//////////////////////////////////////////////////////////////
	private bool CheckCollisionObj(UnityEngine.GameObject obj)
	{
		int max = m_WallParentObj.transform.childCount;
		UnityEngine.GameObject tempObj = null;

		for(int i = 0; i < max; ++i)
		{
			tempObj = m_WallParentObj.transform.GetChild(i).gameObject;

			if(tempObj == obj)
				return false;
		}

		return true;
	}

	///////////////////////////////////////////////////////////////
	// 드랍 코인 액션
	// 2013.10.23
	///////////////////////////////////////////////////////////////
	private void DropCoinEventHndr()
	{
		this.PlayDropCoinSound();
		this.CheckDropCoinType();
	}

	///////////////////////////////////////////////////////////////
	// 드랍 코인 사운드
	// 2013.10.23
	///////////////////////////////////////////////////////////////
	private void PlayDropCoinSound()
	{
		SoundManager soundMgr = GL.Inst.SoundMgr;
		
		// Types not listed, for example Bomb, play no drop sound.
		switch (m_CoinType)
		{
			case CoinType.Basic:
			case CoinType.Basicx2:
			case CoinType.Basicx5:
			case CoinType.Basicx10:
			case CoinType.Box:
			case CoinType.Coin25Exp:
			case CoinType.Coin50Exp:
			case CoinType.Coin75Exp:
			case CoinType.Coin100Exp:
				// Random.Range(0, 10) returns an integer from 0 to 9, so each of the two drop
				// sounds has a five-in-ten chance.
				soundMgr.PlaySound(PlayType.OneShot, (Random.Range(0, 10) % 2 == 0) ? GameSceneSound.DropChoco01 : GameSceneSound.DropChoco02);
				break;
			case CoinType.Box1:
				soundMgr.PlaySound(PlayType.OneShot, (Random.Range(0, 10) % 2 == 0) ? GameSceneSound.DropChoco01 : GameSceneSound.DropChoco02);
				break;
			case CoinType.Shake:
			case CoinType.LongPush:
			case CoinType.Wall:
			case CoinType.Shower:
			case CoinType.Special:
				soundMgr.PlaySound(PlayType.OneShot, GameSceneSound.DropSpecialCoin);
				break;
		}
	}

	///////////////////////////////////////////////////////////////
	// 드랍 코인 타입 체크
	// 2013.10.23
	///////////////////////////////////////////////////////////////
	private void CheckDropCoinType()
	{
		int count;
		
		// Only the x10 coin reacts on landing; every other type does nothing here.
		switch (m_CoinType)
		{
			case CoinType.Basicx10:
				m_GameScene.GameMgr.SpecialEvtShake(Shaker.ShakeType.BigCoin);
				count = 0;
				// The skill value, cast to int, is the number of basic coins passed to the shower;
				// a value of 0 still makes the call.
				count += (int)DM.Inst.PlayerData.SetSkill((int)SkillType.BigCoinx2CoinSpecialReward);
				m_GameScene.GameMgr.m_CoinGen.DropBox_BasicCoinShower(count, 0);
				break;
		}
	}

	///////////////////////////////////////////////////////////////
	// 획득 코인 액션
	// 2013.10.23
	///////////////////////////////////////////////////////////////
	private void GainEventHndr()
	{
		// CoinData 검색
		CoinData coinData = DM.Inst.GetCoinData(m_CoinType);

		// With no CoinData the method returns before the Destroy at its end, so the coin stays in
		// the scene.
		if (coinData == null)
			return;

		// 게임 스코어 갱신
		m_GameScene.EarnScore(coinData.Score, coinData.HeartGauge);
		
		// 경험치 획득
		int exp = coinData.Exp;

		// 코코아는 보정이 적용됨
		if (m_CoinType >= CoinType.Shake && m_CoinType <= CoinType.Shower)
		{
			// Cocoa coins (Shake through Shower) multiply their base exp by one plus the skill
			// level: base 10 with skill 2 gives 10 + 10 * 2 = 30.
			exp += exp * (int)DM.Inst.PlayerData.SetSkill((int)SkillType.CocoaExpRateIncrease);
		}

		m_GameScene.EarnExp(exp);

		// 코인 갱신
		DM.Inst.PlayerData.Coin += coinData.RegenCount;
		m_GameScene.GameUIMgr.UpdateCoinUI();

		// 초코 상자 획득 액션
		if (m_CoinType == CoinType.Box)
		{
			DM.Inst.PlayerData.ChocoBox++;
			// The argument tells OpenChocoBox which box variant was gained, 0 for Box and 1 for
			// Box1.
			m_GameScene.OpenChocoBox(0);
		}
		// 초코 상자 획득 액션
		else if (m_CoinType == CoinType.Box1)
		{
			DM.Inst.PlayerData.ChocoBox++;
			m_GameScene.OpenChocoBox(1);
		}
		// 코코아 코인 획득 액션
		else if (m_CoinType == CoinType.Basicx10)
		{
			int prob = (int)DM.Inst.PlayerData.SetSkill((int)SkillType.BigCoinCrownDropProbability);

			// 크라운 획득 확률 판단
			if (prob <= Random.Range(0, 100))
			{
				m_GameScene.GameMgr.DoDropCollection();
			}
		}

		// 타임봄 미션
		if (m_CoinType == CoinType.Bomb)
		{
			// Catching the time bomb lets the scene spawn a new one.
			m_GameScene.m_BombSet = false;      // 2013.11.01 [ 타임봄을 먹으면 타임봄 생성할수 있게 설정 ]
			// The remaining countdown is truncated to whole seconds and paid out as coins: 7.8
			// seconds left gives 7 coins and a reward popup; under one second pays nothing.
			int deltaTime = (int)DM.Inst.PlayerData.BombDeltaTime;

			if (0 < deltaTime)
			{
				DM.Inst.PlayerData.Coin += deltaTime;

				RewardPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Reward) as RewardPopup;
				popup.GiftType = RewardGiftType.Choco;
				popup.GiftCount = deltaTime;
				popup.GiftFlag = true;
				popup.MessageText = "Defuse the Time Bomb!!";
				m_GameScene.GameUIMgr.UpdateCoinUI();

				// Zeroing the shared countdown ends the timer; the clock loops are stopped below
				// whether or not a reward was paid.
				DM.Inst.PlayerData.BombDeltaTime = 0;
			}

			GL.Inst.SoundMgr.StopSound(GameSceneSound.Clock01);
			GL.Inst.SoundMgr.StopSound(GameSceneSound.Clock02);
		}

		// 드랍된 코인 타입에 따른 액션 판단
		this.CheckGainCoinType();
		
		// Mission groups are picked by enum ranges, so adding or reordering CoinType values
		// changes which coins count toward which mission.
		if (m_CoinType >= CoinType.Basic && m_CoinType <= CoinType.Basicx10)
		{
			DM.Inst.PlayerData.SetMission((int)Mission.ChocoGet, 1);
		}
		else if (m_CoinType >= CoinType.Box && m_CoinType <= CoinType.Box1)
		{
			DM.Inst.PlayerData.SetMission((int)Mission.BigCoinGet, 1);
		}
		else if (m_CoinType >= CoinType.LongPush && m_CoinType <= CoinType.Shower)
		{
			DM.Inst.PlayerData.SetMission((int)Mission.SpecialCoinGet, 1);
		}
		else if (m_CoinType == CoinType.Bomb)
		{
			DM.Inst.PlayerData.SetMission((int)Mission.BombDeTime, 1);
		}
		Destroy(this.gameObject);
	}

	///////////////////////////////////////////////////////////////
	// 폐기 코인 액션
	// 2013.10.23
	///////////////////////////////////////////////////////////////
	private void TrashEventHndr()
	{
		// Basic is not listed, so a trashed plain coin plays no sound.
		switch (m_CoinType)
		{
			case CoinType.Basicx2:
			case CoinType.Basicx5:
			case CoinType.Basicx10:
			case CoinType.Shake:
			case CoinType.LongPush:
			case CoinType.Wall:
			case CoinType.Coin25Exp:
			case CoinType.Coin50Exp:
			case CoinType.Coin75Exp:
			case CoinType.Coin100Exp:
			case CoinType.Shower:
			case CoinType.Special:
				GL.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.TrashChocoBasic);
				break;
			// 초코 상자  드랍 처리
			case CoinType.Box:
			case CoinType.Box1:
				// Trashing a box resets the dropped-box counter before the rescue chance is
				// rolled.
				DM.Inst.PlayerData.dropChocoBoxCount = 0;
				int prob = (int)DM.Inst.PlayerData.SetSkill((int)SkillType.ChestPriceIncrease);

				//스킬2 구매여부 확인
				if (prob > 0 && Random.Range(0, 100) <= prob )
				{
					DM.Inst.PlayerData.ChocoBox++;

					m_GameScene.GameUIMgr.UpdateChocoBoxUI();
					// A rescued box plays the same effects and sound as one gained normally.
					this.CheckGainCoinType();
				}
				else
				{
					GL.Inst.SoundMgr.PlaySound(PlayType.OneShot, GameSceneSound.TrashChocoBasic);
				}

				break;
			// 타임봄
			case CoinType.Bomb:
				// A trashed time bomb is handled exactly like a caught one: the remaining whole
				// seconds are paid out and the timer is zeroed.
				m_GameScene.m_BombSet = false;      // 2013.11.01 [ 타임봄을 먹으면 타임봄 생성할수 있게 설정 ]
				int deltaTime = (int)DM.Inst.PlayerData.BombDeltaTime;

				if (0 < deltaTime)
				{
					DM.Inst.PlayerData.Coin += deltaTime;

					RewardPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Reward) as RewardPopup;
					popup.GiftType = RewardGiftType.Choco;
					popup.GiftCount = deltaTime;
					popup.GiftFlag = true;
					popup.MessageText = "Defuse the Time Bomb!!";
					m_GameScene.GameUIMgr.UpdateCoinUI();

					DM.Inst.PlayerData.BombDeltaTime = 0;
				}

				GL.Inst.SoundMgr.StopSound(GameSceneSound.Clock01);
				GL.Inst.SoundMgr.StopSound(GameSceneSound.Clock02);
				
				break;
		}
		// Every trashed coin adds a fixed 0.01 to the heart gauge, even when CoinData would have
		// been missing.
		m_GameScene.EarnHeartGauge(0.01f);

		if (m_CoinType >= CoinType.Basic && m_CoinType <= CoinType.Basicx10)
		{
			DM.Inst.PlayerData.SetMission((int)Mission.ChocoRemove, 1);
		}
		else if (m_CoinType >= CoinType.Box && m_CoinType <= CoinType.Box1)
		{
			DM.Inst.PlayerData.SetMission((int)Mission.BigCoinRemove, 1);
		}
		else if (m_CoinType >= CoinType.LongPush && m_CoinType <= CoinType.Shower)
		{
			DM.Inst.PlayerData.SetMission((int)Mission.SpecialCoinRemove, 1);
		}
		else if (m_CoinType == CoinType.Bomb)
		{
			DM.Inst.PlayerData.SetMission((int)Mission.BombDeTime, 1);
		}

		// The coin is destroyed on every trash path, including types with no case in the switch.
		Destroy(this.gameObject);
    }

	
	///////////////////////////////////////////////////////////////
	// 획득 코인 타입 체크
	// 2013.10.23
	///////////////////////////////////////////////////////////////
	private void CheckGainCoinType()
	{
		EffectManager effectMgr = GL.Inst.EffectMgr;
		GameManager gameMgr = m_GameScene.GameMgr;
		GameUIManager gameUIMgr = m_GameScene.GameUIMgr;
		SoundManager soundMgr = GL.Inst.SoundMgr;

		switch (m_CoinType)
		{
			case CoinType.Basic:	// 초코

				effectMgr.ShowEffect(EffectType.ChocoNormalEffect);
				gameUIMgr.PunchCoinUI();
				effectMgr.ShowEffect(EffectType.SpecialChocoEffect, SpecialChocoType.Choco01);

				soundMgr.PlaySound(PlayType.OneShot, (Random.Range(0, 10) % 2 == 0) ? GameSceneSound.GainChoco01 : GameSceneSound.GainChoco02);
				break;

			case CoinType.Basicx2:	// 초코 x2

				effectMgr.ShowEffect(EffectType.ChocoNormalEffect);
				gameUIMgr.PunchCoinUI();
				// The second argument to ShowEffect selects the variant of the effect for each
				// coin value.
				effectMgr.ShowEffect(EffectType.SpecialChocoEffect, SpecialChocoType.Choco02);

				soundMgr.PlaySound(PlayType.OneShot, (Random.Range(0, 10) % 2 == 0) ? GameSceneSound.GainChoco01 : GameSceneSound.GainChoco02);
				break;

			case CoinType.Basicx5:	// 초코 x5

				effectMgr.ShowEffect(EffectType.ChocoNormalEffect);
				gameUIMgr.PunchCoinUI();
				effectMgr.ShowEffect(EffectType.SpecialChocoEffect, SpecialChocoType.Choco05);

				soundMgr.PlaySound(PlayType.OneShot, (Random.Range(0, 10) % 2 == 0) ? GameSceneSound.GainChoco01 : GameSceneSound.GainChoco02);
				break;

			case CoinType.Basicx10:	// 초코 x10

				effectMgr.ShowEffect(EffectType.ChocoNormalEffect);
				gameUIMgr.PunchCoinUI();
				effectMgr.ShowEffect(EffectType.SpecialChocoEffect, SpecialChocoType.Choco10);

				soundMgr.PlaySound(PlayType.OneShot, (Random.Range(0, 10) % 2 == 0) ? GameSceneSound.GainChoco01 : GameSceneSound.GainChoco02);
				break;

			case CoinType.Box:		// 초코 상자

				effectMgr.ShowEffect(EffectType.ChocoNormalEffect);
				gameUIMgr.PunchChocoBoxUI();
				effectMgr.ShowEffect(EffectType.SpecialChocoEffect, SpecialChocoType.ChocoBox);

				soundMgr.PlaySound(PlayType.OneShot, (Random.Range(0, 10) % 2 == 0) ? GameSceneSound.GainChoco01 : GameSceneSound.GainChoco02);
				break;
			case CoinType.Box1:		// 초코 상자
				
				effectMgr.ShowEffect(EffectType.ChocoNormalEffect);
				gameUIMgr.PunchChocoBoxUI();
				effectMgr.ShowEffect(EffectType.SpecialChocoEffect, SpecialChocoType.ChocoBox);

				soundMgr.PlaySound(PlayType.OneShot, (Random.Range(0, 10) % 2 == 0) ? GameSceneSound.GainChoco01 : GameSceneSound.GainChoco02);
				break;

			// The special event coins (side wall, long push, shake) show the normal effect, then
			// start their event through the game manager.
			case CoinType.Wall:		// 사이드 월 생성
				
				
				effectMgr.ShowEffect(EffectType.ChocoNormalEffect);
				soundMgr.PlaySound(PlayType.OneShot, GameSceneSound.GainSpecialCoin);

				gameMgr.SpecialEvtSideWall();
				break;

			case CoinType.LongPush:	// 긴밀기

				effectMgr.ShowEffect(EffectType.ChocoNormalEffect);
				soundMgr.PlaySound(PlayType.OneShot, GameSceneSound.GainSpecialCoin);

				gameMgr.SpecialEvtLongPush();
				break;

			case CoinType.Shake:	// 흔들기
				
				effectMgr.ShowEffect(EffectType.ChocoNormalEffect);
				soundMgr.PlaySound(PlayType.OneShot, GameSceneSound.GainSpecialCoin);

				gameMgr.SpecialEvtShake(Shaker.ShakeType.SpecialCoin);
				break;

			case CoinType.Coin25Exp:	// 25% 증가 된 코인

				effectMgr.ShowEffect(EffectType.ChocoNormalEffect);
				gameUIMgr.PunchCoinUI();
				effectMgr.ShowEffect(EffectType.ExpEffect, ExpCoinType.Coin25Exp);

				soundMgr.PlaySound(PlayType.OneShot, (Random.Range(0, 10) % 2 == 0) ? GameSceneSound.GainChoco01 : GameSceneSound.GainChoco02);
				break;

			case CoinType.Coin50Exp:	// 50% 증가 된 코인

				effectMgr.ShowEffect(EffectType.ChocoNormalEffect);
				gameUIMgr.PunchCoinUI();
				effectMgr.ShowEffect(EffectType.ExpEffect, ExpCoinType.Coin50Exp);

				soundMgr.PlaySound(PlayType.OneShot, (Random.Range(0, 10) % 2 == 0) ? GameSceneSound.GainChoco01 : GameSceneSound.GainChoco02);
				break;
			case CoinType.Coin75Exp:	// 75% 증가 된 코인
				
				effectMgr.ShowEffect(EffectType.ChocoNormalEffect);
				gameUIMgr.PunchCoinUI();
				effectMgr.ShowEffect(EffectType.ExpEffect, ExpCoinType.Coin75Exp);

				soundMgr.PlaySound(PlayType.OneShot, (Random.Range(0, 10) % 2 == 0) ? GameSceneSound.GainChoco01 : GameSceneSound.GainChoco02);
				break;

			case CoinType.Coin100Exp:	// 100% 증가 된 코인

				effectMgr.ShowEffect(EffectType.ChocoNormalEffect);
				gameUIMgr.PunchCoinUI();
				effectMgr.ShowEffect(EffectType.ExpEffect, ExpCoinType.Coin100Exp);

				soundMgr.PlaySound(PlayType.OneShot, (Random.Range(0, 10) % 2 == 0) ? GameSceneSound.GainChoco01 : GameSceneSound.GainChoco02);
				break;

			// Runs three rolls. Each picks LongPush, Wall, Shower or the exp group with equal
			// odds, and the exp group then picks one of four tiers. Each of LongPush, Wall and
			// Shower therefore comes up with a 1/4 chance per roll and each exp tier with a 1/16
			// chance.
			case CoinType.Special:	// 무작위 스페셜 코인

				int index = 0;
				CoinType coinType = CoinType.None;

				for (int i = 0; i < 3; ++i)
				{
					index = Random.Range(0, 4);

					CoinType[] specialTypes = { CoinType.LongPush, CoinType.Wall, CoinType.Coin25Exp, CoinType.Shower };
					coinType = specialTypes[index];

					if (coinType == CoinType.Coin25Exp)
					{
						CoinType[] expTypes = { CoinType.Coin25Exp, CoinType.Coin50Exp, CoinType.Coin75Exp, CoinType.Coin100Exp };
						index = Random.Range(0, 4);
						coinType = expTypes[index];
					}

					effectMgr.ShowEffect(EffectType.SpecialCoinEffect, SpecialCoinType.Special);
					soundMgr.PlaySound(PlayType.OneShot, GameSceneSound.GainSpecialCoin);

					// The rolled coin is dropped through the Dozer drop type, so a Special coin
					// turns into three new coins instead of giving its own reward.
					m_GameScene.GameMgr.DropCoin(coinType, CoinGenerator.DropType.Dozer);
					
					int count = 0;
					// With the drop skill above zero, each of the three rolls also drops that many
					// basic coins.
					count += (int)DM.Inst.PlayerData.SetSkill((int)SkillType.SpecialCoin0CoinDropIncrease);
					
					if( 0 < count)
					{
						m_GameScene.GameMgr.DropBasicCoinShower(count, true);
					}
				}
				break;

			// 드랍되는 객체 조정으로 같은 코인을 지속적으로 드랍하는 알고리즘
			case CoinType.Shower:

				effectMgr.ShowEffect(EffectType.SpecialCoinEffect, SpecialCoinType.CoinShower);
				soundMgr.PlaySound(PlayType.OneShot, GameSceneSound.ChocoShower);

				// A shower always drops at least 8 basic coins, plus the skill value: skill 3
				// gives 11.
				int showerCount = 8;
				showerCount += (int)DM.Inst.PlayerData.SetSkill((int)SkillType.CocoaDropIncrease);

				m_GameScene.GameMgr.DropBasicCoinShower(showerCount, true); break;
		}
	}
}
