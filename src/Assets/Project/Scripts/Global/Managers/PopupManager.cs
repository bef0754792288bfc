using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 팝업 매니저.
[AddComponentMenu("Project/Global/Managers/PopupManager")]
public class PopupManager : MonoBehaviour
{
    // 생성된 팝업 리스트
    private Dictionary<PopupBase, PopupBase> m_PopupCreatedList;
    // 로드 완료된 팝업 리스트
    private Dictionary<PopupBase, PopupBase> m_PopupLoadedList;
    // 늦은 로드 완료된 팝업 리스트
    private Dictionary<PopupBase, PopupBase> m_PopupLateLoadedList;
    // 업데이트 팝업 리스트
    private Dictionary<PopupBase, PopupBase> m_PopupUpdateList;
    // 지연 시간을 기다리는 팝업 리스트
    private List<PopupBase> m_PopupDelayedList;

    // 시작.
    void Start()
    {
        // A popup moves through Created, then Loaded, then LateLoaded, then Update, one stage per
        // frame. For one frame it sits in both the old and the new list. The later stage sees it
        // still in the previous list, removes it there, and skips its work for that frame.
        m_PopupCreatedList = new Dictionary<PopupBase, PopupBase>();
        m_PopupLoadedList = new Dictionary<PopupBase, PopupBase>();
        m_PopupLateLoadedList = new Dictionary<PopupBase, PopupBase>();
        m_PopupUpdateList = new Dictionary<PopupBase, PopupBase>();
        m_PopupDelayedList = new List<PopupBase>();
    }

    // 갱신.
    void Update()
    {
        // 생성된 팝업이 하나라도 있으면 리소스 로드.
        if( m_PopupCreatedList.Count > 0 )
        {
            // LoadPopup runs first so that LateLoadPopup in the same frame can see the newly
            // loaded popups still present in m_PopupCreatedList.
            LoadPopup();
        }

        // 생성된 팝업 또는 로드된 팝업이 하나라도 있으면 리소스 늦은 로드.
        if( m_PopupCreatedList.Count > 0 || m_PopupLoadedList.Count > 0 )
        {
            LateLoadPopup();
        }

        // 늦은 로드 된 팝업 또는 업데이트 팝업이 하나라도 있으면 리소스 갱신.
        if( m_PopupLateLoadedList.Count > 0 || m_PopupUpdateList.Count > 0 )
        {
            // UpdatePopup adds a popup to m_PopupUpdateList only once it is gone from
            // m_PopupLoadedList. OnGUI then clears it from m_PopupLateLoadedList. If that OnGUI
            // pass did not run between two Updates, the second Add would throw on a duplicate key.
            UpdatePopup();
        }
    }

    // GUI.
    void OnGUI()
    {
        // 업데이트 팝업이 있으면 GUI 갱신.
        if( m_PopupUpdateList.Count > 0 )
        {
            UpdateGUI();
        }
    }

    // 포즈.
    void OnApplicationPause( bool pause )
    {
        // Only popups already in the update stage hear about pause and quit. Popups still loading
        // do not.
        foreach( PopupBase popup in m_PopupUpdateList.Keys )
        {
            popup.OnApplicationPause( pause );
        }
    }

    void OnApplicationQuit()
    {
        foreach ( PopupBase popup in m_PopupUpdateList.Keys )
        {
            popup.OnApplicationQuit();
        }
    }

    #region 팝업 보여주기/감추기
    // 팝업 보여주기 (팝업 생성).
    public PopupBase ShowPopup( PopupType type )
    {
        PopupBase popup = CreatePopup( type );
        // Loading starts on the next Update, not here.
        m_PopupCreatedList.Add( popup, popup );
        return popup;
    }

    // 팝업 보여주기 (팝업 생성) - 지연 시간.
    public PopupBase ShowPopup( PopupType type, float delayTime )
    {
		// The popup object is constructed now but stays out of the pipeline, and out of HasPopup's
		// count, until the delay ends.
		PopupBase popup = CreatePopup (type);
		m_PopupDelayedList.Add (popup);
		StartCoroutine (PopupDelayer (popup, delayTime));
		
		return popup;
    }

