using Xunit;
using static PlayerRun;

// Issue 7: the shops, through the player: on the table (MenuButtons, the choco box button) and in the lobby.
public class ShopTests
{
	const string P = "GUI Parent(Clone)/UI Manager/";
	const string Table = P + "GameSceneUI(Clone)/";
	const string Lobby = P + "FriendSceneUI(Clone)/";
	const string Cacao = P + "PopupAnim/CacaoShopPopup(Clone)/";
	const string Theme = P + "PopupAnim/ThemeShopPopup(Clone)/ThemeShop/";
	const string AlertYes = "tap GUI Parent(Clone)/AlertPopup(Clone)/Popup/YesBtn";
	const string Refused = "tap: no control took the tap at ";

	static readonly string[] ToTable = Lines(PlayerRun.ToTable, InfoOk, "wait 1");

	// The player whose desktop billing stand-in answers paid (tests/PaidPlayer).
	static PlayerRun Paid() { return new PlayerRun { Player = "PaidPlayer.dll" }; }

	// On the table: the first purchase of the 750 pack, doubled; then the cacao shop is closed.
	static readonly string[] WithCacao = Lines(ToTable,
		"tap " + Table + "MenuButtons/ShopCacao", "wait 1", "tap " + P + "PopupAnim/HelpPopup(Clone)/Help/BtnOk", "wait 2",
		"tap " + Cacao + "List/Item5/Buttons/Buy", "wait 3", AlertYes, "tap " + Cacao + "CloseBtn", "wait 1");

	const string SelectChristmas = "tap " + Theme + "ThemeShopListUI/ListControl/ListItem(Clone)/Item1";

	[Fact]
	public void CacaoShopListsThePacksAndThePurchaseIsDoubledOnlyTheFirstTime()
	{
		string output = Paid().Run(WithCacao, "show",
			"tap " + Table + "MenuButtons/ShopCacao", "wait 2", "tap " + Cacao + "List/Item0/Buttons/Buy", "wait 3", "show");
		Assert.Contains(Cacao + "List/Item5/Cacao/Count: X750", output);
		Assert.Contains("MessageText/Text: Cocoas 10 Purchase Success", output);
		Assert.Contains(Table + "CacaoUI/CacaoText: 1500", output);
		Assert.Contains(Table + "CacaoUI/CacaoText: 1510", output);
	}

	// The choco and the shake shop trade cacao for a pack: its row, the message, the new count and the cacao left.
	[Theory]
	[InlineData("ShopCoin", "ChocoShopPopup", 1, "Choco", 350, "CoinUI/CoinText: 400", "1465")]
	[InlineData("ShopShake", "ItemShopPopup", 2, "Shake", 7, "ShakeUI/ShakeText: 10", "1490")]
	public void ChocoAndShakeShopsTradeCacaoForTheirPacks(string button, string popup, int item, string name, int count, string gained, string cacaoLeft)
	{
		string row = P + "PopupAnim/" + popup + "(Clone)/List/Item" + item + "/";
		string output = Paid().Run(WithCacao,
			"tap " + Table + "MenuButtons/" + button, "wait 2", "tap " + row + "Buttons/Buy", "wait 3", "show");
		Assert.Contains(row + name + "/Count: X" + count, output);
		Assert.Contains("MessageText/Text: " + name + "s " + count + " Purchase Success", output);
		Assert.Contains(Table + gained, output);
		Assert.Contains(Table + "CacaoUI/CacaoText: " + cacaoLeft, output);
	}

	// Use reloads the table; the shop opened again shows the used theme, whose Use button is disabled.
	[Fact]
	public void ThemeShopBuysAThemeWithCacaoAndUsesIt()
	{
		string open = "tap " + Table + "ChocoBoxUI/ChocoBoxBtn";
		string output = Paid().Run(WithCacao, open, "wait 3", SelectChristmas, "wait 1",
			"tap " + Theme + "Buttons/Buy/BuyBtn", "wait 1", "tap " + Theme + "Buttons/CacaoBtn", "wait 2", "show", AlertYes, "wait 1",
			"tap " + Theme + "Buttons/UseBtn", "wait 1", "show", AlertYes, "wait 2", open, "wait 3", "tap " + Theme + "Buttons/UseBtn", "show");
		Assert.Contains("MessageText/Text: Theme Purchase Success", output);
		Assert.Contains(Table + "CacaoUI/CacaoText: 1400", output);
		Assert.Contains("MessageText/Text: Use Theme", output);
		Assert.Contains(Refused + Theme + "Buttons/UseBtn", output);
		Assert.Contains(Theme + "Description/Text:  Holy and silent Christmas", output.Substring(output.IndexOf(Refused + Theme + "Buttons/UseBtn")));
	}

