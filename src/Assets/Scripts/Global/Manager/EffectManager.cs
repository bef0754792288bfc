/*
 * Loads effect prefabs from Resources, attaches the script that matches each effect type, and
 * keeps every live instance in a list for its type. All instances sit under one "Effects" object
 * parented to the GUI parent. Start builds that parent and the lists, so ShowEffect, DestroyEffect
 * and DestroyAllEffects need Start to have run first. Every ShowEffect overload leads into one
 * method that checks a per-type cap, creates the object, pushes its z in front of the previous
 * instance of the same type, can clear earlier instances, and then records the new one. m_BoxType
 * is shared state: BoxShowEffect sets it, a destroyBefore show resets it to 0, and the box-open
 * effect reads it.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Global/Managers/EffectManager")]
public class EffectManager : MonoBehaviour
{
	private const string EFFECT_RES_PATH = "Prefabs/Effect/";
	/// <summary>
	/// Cap on tracked ChocoNormalEffect instances; CheckLimitCount refuses a new one once three are
	/// in the list.
	/// </summary>
	private const int CHOCONORMAL_EFFECT_LIMIT = 3;
	
	private GameObject m_GUIParent;
	private GameObject m_EffectParent;
	
	/// <summary>
	/// One list per effect type, keyed by the integers 0 through 12 cast to EffectType. Entries
	/// leave only through DestroyEffect, a destroyBefore show or DestroyAllEffects, and the limit
	/// check and z stacking count whatever is in these lists.
	/// </summary>
	private Dictionary<EffectType, List<GameObject>> m_EffectList;
	/// <summary>
	/// Box type from the latest BoxShowEffect call; a ChocoBoxOpenEffect gets m_SetBoxType true
	/// only while this is 0.
	/// </summary>
	private int m_BoxType;
	
	// Use this for initialization
	void Start ()
	{
		FindGameObjects();
		CreateEffectList();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
	/// <summary>
	/// Stores boxType before showing so CreateEffectObject can read it. The value also stays in
	/// place for later shows until a destroyBefore show resets it.
	/// </summary>
	public void BoxShowEffect(EffectType type, object[] param, int boxType)
	{
		m_BoxType = boxType;
		ShowEffect(type, param, 0f, false);
	}


	public void ShowEffect(EffectType type)
	{
		ShowEffect(type, null, 0f, false);
	}
	
	/// <summary>
	/// What params must hold depends on the type; CreateEffectObject reads param[0] and sometimes
	/// param[1] as a boxed int, a GameScene or a FriendData.
	/// </summary>
	public void ShowEffect(EffectType type, params object[] param)
	{
		ShowEffect(type, param, 0f, false);
	}
	
	public void ShowEffect(EffectType type, object[] param, float delayTime)
	{
		ShowEffect(type, param, delayTime, false);
	}
	
	public void ShowEffect(EffectType type, object[] param, float delayTime, bool destroyBefore)
	{
		// A capped type returns before any prefab is loaded, so a fourth ChocoNormalEffect request
		// is dropped without notice.
		if(CheckLimitCount(type) == true) return;
		
		GameObject effectInstance = CreateEffectObject(type, param, delayTime);
		
		// The z offset is worked out before any clearing, so with destroyBefore the new instance
		// is still offset from an instance that is about to be destroyed.
		CheckZPosition(effectInstance, type);
		
		if(destroyBefore == true)
		{
			foreach(GameObject go in m_EffectList[type])
			{
				Destroy(go);
			}
			m_EffectList[type].Clear();
			// After a clear, the next ChocoBoxOpenEffect gets m_SetBoxType true unless
			// BoxShowEffect sets a nonzero type first.
			m_BoxType = 0;
		}
		
		m_EffectList[type].Add(effectInstance);
		
		
	}
	
	/// <summary>
	/// Removes the entry before destroying the object so the per-type count drops at once; the type
	/// given must match the one used at creation, or the entry stays in its list.
	/// </summary>
	public void DestroyEffect(GameObject obj, EffectType type)
	{
		m_EffectList[type].Remove(obj);
		Destroy(obj);
	}
	
	/// <summary>
	/// Clears every list for types 0 through 12 and then has Resources unload assets that nothing
	/// references any more. m_BoxType is left unchanged.
	/// </summary>
	public void DestroyAllEffects()
	{
		int typeCount = 13;
		for(int index=0; index<typeCount; ++index)
		{
			foreach(GameObject go in m_EffectList[(EffectType)index])
			{
				Destroy(go);
			}
			m_EffectList[(EffectType)index].Clear();
		}
		
		Resources.UnloadUnusedAssets();
	}
	
	private void FindGameObjects()
	{
		// Needs GL.Inst.GUIParentObj to exist by the time Start runs.
		m_GUIParent = GL.Inst.GUIParentObj;
		
		m_EffectParent = new GameObject("Effects");
		m_EffectParent.transform.parent = m_GUIParent.transform;
	}
	
	private void CreateEffectList()
	{
		m_EffectList = new Dictionary<EffectType, List<GameObject>>();
		
		int typeCount = 13;
		List<GameObject> effectList = null;
		for(int index=0; index<typeCount; ++index)
		{
			effectList = new List<GameObject>();
			m_EffectList.Add((EffectType)index, effectList);
		}
	}
	
	private GameObject CreateEffectObject(EffectType type, object[] param, float delayTime)
	{
		// The path is the folder plus the enum name, so ExpEffect loads
		// "Prefabs/Effect/ExpEffect".
		GameObject effectPrefab = Resources.Load(EFFECT_RES_PATH + type.ToString()) as GameObject;
		GameObject effectInstance = Instantiate(effectPrefab) as GameObject;
		
		effectInstance.transform.parent = m_EffectParent.transform;
		
		switch(type)
		{
		case EffectType.ExpEffect:
			ExpEffect expEffectScript = effectInstance.AddComponent<ExpEffect>();
			// Enum-like params come in boxed as int, are unboxed with (int) and then cast; a value
			// boxed as any other type throws InvalidCastException.
			expEffectScript.m_EffectType = (ExpCoinType)(int)param[0];
			expEffectScript.m_DelayDuration = delayTime;
			
			break;
		case EffectType.ChocoNormalEffect:
			ChocoNormalEffect chocoNormalEffectScript = effectInstance.AddComponent<ChocoNormalEffect>();
			chocoNormalEffectScript.m_DelayDuration = delayTime;
			
			break;
		case EffectType.SpecialChocoEffect:
			SpecialChocoEffect specialChocoEffectScript = effectInstance.AddComponent<SpecialChocoEffect>();
			specialChocoEffectScript.m_EffectType = (SpecialChocoType)(int)param[0];
			specialChocoEffectScript.m_DelayDuration = delayTime;
			break;
		case EffectType.ChocoComboEffect:
			ChocoComboEffect chocoComboEffectScript = effectInstance.AddComponent<ChocoComboEffect>();
			chocoComboEffectScript.m_EffectType = (ComboType)(int)param[0];
			chocoComboEffectScript.m_DelayDuration = delayTime;
			
			break;
		case EffectType.SpecialCoinEffect:
			SpecialCoinEffect specialCoinEffectScript = effectInstance.AddComponent<SpecialCoinEffect>();
			specialCoinEffectScript.m_EffectType = (SpecialCoinType)(int)param[0];
			specialCoinEffectScript.m_DelayDuration = delayTime;
			
			break;
		case EffectType.CollectionEffect:
			CollectionEffect collectionEffectScript = effectInstance.AddComponent<CollectionEffect>();
			collectionEffectScript.m_CollectionType = (CollectionType)(int)param[0];
			collectionEffectScript.m_ItemType = (CollectionItemType)(int)param[1];
			collectionEffectScript.m_DelayDuration = delayTime;
			
			break;
		case EffectType.CollectionCompleteEffect:
			CollectionCompEffect collectionCompEffectScript = effectInstance.AddComponent<CollectionCompEffect>();
			collectionCompEffectScript.m_CollectionType = (CollectionType)(int)param[0];
			collectionCompEffectScript.m_DelayDuration = delayTime;
			
			break;
		case EffectType.LevelUpEffect:
			LevelUpEffect levelUpEffectScript = effectInstance.AddComponent<LevelUpEffect>();
			levelUpEffectScript.m_DelayDuration = delayTime;
		
			// param is optional for this type; the end delegate is hooked up only when a GameScene
			// is passed first.
			if( param != null && param.Length > 0 )
				levelUpEffectScript.m_EffectEndDele = ((GameScene)param[0]).LevelUpEffectDele;
			break;
		case EffectType.CacaoPlusEffect:
			CacaoPlusEffect cacaoPlusEffectScript = effectInstance.AddComponent<CacaoPlusEffect>();
			cacaoPlusEffectScript.m_DelayDuration = delayTime;
		
			if( param != null && param.Length > 0 )
				cacaoPlusEffectScript.m_EffectEndDele = ((GameScene)param[0]).CacaoPlusEffectDele;
			break;
		case EffectType.ChocoFullEffect:
			ChocoFullEffect chocoFullEffectScript = effectInstance.AddComponent<ChocoFullEffect>();
			chocoFullEffectScript.m_DelayDuration = delayTime;
			
			if( param != null && param.Length > 0 )
				chocoFullEffectScript.m_EffectEndDele = ((GameScene)param[0]).ChocoFullEffectDele;
			break;
		case EffectType.ChocoBoxOpenEffect:
		{
			ChocoBoxOpenEffect chocoBoxOpenEffectScript = effectInstance.AddComponent<ChocoBoxOpenEffect>();
			chocoBoxOpenEffectScript.m_DelayDuration = delayTime;
			// Needs param[0]. If a param[1] is present, it must be a GameScene.
			chocoBoxOpenEffectScript.m_OpenType = (ChocoBoxOpenType)(int)param[0];
			
			if( m_BoxType == 0 )
			{
				chocoBoxOpenEffectScript.m_SetBoxType = true;
			}
			else
			{
				chocoBoxOpenEffectScript.m_SetBoxType = false;
			}
			
			if( param.Length > 1 )
				chocoBoxOpenEffectScript.m_EffectEndDele = ((GameScene)param[1]).ChocoBoxOpenDele;
		}
			break;
		
		case EffectType.HeartTimeStartEffect:
			// Needs param[0] as a GameScene and param[1] as a FriendData.
			HeartTimeStartEffect heartTimeStartEffectScript = effectInstance.AddComponent<HeartTimeStartEffect>();
			heartTimeStartEffectScript.m_DelayDuration = delayTime;
			heartTimeStartEffectScript.m_ScoreDele = ((GameScene)param[0]).HeartTimeScoreUpdateDele;
			heartTimeStartEffectScript.m_EndDele = ((GameScene)param[0]).HeartTimeEndDele;
			heartTimeStartEffectScript.m_FriendData = (FriendData)param[1];
		
			break;
		
		case EffectType.HeartTimeEffect:
			HeartTimeEffect heartTimeEffect = effectInstance.AddComponent<HeartTimeEffect>();
			heartTimeEffect.m_DelayDuration = delayTime;
		
			break;
		}
		
		return effectInstance;
	}
	
	private bool CheckLimitCount(EffectType type)
	{
		bool bReturn = false;
		
		// Only ChocoNormalEffect has a cap; every other type returns false.
		switch(type)
		{
		case EffectType.ChocoNormalEffect:
			if(m_EffectList[EffectType.ChocoNormalEffect].Count >= CHOCONORMAL_EFFECT_LIMIT)
				bReturn = true;
			break;
		}
		
		return bReturn;
	}
	
	/// <summary>
	/// Places each new instance 0.05 nearer in z than the last tracked one of its type. If the last
	/// one has z 0, the new one gets -0.05, and the one after that gets -0.10. With an empty list
	/// the prefab's z is kept, and stacking stops once 20 or more instances are tracked.
	/// </summary>
	private void CheckZPosition(GameObject effectObj, EffectType type)
	{
		List<GameObject> objList = m_EffectList[type];
		
		if(objList.Count <= 0) return;
		if(objList.Count >= 20) return;
		
		GameObject lastObj = objList[objList.Count-1];
		
		Vector3 beforePos = lastObj.transform.localPosition;
		Vector3 nextPos = effectObj.transform.localPosition;
		
		nextPos.z = beforePos.z - 0.05f;
		effectObj.transform.localPosition = nextPos;
	}
	
	/// <summary>
	/// Returns false at the first non-empty list among types 0 through 12.
	/// </summary>
	private bool IsEffectListEmpty()
	{
		int typeCount = 13;
		List<GameObject> effectList = null;
		for(int index=0; index<typeCount; ++index)
		{
			effectList = m_EffectList[(EffectType)index];
			if(effectList.Count > 0) return false;
		}
		
		return true;
	}
	
	private void PrintEffectList()
	{
		int typeCount = 13;
		List<GameObject> effectList = null;
		for(int index=0; index<typeCount; ++index)
		{
			effectList = m_EffectList[(EffectType)index];
			GL.Inst.DebugLog("EffectManager::" + ((EffectType)index).ToString() + " : " + effectList.Count);
		}
	}
}