    // 팝업 지우기 (팝업 파괴).
    public void DestroyPopup( PopupBase popup )
    {
        if( m_PopupCreatedList.ContainsKey( popup ) || m_PopupLoadedList.ContainsKey( popup ) || m_PopupLateLoadedList.ContainsKey( popup ) || m_PopupUpdateList.ContainsKey( popup ) )
        {
            // A popup found only in Created has loaded nothing yet. It is just removed, and
            // popup.DestroyPopup is not called.
            m_PopupCreatedList.Remove( popup );
			if( m_PopupLoadedList.ContainsKey( popup ) || m_PopupLateLoadedList.ContainsKey( popup ) || m_PopupUpdateList.ContainsKey( popup ) )
            {
                m_PopupLoadedList.Remove( popup );
				m_PopupLateLoadedList.Remove( popup );
				m_PopupUpdateList.Remove( popup );
                popup.DestroyPopup();
            }
        }
        else if( m_PopupDelayedList.Remove( popup ) == false )
        {
            GL.Inst.DebugLogWarning( "PopupManager::DestroyPopup(): The popup window trying to destroy was not found!" );
        }
    }

    // 보여진 팝업이 존재하는 지를 반환.
    public bool HasPopup()
    {
        // Delayed popups are not counted.
        int popupCount = m_PopupCreatedList.Count + m_PopupLoadedList.Count + m_PopupLateLoadedList.Count + m_PopupUpdateList.Count;
        return (popupCount > 0);
    }
    #endregion // 팝업 보여주기/감추기

    // 모든 팝업 제거
    public void DestroyAllPopup()
    {
        // The popups are collected first because DestroyPopup removes from the dictionaries being
        // walked. A popup between stages appears twice here. The second call finds nothing and
        // logs the not-found warning.
        List<PopupBase> allPopupList = new List<PopupBase>();

        foreach( PopupBase popup in m_PopupCreatedList.Keys )
        {
            allPopupList.Add( popup );
        }
        foreach( PopupBase popup in m_PopupLoadedList.Keys )
        {
            allPopupList.Add( popup );
        }
        foreach( PopupBase popup in m_PopupLateLoadedList.Keys )
        {
            allPopupList.Add( popup );
        }
        foreach( PopupBase popup in m_PopupUpdateList.Keys )
        {
            allPopupList.Add( popup );
        }
        allPopupList.AddRange( m_PopupDelayedList );

        foreach( PopupBase popup in allPopupList )
        {
            DestroyPopup( popup );
        }
    }

    // 팝업 생성.
    private PopupBase CreatePopup( PopupType type )
    {
        // An unlisted type returns null, and ShowPopup's Add then throws on the null key.
        PopupBase newPopup = null;
        switch ( type )
        {
            case PopupType.Provision:           // 고지
                newPopup = new ProvisionPopup();
                break;
            case PopupType.Notice:              // 공지
                newPopup = new NoticePopup();
                break;
            case PopupType.Review:              // 리뷰
                newPopup = new ReviewPopup();
                break;
            case PopupType.Message:             // 메세지
                newPopup = new MessagePopup();
                break;
            case PopupType.Invite:              // 초대
                newPopup = new InvitePopup();
                break;
            case PopupType.CacaoShop:           // 캐카오 상점
            {
				// On iPhone the Apple shop popup is used. Every other platform gets the Google
				// one.
				if( GL.Inst.IsIPhone() )
                {
					newPopup = new AppleCacaoShopPopup();
                }
                else
                {
					newPopup = new GoogleCacaoShopPopup();
                }
                break;
            }
            case PopupType.ChocoShop:           // 초코 상점
                newPopup = new ChocoShopPopup();
                break;
            case PopupType.ItemShop:            // 아이템 상점
                newPopup = new ItemShopPopup();
                break;
            case PopupType.ThemeShop:           // 테마 상점
                newPopup = new ThemeShopPopup();
                break;
            case PopupType.Collection:          // 컬렉션
                newPopup = new CollectionPopup();
                break;
            case PopupType.HeartFriend:         // 하트친구/친구
                newPopup = new HeartFriendPopup();
                break;
            case PopupType.GiftSend:            // 선물 보내기
                newPopup = new GiftSendPopup();
                break;
            case PopupType.Setting:             // 설정
                newPopup = new SettingPopup();
                break;
            case PopupType.Confirm:             // 확인
                newPopup = new ConfirmPopup();
                break;
            case PopupType.Alert:               // 경고
                newPopup = new AlertPopup();
                break;
            case PopupType.Reward:              // 보상
                newPopup = new RewardPopup();
                break;
            case PopupType.Help:                // 도움
                newPopup = new HelpPopup();
                break;
            case PopupType.LastRanking:         // 마지막 랭킹
                newPopup = new LastRankingPopup();
                break;
            case PopupType.WholeRanking:        // 전체 랭킹
                newPopup = new WholeRankingPopup();
                break;
            case PopupType.GoodsEvent:          // 이벤트 상품
                newPopup = new GoodsEventPopup();
                break;
            case PopupType.GoodsGiftSend:          // 굿즈 선물 보내기
                newPopup = new GoodsGiftSendPopup();
                break;
            case PopupType.Info:                // 아이튬 정보
                newPopup = new InfoPopup();
                break;
            case PopupType.FreeShop:            // 무료 상점
                newPopup = new FreeShopPopup();
                break;
            case PopupType.Mission:             // 미션
                newPopup = new MissionPopup();
                break;
			case PopupType.Open:
				newPopup = new OpenPopup();
				break;
			case PopupType.Level:
				newPopup = new LevelPopup();
				break;
			case PopupType.Exit:
				newPopup = new ExitPopup();
				break;
        }

        return newPopup;
    }