	// The free Christmas coin theme: bought and used on the coin list, while the Christmas Castle stays unowned.
	[Fact]
	public void ACoinThemeIsBoughtAndUsedWithoutTheCastle()
	{
		const string coinList = "tap " + P + "PopupAnim/ThemeShopPopup(Clone)/TitleCastle/GoCoinBtn";
		string output = new PlayerRun().Run(ToLobby, "tap " + Lobby + "Buttons/ThemeBtn", "wait 3", coinList, "wait 1", SelectChristmas, "wait 1",
			"tap " + Theme + "Buttons/Buy/BuyBtn", "wait 1", "tap " + Theme + "Buttons/CacaoBtn", "wait 2", AlertYes, "wait 1",
			"tap " + Theme + "Buttons/UseBtn", "wait 1", AlertYes, "tap " + P + "PopupAnim/ThemeShopPopup(Clone)/TitleCoin/GoCastleBtn", "wait 1",
			SelectChristmas, "wait 1", "show", coinList, "wait 1", SelectChristmas, "wait 1", "show", "tap " + Theme + "Buttons/UseBtn");
		string castle = output.Substring(0, output.IndexOf(P + "PopupAnim/ThemeShopPopup(Clone)/TitleCoin/GoCastleBtn:"));
		Assert.Contains(Theme + "Description/Text:  Holy and silent Christmas", castle);
		Assert.Contains(Theme + "Buttons/Buy/BuyBtn", castle);
		Assert.Contains(Theme + "Buttons/UseBtn", output.Substring(castle.Length));
		Assert.EndsWith(Refused + Theme + "Buttons/UseBtn", output.TrimEnd());
	}

	// A new player has no cacao: the choco shop and the theme shop say so and offer the cacao shop.
	[Fact]
	public void TooLittleCacaoIsRefusedWithAnOfferOfTheCacaoShop()
	{
		string output = new PlayerRun().Run(ToTable,
			"tap " + Table + "MenuButtons/ShopCoin", "wait 1", "tap " + P + "PopupAnim/HelpPopup(Clone)/Help/BtnOk", "wait 2",
			"tap " + P + "PopupAnim/ChocoShopPopup(Clone)/List/Item0/Buttons/Buy", "wait 2", "show",
			"tap GUI Parent(Clone)/ConfirmPopup(Clone)/Popup/YesBtn", "wait 2", "show", "tap " + Cacao + "CloseBtn", "wait 1",
			"tap " + Table + "ChocoBoxUI/ChocoBoxBtn", "wait 3", SelectChristmas, "wait 1",
			"tap " + Theme + "Buttons/Buy/BuyBtn", "wait 1", "tap " + Theme + "Buttons/CacaoBtn", "wait 1", "show");
		Assert.Contains("MessageText/Text: Not enough Cocoa to buy the Chocos.\\nWould you like to buy Cocoa?", output);
		Assert.Contains(Cacao + "List/Item0/Buttons/Buy", output);
		Assert.Contains("MessageText/Text: need more Cocoa!!", output);
		Assert.DoesNotContain("Purchase Success", output);
		Assert.DoesNotContain(Table + "CoinUI/CoinText: 150", output);
	}

	// Before a first purchase the choco and the cacao shop open behind a help page for the first 11 views; then at once.
	[Fact]
	public void AfterElevenViewsTheShopsOpenWithoutTheHelpPage()
	{
		const string close = "tap " + P + "PopupAnim/ChocoShopPopup(Clone)/CloseBtn";
		string output = new PlayerRun().RunClean(ToTable,
			Times(11, "tap " + Table + "MenuButtons/ShopCoin", "wait 1", "tap " + P + "PopupAnim/HelpPopup(Clone)/Help/BtnOk", "wait 2", close, "wait 1"),
			"tap " + Table + "MenuButtons/ShopCoin", "wait 2", "show", close, "wait 1", "tap " + Table + "MenuButtons/ShopCacao", "wait 2", "show");
		Assert.Contains(P + "PopupAnim/ChocoShopPopup(Clone)/List/Item0/Buttons/Buy", output);
		Assert.Contains(Cacao + "List/Item0/Buttons/Buy", output);
		Assert.DoesNotContain("HelpPopup", output);
	}

	// A player of level 11 (the choco price opens above the theme's level 10) with 50 chocos, in the lobby.
	[Fact]
	public void ThemeShopRefusesAnOwnedThemeAndTooFewChocos()
	{
		var run = new PlayerRun();
		run.Run(ToTable, "quit");
		run.EditPlayer(p => p.Level = 11);

		string output = run.Run(ToLobby, "tap " + Lobby + "Buttons/ThemeBtn", "wait 3",
			"tap " + Theme + "Buttons/Buy/BuyBtn", SelectChristmas, "wait 1", "tap " + Theme + "Buttons/Buy/BuyBtn", "wait 1",
			"tap " + Theme + "Buttons/ChocoBtn", "wait 1", "show", AlertYes, "wait 2", "show");
		Assert.Contains(Refused + Theme + "Buttons/Buy/BuyBtn", output);
		Assert.Contains("MessageText/Text: need more Choco!!", output);
		Assert.Contains(P + "PopupAnim/ChocoShopPopup(Clone)/List/Item0/Choco/Count: X100", output);
		Assert.DoesNotContain("Purchase Success", output);
	}
}
