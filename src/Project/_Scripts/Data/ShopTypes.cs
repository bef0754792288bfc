// 상점 아이템 종류 (DM 은 0..4 의 목록을 만든다).
public enum ShopItemType
{
	None		= -1,
	Cacao		= 0,
	Choco,
	Shake,
	CacaoUSD,
	ChocoUSD,
}

public enum ShopPaymentType
{
	None		= 0,
	Cash,
	Cacao,
}
