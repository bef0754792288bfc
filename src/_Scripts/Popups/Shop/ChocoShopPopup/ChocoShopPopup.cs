/*
 * Choco shop on the Cocoa-paid base: a bought count is added to PlayerData.Coin.
 */
using System.Collections.Generic;

public class ChocoShopPopup : CacaoPaidShopPopup
{
	public GameScene m_GameScene;

	protected override ShopItemType ItemType { get { return ShopItemType.Choco; } }

	protected override string ItemName { get { return "Choco"; } }

	protected override void AddItems(int count)
	{
		DM.Inst.PlayerData.Coin += count;
	}

	// A pack sold for cash costs the Cocoa that the same money buys.
	protected override int GetCacaoPrice(ShopItemData itemData)
	{
		if (itemData.PaymentType == ShopPaymentType.Cacao)
		{
			return itemData.PaymentCount;
		}

		// Matched by equal PaymentCount: if the Cocoa pack costing 3 gives 30 Cocoa, a pack
		// costing 3 is priced 30; the first match wins, and no match returns PaymentCount itself.
		List<ShopItemData> cacaoList = DM.Inst.GetShopItemList(ShopItemType.Cacao);

		if (cacaoList != null)
		{
			foreach (ShopItemData cacaoData in cacaoList)
			{
				if (cacaoData.PaymentCount == itemData.PaymentCount)
				{
					return cacaoData.ItemCount;
				}
			}
		}

		return itemData.PaymentCount;
	}
}
