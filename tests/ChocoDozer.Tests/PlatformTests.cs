using Xunit;

public class PlatformTests
{
	const string CacaoShop = "tap GUI Parent(Clone)/UI Manager/FriendSceneUI(Clone)/MyInfoUI/Cacao/ShopBtn";
	const string BuyFirst = "tap GUI Parent(Clone)/UI Manager/PopupAnim/CacaoShopPopup(Clone)/List/Item0/Buttons/Buy";
	const string Alert = "AlertPopup(Clone)/Popup/MessageText/Text: ";
	const string Cacao = "FriendSceneUI(Clone)/MyInfoUI/Cacao/CacaoText: ";

	static string BuyCacaoOn(string platform)
	{
		var run = new PlayerRun();
		run.Env["UNITY_PLATFORM"] = platform;
		string output = run.Run(PlayerRun.Lines(PlayerRun.ToLobby, CacaoShop, "wait 2", BuyFirst, "wait 2", "show", "quit"));
		Assert.Equal(0, run.ExitCode);
		return output;
	}

	static string LastCacao(string output)
	{
		int i = output.LastIndexOf(Cacao) + Cacao.Length;
		return output.Substring(i, output.IndexOf('\n', i) - i).Trim();
	}

	[Fact]
	public void AndroidCacaoPurchaseIsRefusedUnpaid()
	{
		string output = BuyCacaoOn("Android");
		Assert.Contains(Alert + "The purchase was cancelled or failed.", output);
		Assert.Equal("0", LastCacao(output));
	}

	[Fact]
	public void IPhoneCacaoPurchaseIsRefusedUnpaid()
	{
		string output = BuyCacaoOn("IPhonePlayer");
		Assert.Contains(Alert + "카카오 아이템 구매에 실패하였습니다.", output);
		Assert.Equal("0", LastCacao(output));
	}

	[Fact]
	public void IPhoneGuestLoginReachesTheLobbyAndTheTable()
	{
		var run = new PlayerRun();
		run.Env["UNITY_PLATFORM"] = "IPhonePlayer";
		string output = run.Run("wait 3", "tap " + PlayerRun.ProvisionAccept, "wait 1",
			"tap GUI Parent(Clone)/UI Manager/StartSceneUI(Clone)/GuestBtn", "wait 8", "show",
			"tap GUI Parent(Clone)/UI Manager/FriendSceneUI(Clone)/Buttons/StartBtn", "wait 8", "show", "quit");
		Assert.Contains("FriendSceneUI(Clone)/MyInfoUI/NickName: Guest Player", output);
		Assert.DoesNotContain("FriendListUI/ListControl/ListItem/Item1", output);
		Assert.Contains("GameSceneUI(Clone)/CoinUI/CoinText: 50", output);
		Assert.Contains("Choco Box 5", output);
		Assert.Equal(0, run.ExitCode);
	}
}
