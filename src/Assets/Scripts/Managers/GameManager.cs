/*
 * Builds the coin-pusher game logic when the scene starts and routes gameplay events to it. Start
 * finds the scene's child objects and creates "Runtime" containers under Coins and Collections. It
 * then adds the dozer, barrier, shaker, coin and collection generators, theme effector and
 * gain/trash colliders, and wires each one to the scene. The public methods forward drops and
 * special events to these components and add effects and sounds. OnCoinDrop counts used coins and
 * uses that count to trigger collection drops every 20, choco box rolls every 100, and server
 * goods-item drops at the event's interval. SpawnInitialData restores saved coins and collections,
 * and SaveRuntimeData writes the runtime containers back only after that restore.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Scenes/GameScene/Managers/GameManager")]
public class GameManager : MonoBehaviour
{
	public GameScene m_GameScene;
	
	private GameObject m_GameLogicsObj;
	private GameObject m_UnderGainObj;
	private GameObject m_UnderTrashObj;
	private GameObject m_CoinParentObj;
	private GameObject m_CoinRuntimeObj;
	private GameObject m_CollParentObj;
	private GameObject m_CollRuntimeObj;
	
	private Bomb m_Bomb;
	private Dozer m_Dozer;
	private SideBarrier m_Barrier;
	private Shaker m_Shaker;
	
	public CoinGenerator m_CoinGen;
	private CollectionGenerator m_CollGen;

	private UnderTrash m_UnderTrash;
	private UnderGain m_UnderGain;

	private ThemeEffector m_ThemeEffector;

	/// <summary>
	/// Counting intervals set in Start: a collection check every 20 used coins, a box check every
	/// 100. m_UsedCoinCount starts at 0 and only grows.
	/// </summary>
	private IntData m_DropCollCoinCount;
	private IntData m_DropBoxCoinCount;
	private IntData m_UsedCoinCount;
	
	/// <summary>
	/// Set only by SpawnInitialData; until then SaveRuntimeData writes nothing, so a scene not yet
	/// restored is never serialized over the saved state.
	/// </summary>
	private bool m_InGameDataLoaded;
	
	//------------------------------------------------------------
	// Callbacks
	
	void Start ()
	{
		m_DropCollCoinCount = new IntData( 20);
		m_DropBoxCoinCount = new IntData( 100);
		m_UsedCoinCount = new IntData( 0);
		
		m_InGameDataLoaded = false;
		
		FindGameObjects();
		InitGameLogicScripts();
	}
	
	void Update ()
	{
	
	}
	
	//------------------------------------------------------------
	// Publics
	
	public void SpawnInitialData()
	{
		InGameData ingameData = null;
		if( DM.Inst.PlayerData.InGameData != null)
		{
			ingameData = InGameDataSerializer.DoJsonDeserialize( DM.Inst.PlayerData.InGameData);
		}
		
		// With no saved string, or a null deserialization result, only default coins are spawned
		// and no collections are restored.
		if( ingameData == null)
		{
			m_CoinGen.SpawnInitialCoin();
		}
		else
		{
			m_CoinGen.SpawnInitialCoin( ingameData);
			m_CollGen.SpawnInitialCollection( ingameData);
		}
		
		m_InGameDataLoaded = true;
	}
	
	// 폭탄과 관련된 스페셜 이벤트
	public void SpecialEvtSideBomb()
	{
	}
	
	// 벽과 관련된 스페셜 이벤트
	public void SpecialEvtSideWall()
	{
		// The wall, long-push and shake events each trigger their logic component first, then play
		// the matching special-coin effect; long push and shake also play a sound.
		m_Barrier.InstallBarrier();
		
		GL.Inst.EffectMgr.ShowEffect( EffectType.SpecialCoinEffect, SpecialCoinType.Wall);
	}
	
	// 도저와 관련된 스페셜 이벤트
	public void SpecialEvtLongPush()
	{
		m_Dozer.LongPush();
		
		GL.Inst.EffectMgr.ShowEffect( EffectType.SpecialCoinEffect, SpecialCoinType.LongPush);
		GL.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.LongPush);
	}
	
	// 흔들림 스페셜 이벤트
	public void SpecialEvtShake( Shaker.ShakeType type)
	{
		m_Shaker.ShakeFloor( type);
		GL.Inst.EffectMgr.ShowEffect( EffectType.SpecialCoinEffect, SpecialCoinType.Shake);
		GL.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.Shake);
	}
	
	public void UseCollection( CollectionData usingData)
	{
		// An effector is added only when PlayerData.UseCollection returns true; each use adds a
		// new CollectionEffector component to the GameLogics object.
		if( DM.Inst.PlayerData.UseCollection( usingData.Type))
		{
			CollectionEffector effector = m_GameLogicsObj.AddComponent<CollectionEffector>();
			effector.m_GameScene = m_GameScene;
			effector.m_CollectionData = usingData;
		}
	}
	
	public void DropCoin( CoinType coinType, CoinGenerator.DropType dropType)
	{
		m_CoinGen.DropCoin( coinType, dropType);
	}
	
	public void DropChocoBomb( int count)
	{
		m_CoinGen.DropBomb_Basic( count);
	}
	
	public void DropChocoBox( int count)
	{
		m_CoinGen.DropChocoBox( count);
	}
	
	public void DropBox_BasicCoinShower( int count, bool showEffect, int dir)
	{
		// The shower methods all drop through CoinGenerator; showEffect only controls the shared
		// coin-shower effect and sound.
		m_CoinGen.DropBox_BasicCoinShower( count , dir);
		
		if( showEffect)
		{
			GL.Inst.EffectMgr.ShowEffect( EffectType.SpecialCoinEffect, SpecialCoinType.CoinShower);
			GL.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.ChocoShower);
		}
	}
	
	public void DropBasicCoinShower( int count, bool showEffect)
	{
		m_CoinGen.DropBasicCoinShower( count);
		
		if( showEffect)
		{
			GL.Inst.EffectMgr.ShowEffect( EffectType.SpecialCoinEffect, SpecialCoinType.CoinShower);
			GL.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.ChocoShower);
		}
	}
	
	public void DropBigCoinShower( CoinType bigCoinType, int count, bool showEffect)
	{
		m_CoinGen.DropBigCoinShower( bigCoinType, count);
		
		if( showEffect)
		{
			GL.Inst.EffectMgr.ShowEffect( EffectType.SpecialCoinEffect, SpecialCoinType.CoinShower);
			GL.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.ChocoShower);
		}
	}
	
	public void DropRandomSpecialCoinShower( int count, bool showEffect)
	{
		m_CoinGen.DropRandomSpecialCoin( count);
		
		if( showEffect)
		{
			GL.Inst.EffectMgr.ShowEffect( EffectType.SpecialCoinEffect, SpecialCoinType.CoinShower);
			GL.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.ChocoShower);
		}
	}
	
	public void OnCoinDrop()
	{
		// The counter increases before the checks, so the modulo tests see counts starting at 1.
		// For example, coin 20 triggers a collection check, and coin 100 triggers both a
		// collection check and a box check.
		m_UsedCoinCount.Data++;
		
		CheckDropCollection();
		CheckDropChocoBox();
		CheckDropGoodsItem();
	}
	
	public void DropCollection( CollectionType type, CollectionItemType itemType)
	{
		m_CollGen.DropCollection( type, itemType);
	}

	public void SaveRuntimeData()
	{
		if( m_InGameDataLoaded)
		{
			// Snapshots the two Runtime containers into a JSON string on PlayerData; this method
			// does not write the file.
			InGameData ingameData = new InGameData( m_CoinRuntimeObj, m_CollRuntimeObj);
		
			DM.Inst.PlayerData.InGameData = InGameDataSerializer.DoJsonSerialize( ingameData);
		}
	}
	
	public float GetThemeEffect( ThemeEffectType effectType)
	{
		return m_ThemeEffector.GetThemeEffect( effectType);
	}
	
	
	public GameObject GetGoodsEventItem( CoinType coinType)
	{
		return m_CoinGen.GetGoodsEventItem( coinType);
	}
	
	public void CheckGainGoodsItem( CoinType coinType)
	{
		GoodsEventData currGoodsEvent = DM.Inst.GetCurrGoodsEventData();
		// Does nothing unless there is a current goods event whose drop coin type matches the
		// gained coin.
		if( currGoodsEvent == null || currGoodsEvent.DropCoinType != coinType)
			return;
		
		GL.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.GainCollection);
		
		// The UI refresh happens later, in GoodsItemGainCallBack.
		GL.Inst.NetworkMgr.GoodsItemGain( DM.Inst.PlayerData.ID, currGoodsEvent, GoodsItemGainCallBack);
	}
	
	public void CheckTrashGoodsItem( CoinType coinType)
	{
		GoodsEventData currGoodsEvent = DM.Inst.GetCurrGoodsEventData();
		if( currGoodsEvent == null || currGoodsEvent.DropCoinType != coinType)
			return;
		
		GL.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.TrashChocoBasic);
	}
	
	//------------------------------------------------
	// Privates
	
	private void FindGameObjects()
	{
		// Each path must exist under this object; if FindChild returns null, reading .gameObject
		// throws.
		m_GameLogicsObj = this.gameObject.transform.FindChild( "Scripts/GameLogics").gameObject;
		m_UnderGainObj = this.gameObject.transform.FindChild( "Colliders/UnderGain").gameObject;
		m_UnderTrashObj = this.gameObject.transform.FindChild( "Colliders/UnderTrash").gameObject;
		m_CoinParentObj = this.gameObject.transform.FindChild( "Coins").gameObject;
		// The new "Runtime" children hold the spawned coins and collections, and they are what
		// SaveRuntimeData serializes.
		m_CoinRuntimeObj = new GameObject( "Runtime");
		m_CoinRuntimeObj.transform.parent = m_CoinParentObj.transform;
		
		m_CollParentObj = this.gameObject.transform.FindChild( "Collections").gameObject;
		m_CollRuntimeObj = new GameObject( "Runtime");
		m_CollRuntimeObj.transform.parent = m_CollParentObj.transform;
	}
	
	private void InitGameLogicScripts()
	{
		// Every logic component lives on the GameLogics object and gets the scene references; the
		// generators also receive their parent and Runtime containers.
		m_Dozer = m_GameLogicsObj.AddComponent<Dozer>();
		m_Dozer.m_GameScene = m_GameScene;
		m_Dozer.m_GameSceneObj = this.gameObject;
		
		m_Barrier = m_GameLogicsObj.AddComponent<SideBarrier>();
		m_Barrier.m_GameScene = m_GameScene;
		m_Barrier.m_GameSceneObj = this.gameObject;

		m_Shaker = m_GameLogicsObj.AddComponent<Shaker>();
		m_Shaker.m_GameScene = m_GameScene;
		m_Shaker.m_GameSceneObj = this.gameObject;
	
		m_CoinGen = m_GameLogicsObj.AddComponent<CoinGenerator>();
		m_CoinGen.m_GameScene = m_GameScene;
		m_CoinGen.m_GameSceneObj = this.gameObject;
		m_CoinGen.m_CoinParentObj = m_CoinParentObj;
		m_CoinGen.m_CoinRuntimeObj = m_CoinRuntimeObj;

		m_CollGen = m_GameLogicsObj.AddComponent<CollectionGenerator>();
		m_CollGen.m_GameScene = m_GameScene;
		m_CollGen.m_GameSceneObj = this.gameObject;
		m_CollGen.m_CollParentObj = m_CollParentObj;
		m_CollGen.m_CollRuntimeObj = m_CollRuntimeObj;
		
		m_ThemeEffector = m_GameLogicsObj.AddComponent<ThemeEffector>();
		m_ThemeEffector.m_GameScene = m_GameScene;
		
		m_UnderGain = m_UnderGainObj.AddComponent<UnderGain>();
		m_UnderGain.m_GameScene = m_GameScene;
		m_UnderTrash = m_UnderTrashObj.AddComponent<UnderTrash>();
		m_UnderTrash.m_GameScene = m_GameScene;
	}
	
	private void CheckDropChocoBox()
	{
		// Once dropChocoBoxCount reaches 1, no further box is rolled; this method never lowers it.
		if( DM.Inst.PlayerData.dropChocoBoxCount >= 1)
			return;
		
		if( m_UsedCoinCount.Data % m_DropBoxCoinCount.Data == 0)
		{
			CoinData chocoBoxData = DM.Inst.GetCoinData( CoinType.Box);
			if( chocoBoxData == null)
				return;
			
			// rndType picks the variant: below 20 (about 20%) drops Box1, otherwise Box.
			int rndType = UnityEngine.Random.Range(0, 100);
			int prob01 = 20;
			int prob02 = 80;
			
			int rnd = UnityEngine.Random.Range(0, 100);
			int prob = chocoBoxData.Probability;
			
			// LastScore acts as the success chance in percent, with a floor of 10. Example: at 10,
			// a roll of 37 fails and raises it to 20 for the next check 100 coins later. Any value
			// of 100 or more always succeeds, because rnd is at most 99. A success resets it to
			// 10.
			if( DM.Inst.PlayerData.LastScore < 10)
			{
				DM.Inst.PlayerData.LastScore = 10;
			}
			
			if( rnd < DM.Inst.PlayerData.LastScore)
			{
				DM.Inst.PlayerData.dropChocoBoxCount = 1;
				DM.Inst.PlayerData.LastScore = 10;
				
				if(rndType<prob01)
				{
					DropCoin( CoinType.Box1, CoinGenerator.DropType.Dozer);
				}
				else
				{
					DropCoin( CoinType.Box, CoinGenerator.DropType.Dozer);
				}
				GL.Inst.EffectMgr.ShowEffect( EffectType.SpecialCoinEffect, SpecialCoinType.ChocoBox);
				GL.Inst.SoundMgr.PlaySound( PlayType.OneShot, GameSceneSound.GainSpecialCoin);
				SpecialEvtShake( Shaker.ShakeType.SpecialCoin);
				
				// If another popup is open, all popups are closed and the flag stays true, so the
				// box help is shown on a later drop instead.
				if( DM.Inst.ConfigData.FirstHelpPop5)
				{
					if( GL.Inst.PopupMgr.HasPopup())
					{
						GL.Inst.PopupMgr.DestroyAllPopup();
					}
					else
					{
						DM.Inst.ConfigData.FirstHelpPop5 = false;
						HelpPopup popup = GL.Inst.PopupMgr.ShowPopup( PopupType.Help, 0.2f) as HelpPopup;
						popup.HelpType = HelpPopup.Type.ChocoBox;
					}
				}
				
			}
			else
			{
				DM.Inst.PlayerData.LastScore +=10;
			}
		}
	}
	
	private void CheckDropCollection()
	{
		if( m_UsedCoinCount.Data % m_DropCollCoinCount.Data == 0)
		{
			DoDropCollection();
		}
	}
	
	private void CheckDropGoodsItem()
	{
		GoodsEventData currGoodsEvent = DM.Inst.GetCurrGoodsEventData();
		// The zero check also keeps the modulo below from dividing by zero.
		if( currGoodsEvent == null || currGoodsEvent.CountForItemDrop <= 0) // 이벤트가 없거나, 드랍 비율이 없으면 안하고
			return; // 끝

		// Only asks the server; the coin is dropped in GoodsItemDropCallBack if the server reports
		// a drop.
		if( m_UsedCoinCount.Data % currGoodsEvent.CountForItemDrop == 0)
			GL.Inst.NetworkMgr.GoodsItemDrop( DM.Inst.PlayerData.ID, currGoodsEvent, GoodsItemDropCallBack);
	}
	
	private void GoodsItemDropCallBack( GoodsItemDropCBData cbData)
	{
		// Only result code 0 with IsItemDrop set drops anything. The current event is read again
		// here, so if none is active when the reply arrives, nothing drops.
		if( cbData.Result.Code == 0)
		{
			if( cbData.IsItemDrop)
			{
				GoodsEventData currGoodsEvent = DM.Inst.GetCurrGoodsEventData();
				if( currGoodsEvent == null )
					return;
				
				DropCoin( currGoodsEvent.DropCoinType, CoinGenerator.DropType.Dozer);
			}
		}
		else
		{
			
		}
	}
	
	private void GoodsItemGainCallBack( GoodsItemGainCBData cbData)
	{
		// Result codes 0 and 1 both refresh and punch the goods event UI; other codes are ignored.
		if( cbData.Result.Code == 0 || cbData.Result.Code == 1)
		{
			m_GameScene.GameUIMgr.UpdateGoodsEventUI();
			m_GameScene.GameUIMgr.PunchGoodsEventUI();
		}
		else
		{
			
		}
	}
	
	/// <summary>
	/// Weighted pick across eligible collections. A collection is eligible when the player's level
	/// is at least LevelMin and its castle theme is None or matches the castle theme in use. All
	/// its items are pooled, and their Probability values are summed and rolled against
	/// cumulatively. Example: weights 5, 15 and 30 give a total of 50; a roll of 12 passes 5, then
	/// falls under 20, so the second item is chosen. A total of 0 picks nothing.
	/// </summary>
	public void DoDropCollection()
	{
		PlayerData playerData = DM.Inst.PlayerData;
		int collectionCount = (int) CollectionType.Max;
		int itemCount = (int) CollectionItemType.Max;
		
		CollectionData collData = null;
		CollectionItemData itemData = null;
		
		List<CollectionItemData> collItems = new List<CollectionItemData>();
		
		int allProb = 0;
		for( int i = 0; i < collectionCount; i++)
		{
			collData = DM.Inst.GetCollectionData( (CollectionType)i);
			if( collData == null)
				continue;
			
			if( playerData.Level >= collData.LevelMin)
			{
				if( collData.ThemeCastle == ThemeCastleType.None || (int)collData.ThemeCastle == playerData.GetUsedThemeItem( ThemeType.Castle))
				{
					for( int j = 0; j < itemCount; j++)
					{
						itemData = collData.GetItemData( (CollectionItemType)j);
						collItems.Add( itemData);
						
						allProb += itemData.Probability;
					}
				}
			}
		}
		
		int rnd = UnityEngine.Random.Range(0, allProb);
		int addProb = 0;
		CollectionItemData dropItem = null;
		for( int i = 0; i < collItems.Count; i++)
		{
			addProb += collItems[i].Probability;
			if(rnd < addProb)
			{
				dropItem = collItems[i];
				break;
			}
		}
		
		DoDropCollectionByProb( dropItem);
	}
	
	private void DoDropCollectionByProb( CollectionItemData itemData)
	{
		if( itemData == null)
			return;
		
		// Second roll against the collection's own Probability, in percent: with 30, rolls 0–29
		// drop the item.
		int rnd = UnityEngine.Random.Range(0, 100);
		int prob = itemData.CollectionData.Probability;
		
		if(rnd<prob)
		{
			DropCollection( itemData.CollectionData.Type, itemData.Type);
			
			// Same first-time help pattern as the box: an open popup is closed and the help is
			// deferred to a later drop.
			if( DM.Inst.ConfigData.FirstHelpPop2)
			{
				if( GL.Inst.PopupMgr.HasPopup())
				{
					GL.Inst.PopupMgr.DestroyAllPopup();
				}
				else
				{
					DM.Inst.ConfigData.FirstHelpPop2 = false;
					HelpPopup popup = GL.Inst.PopupMgr.ShowPopup( PopupType.Help, 0.2f) as HelpPopup;
					popup.HelpType = HelpPopup.Type.Collection;
				}
			}
		}
	}
}