    // 팝업 리소스 로드.
    private void LoadPopup()
    {
        // 팝업 리소스는 한 프레임에 모두 로드함.
        foreach( PopupBase popup in m_PopupCreatedList.Keys )
        {
            popup.LoadPopup();
            m_PopupLoadedList.Add( popup, popup );
        }
    }

    // 팝업 리소스 늦은 로드.
    private void LateLoadPopup()
    {
        // A popup added to Loaded this frame is still in Created. That membership check is what
        // holds late loading back by one frame.
        foreach( PopupBase popup in m_PopupLoadedList.Keys )
        {
            // 로드 완료한 팝업이 다른 팝업 내에서 팝업을 생성한 경우 늦은 로드 대기를 건너 뜀.
            if( m_PopupCreatedList.ContainsKey( popup ) )
            {
                m_PopupCreatedList.Remove( popup );
            }
            else
            {
                popup.LateLoadPopup();
                m_PopupLateLoadedList.Add( popup, popup );
            }
        }
    }

    // 팝업 리소스 갱신.
    private void UpdatePopup()
    {
        foreach( PopupBase popup in m_PopupLateLoadedList.Keys )
        {
            // 로드 완료한 팝업이 다른 팝업 내에서 팝업을 생성한 경우 갱신 대기를 건너 뜀.
            if( m_PopupLoadedList.ContainsKey( popup ) )
            {
                m_PopupLoadedList.Remove( popup );
            }
            else
            {
                m_PopupUpdateList.Add( popup, popup );
            }
        }

        foreach( PopupBase popup in m_PopupUpdateList.Keys )
        {
            popup.UpdatePopup();
        }
    }

    // 팝업 리소르 GUI 갱신.
    private void UpdateGUI()
    {
        foreach( PopupBase popup in m_PopupUpdateList.Keys )
        {
            // 업데이트 된 팝업이 다른 팝업 내에서 팝업을 생성한 경우 갱신 대기를 건너 뜀.
            if( m_PopupLateLoadedList.ContainsKey( popup ) )
            {
                m_PopupLateLoadedList.Remove( popup );
            }
            else
            {
                popup.UpdateGUI();
            }
        }
    }

    // 팝업 지연 생성 코루틴 (시간).
    private IEnumerator PopupDelayer( PopupBase popup, float delayTime )
    {
        yield return new WaitForSeconds( delayTime );
        // Remove fails if DestroyPopup ran during the wait, so a popup destroyed while delayed is
        // never added.
        if( m_PopupDelayedList.Remove( popup ) )
            m_PopupCreatedList.Add( popup, popup );
    }
}
