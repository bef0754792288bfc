using System.Reflection;

// =============================================================================
// Class	: WWW Header ID Collection
// Date   	: 2016. 02. 16.
// =============================================================================
public class WWWHeaderID {
	/// <summary>
	/// This is private, so GetFields below does not return it. It gives GetValue an instance to
	/// read from.
	/// </summary>
	private static WWWHeaderID m_This = new WWWHeaderID();
	
	// 응답에 서버 에러가 있으면 에러 처리하는 WWW 프로토콜 공용 함수를 이용한다.
	// 여기서 말하는 서버 에러는 HTTP 프로토콜 에러에 해당 하는게 아닌,
	// 게임 로직 수행 상의 서버 에러를 말하는 것이다.
	public const		short	PING_CHECK				= 99;
	// Connect Part
	public const		short	VERSION_CHECK			= 100;
	public const		short	LOGIN					= 101;
	public const		short	NOTICE					= 102;
	public const		short	LOGOUT					= 103;
	public const		short	UNREGISTER				= 104;

	// MyInfo Part
	public const		short	COMMONINFO				= 200;
	public const		short	MYINFO					= 201;
	public const		short	SAVE_MYINFO				= 202;
	public const		short	SAVE_UPDATEMYINFO		= 203;
	public const		short	EVENTINFO				= 204;
	public const		short	GOODS_EVENTLIST			= 205;

	// Friends Part
	public const		short	FRIEND_LIST				= 300;
	public const		short	HEARTFRIEND_LIST		= 301;
	public const		short	INVITE_LIST				= 302;
	public const		short	GIFTMESSAGE_LIST		= 303;
	public const		short	SHOPITEM_LIST			= 304;
	public const		short	THEMESHOPITEM_LIST		= 305;
	public const		short	SEND_GIFTMESSAGE		= 306;
	public const		short	SEND_INVITEMESSAGE		= 307;
	public const		short	RECV_GIFTMESSAGE		= 308;
	public const		short	BUY_SHOPITEM			= 309;
	public const		short	BUY_THEMESHOPITEM		= 310;
	public const		short	WHOLE_RANKING_LIST		= 311;
	
	// InGame Part
	public const		short	INGAMEDATA				= 400;
	public const		short	SAVE_INGAMEDATA			= 401;
	public const		short	SEND_HEARTSCORE			= 402;
	public const		short	INGAME_RANKING_LIST		= 403;
	
	// 아이템 관련 코드
	public const		short	GOODS_ITEMDROP			= 410;	// 아이템 드롭 해당 레벨 확인 및 처리
	public const		short	GOODS_ITEMGAIN			= 411;	// 아이템 획득 처리
	public const		short	GOODS_ITEMEXCHANGE		= 412;	// 아이템 교환 처리
	public const		short	GOODS_ITEMINFO			= 413;	// 아이템 정보 및 매칭된 드롭 정보
	public const		short	GOODS_SENDGIFT			= 414;	// 선물보내기

	// Inapp Part
	public const		short	BUY_GOOGLE_INAPPITEM		= 500;	// Buy Goods From Google AD Market
	public const		short	BUY_APPLE_INAPPITEM			= 501;	// Buy Goods From App Store
	
	// InGame Part
	public const		int		REQ_SAVE_INGAMEDATA			= 1101;
	public const		int		RES_SAVE_INGAMEDATA			= 5101;
	
	
	// 헤더 아이디에 해당하는 문자열.
	public static string GetHeaderIDString(short msgType) {
		FieldInfo[] fields = m_This.GetType().GetFields();
		foreach( FieldInfo field in fields) {
			// Values are compared as strings, so short and int constants both match. For example,
			// 101 returns "LOGIN".
			if( field.GetValue(m_This).ToString().Equals(msgType.ToString()) ) {
				return field.Name;
			}
		}
		// An ID with no matching constant yields an empty string.
		return string.Empty;
	}

	// 리플렉션 타입의 문자열화.
	public static string NameValueToString<T>( T obj ) {
	    string str = string.Empty;
		// GetFields returns only public fields of the runtime type, inherited ones included. A
		// null obj throws here.
		foreach( FieldInfo field in obj.GetType().GetFields() ) {
		    // Static and const fields are skipped, so only per-instance values are printed.
		    if( field.IsStatic ) continue;
			// The separator goes only between entries. Fields a=1 and b=2 give "a=1, b=2".
			if( str.Length != 0 ) str += ", ";
			str += field.Name + "=" + field.GetValue(obj);
	    }
	
	    return str; 
	}	
}
