/// <summary>
/// Shake shop on the Cocoa-paid base: a bought count is added to PlayerData.Shake.
/// </summary>
public class ItemShopPopup : CacaoPaidShopPopup
{
	protected override ShopItemType ItemType { get { return ShopItemType.Shake; } }

	protected override string ItemName { get { return "Shake"; } }

	protected override void AddItems(int count)
	{
		DM.Inst.PlayerData.Shake += count;
	}
}
