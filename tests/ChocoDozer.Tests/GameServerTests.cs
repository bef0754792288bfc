using System;
using System.IO;
using Xunit;
using static PlayerRun;

public class GameServerTests
{
	const string Lobby = "GUI Parent(Clone)/UI Manager/FriendSceneUI(Clone)/";
	const string Game = "GUI Parent(Clone)/UI Manager/GameSceneUI(Clone)/";
	const string Popup = "GUI Parent(Clone)/UI Manager/PopupAnim/";

	// A player of stubs/GameServer.
	static PlayerRun Player(StandInServer server)
	{
		var run = new PlayerRun();
		run.Env["CHOCO_CONFIG_SERVER_URL"] = server.Url + "/config";
		return run;
	}

	[Fact]
	public void LoginThroughTheServerReadsBackTheSavedPlayer()
	{
		using (var server = new StandInServer("GameServer.dll"))
		{
			// One choco regenerates in the game; the menu's Friends button saves it (SaveInGameData, SaveMyInfo).
			var first = Player(server);
			first.Run(ToLobby, TableStart, "wait 60", "tap " + Game + "MenuButtons/Friends", "wait 3", "quit");

			// Same player on a fresh device folder: only the server holds the saved choco.
			var second = Player(server);
			Directory.CreateDirectory(second.DataPath);
			File.Copy(Path.Combine(first.DataPath, "uid.dat"), Path.Combine(second.DataPath, "uid.dat"));
			string output = second.Run(ToLobby, "show", "quit");

			Assert.Contains(Lobby + "MyInfoUI/Coin/CoinText: 1", output);
			Assert.Contains("202 SAVE_MYINFO -> rescode 0", server.Output);
		}
	}

	// The stand-in answering from GameServerData.json: a notice, a goods event and the basic choco's master data.
	static StandInServer DataServer()
	{
		return new StandInServer("GameServer.dll", "-1", Path.Combine(AppContext.BaseDirectory, "GameServerData.json"));
	}

	[Fact]
	public void TheServersNoticeShowsAfterLogin()
	{
		using (var server = DataServer())
			Assert.Contains(Popup + "NoticePopup(Clone)/Notice/MessageText: Maintenance on Monday 04:00", Player(server).Run(ToLobby, "show", "quit"));
	}

	[Fact]
	public void TheGoodsEventsItemDropsAndCountsOnTheTableAndIsSentAsAGiftAndAChocoScoresByTheServersMasterData()
	{
		using (var server = DataServer())
		{
			// Every 3rd drop asks the server (410), whose itemdrop drops the event's coin (itemtype 13, Special); scoring it sends 411.
			string output = Player(server).RunClean(ToLobby, "tap " + Popup + "NoticePopup(Clone)/CloseBtn", "wait 1", TableStart, "wait 5", Gain,
				"key Escape", "wait 1", Times(3, Drop, "wait 0.3"), "wait 2", "show",
				"touch GameScene(Clone)/Colliders/UnderGain \"GameScene(Clone)/Coins/Runtime/Special(Clone)\"", "wait 2",
				"tap " + Game + "GoodsEventUI/GoodsItemBtn", "wait 2", "show",
				"tap " + Popup + "GoodsEventPopup(Clone)/EventArea/EventInfo/ItemCount/SendGiftBtn", "wait 2",
				"tap " + Popup + "GoodsGiftSendPopup(Clone)/GiftSend/ListControl/ListItem/Item0/SendBtn", "wait 1",
				"tap GUI Parent(Clone)/ConfirmPopup(Clone)/Popup/YesBtn", "wait 2", "show", "quit");

			Assert.Equal(new[] { "2/10", "3/10", "1/10" }, Texts(output, Game + "GoodsEventUI/GoodsItemText"));
			Assert.Contains("410 GOODS_ITEMDROP -> rescode 0", server.Output);
			Assert.Contains("411 GOODS_ITEMGAIN -> rescode 0", server.Output);
			Assert.Contains(Popup + "GoodsEventPopup(Clone)/EventArea/EventInfo/DescText: Collect 10 for a coffee", output);
			Assert.Contains("AlertPopup(Clone)/Popup/MessageText/Text: Friend998님에게 이벤트 아이템을 선물하였습니다.", output);
			Assert.Contains("414 GOODS_SENDGIFT -> rescode 0", server.Output);
			// The gained basic choco scores the file's 10 (without COMMONINFO's chocogaindata it scores 0).
			Assert.Equal("10", Texts(output, Game + "ScoreUI/ScoreText")[0]);
		}
	}

	[Fact]
	public void ServerErrorAndDroppedConnectionShowTheirAlerts()
	{
		string[] toTitleAlert = Lines(ToTitle, TitleStart, "wait 3", "show", "quit");
		// The server answers rescode 99 to the login.
		var server = new StandInServer("GameServer.dll", WWWHeaderID.LOGIN.ToString());
		string serverError;
		using (server)
			serverError = Player(server).Run(toTitleAlert);
		string networkError = Player(server).Run(toTitleAlert);

		Assert.Contains("AlertPopup(Clone)/Popup/MessageText/Text: " + NTMSG.ERROR_SERVER.Replace("\n", "\\n"), serverError);
		Assert.Contains("AlertPopup(Clone)/Popup/MessageText/Text: " + NTMSG.ERROR_NETWORK, networkError);
	}
}
