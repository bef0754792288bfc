// 굿즈 이벤트 id 는 서버에서 온다.
public enum GoodsEventType
{
	None		= 0,
}

public enum GoodsItemState
{
	None		= 0,
	Collecting,
	Collected,
	Exchanged,
}
