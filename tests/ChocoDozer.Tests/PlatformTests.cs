/*
 * Runs the purchase and guest-login flows under platforms chosen through UNITY_PLATFORM, which the
 * Application stub reads on each access. Each test checks both the visible result and a clean exit
 * code.
 */
using System.Linq;
using Xunit;
using static PlayerRun;

public class PlatformTests
{
	const string CacaoShop = "tap GUI Parent(Clone)/UI Manager/FriendSceneUI(Clone)/MyInfoUI/Cacao/ShopBtn";
	const string BuyFirst = "tap GUI Parent(Clone)/UI Manager/PopupAnim/CacaoShopPopup(Clone)/List/Item0/Buttons/Buy";
	const string Alert = "AlertPopup(Clone)/Popup/MessageText/Text: ";
	const string Cacao = "FriendSceneUI(Clone)/MyInfoUI/Cacao/CacaoText";

	/// <summary>
	/// Linux and Android share one failure text and the iPhone shows its own. In every case the
	/// cacao count stays 0.
	/// </summary>
	[Theory]
	[InlineData("LinuxPlayer", "The purchase was cancelled or failed.")]
	[InlineData("Android", "The purchase was cancelled or failed.")]
	[InlineData("IPhonePlayer", "카카오 아이템 구매에 실패하였습니다.")]
	public void CacaoPurchaseIsRefusedUnpaid(string platform, string alert)
	{
		var run = new PlayerRun();
		run.Env["UNITY_PLATFORM"] = platform;
		string output = run.Run(ToLobby, CacaoShop, "wait 2", BuyFirst, "wait 2", "show", "quit");
		Assert.Equal(0, run.ExitCode);
		Assert.Contains(Alert + alert, output);
		// Last() takes the count from the final show, after the failed purchase.
		Assert.Equal("0", Texts(output, Cacao).Last());
	}

	[Fact]
	public void IPhoneGuestLoginReachesTheLobbyAndTheTable()
	{
		var run = new PlayerRun();
		run.Env["UNITY_PLATFORM"] = "IPhonePlayer";
		string output = run.Run(ToTitle, "tap GUI Parent(Clone)/UI Manager/StartSceneUI(Clone)/GuestBtn", "wait 8", "show", TableStart, "wait 8", "show", "quit");
		Assert.Contains("FriendSceneUI(Clone)/MyInfoUI/NickName: Guest Player", output);
		// The guest's friend list has no row beyond Item0.
		Assert.DoesNotContain("FriendListUI/ListControl/ListItem/Item1", output);
		Assert.Contains("GameSceneUI(Clone)/CoinUI/CoinText: 50", output);
		Assert.Equal(0, run.ExitCode);
	}
}
