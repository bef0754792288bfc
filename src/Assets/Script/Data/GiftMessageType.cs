// 선물 메시지 종류 (서버 "gifttype").
public enum GiftMessageType
{
	None		= 0,
	ChocoDaily,
	ShakeItem,
	ChocoBox,
}
