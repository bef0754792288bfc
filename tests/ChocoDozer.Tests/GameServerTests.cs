using System.IO;
using Xunit;
using static PlayerRun;

public class GameServerTests
{
	const string Lobby = "GUI Parent(Clone)/UI Manager/FriendSceneUI(Clone)/";
	const string Game = "GUI Parent(Clone)/UI Manager/GameSceneUI(Clone)/";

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
