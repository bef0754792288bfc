/// <summary>
/// Being const, each string is copied into the using code at compile time. ERROR_NETWORK is what
/// WWWNetworkManager.ProcessWWWError returns, and ERROR_SERVER is what ProcessServerError returns.
/// </summary>
public class NTMSG
{
	#region Warning
	
	/// 서버 접속 실패.
	public const string ERROR_NETWORK = "Can not connect to the server.";
	/// 네트워크에서 에러가 리턴됨.
	public const string ERROR_SERVER = "Server error.\nPlease try again.";
		
	/// 구버전인 경우.
	public const string OLD_VERSION = "새로운 버전이 나왔습니다.\n원활한 게임 플레이를 위해 새 버전으로\n업데이트 해주세요.";
		
	/// Kakao ID 로 차단된 사용자일 경우.
	public const string BLOCKED_USER = "게임 접속이 제한된 사용자입니다.";
		
	/// Kakao ID 로 탈퇴한 사용자일 경우.
	public const string UNREGISTERED_USER = "게임에서 탈퇴한 사용자입니다.";
		
	/// 문의하기 5분 제한.
	public const string NOTIME_GIFT = "선물을 보내기 위한 시간이 미경과 되었습니다.";
		
	/// 문의하기 유저 없음.
	public const string NOUSER_GIFT = "지금은 존재하지 않는 사용자입니다.";
		
	/// 문의하기 하루 전송가능 수량 (9000 보너스 up 10000) 초과.
	public const string NOCOUNT_GIFT = "일일 전송가능 수량을 초과하였습니다.";
		
	/// 상대방이 상대방이 선물하기 뺀상태일때 ( 설정-> 차단한 사용자 -> 선물 receiveType = 5 ).
	public const string BLOCKED_GIFT = "친구가 선물 수신을 차단한 상태입니다.";
		
	/// 초대하기 5분 제한.
	public const string NOTIME_INVITE = "초대메시지를 보내기 위한 시간이 미경과 되었습니다.";
		
	/// 초대하기 하루 전송가능 수량 (9000 보너스 5 up 15) 초과.
	public const string NOCOUNT_INVITE = "일일 초대메시지 전송 수량을 초과하였습니다.";
		
	/// 기프트 콘 교환시 아이템이 없을때.
	public const string GOODS_NOMYITEM = "기프티 콘 교환을 위한 아이템이 부족합니다.";
		
	/// 기프트 콘을 교환 완료 하였을때 ( 확인 버튼 눌러야지만 초기화 됨 ).
	public const string GOODS_NOGIFT = "이미 모든 기프티 콘이 교환 완료되었습니다.";
		
	/// 아이템 보낼때 아이템 갯수부족(1개이상 가지고 있어야함).
	public const string GOODS_NOMYITEM_TOSENDGIFT = "선물을 보내기 위한 아이템이 부족합니다.";
		
	/// 아이템 보낼때 아이템이 넘어온 정보가 선물을 할수 없는 데이터일때.
	public const string GOODS_NOGIFT_TOSENDGIFT = "해당 이벤트 아이템은 선물을 보낼 수 없습니다.";
		
	/// 이벤트 이름이 바껴서 이벤트 코드가 적용이 안될때.
	public const string OPENEVENT_FAIL = "이벤트가 종료 되었습니다.";
	
	#endregion Warning
	
}
