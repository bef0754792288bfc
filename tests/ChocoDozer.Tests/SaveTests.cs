using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

public class SaveTests
{
	const string UI = "GUI Parent(Clone)/UI Manager/";
	const string Start = "tap " + UI + "StartSceneUI(Clone)/StartBtn";
	const string Restore = "tap " + UI + "StartSceneUI(Clone)/RestoreBtn";
	const string Save = "tap " + UI + "PopupAnim/ExitPopup(Clone)/Popup/BtnSave";
	const string Yes = "tap GUI Parent(Clone)/ConfirmPopup(Clone)/Popup/YesBtn";
	const string AlertOk = "tap GUI Parent(Clone)/AlertPopup(Clone)/Popup/YesBtn";
	const string Alert = "AlertPopup(Clone)/Popup/MessageText/Text: ";
	const string Confirm = "ConfirmPopup(Clone)/Popup/MessageText/Text: ";
	const string LobbyLevel = "MyInfoUI/Level/LevelText: ";
	const string Gain = "touch GameScene(Clone)/Colliders/UnderGain GameScene(Clone)/Coins/Runtime/Basic(Clone)";

	// On the table: close the info page, then three 5-choco combos (3 x (5 + 40) exp) reach level 2; its popups open.
	static readonly string[] ToLevel2 =
	{
		"key Escape", "wait 1",
		Gain, Gain, Gain, Gain, Gain, "wait 1", Gain, Gain, Gain, Gain, Gain, "wait 1", Gain, Gain, Gain, Gain, Gain, "wait 5", "show",
	};

	static string Last(string output, string key)
	{
		int i = output.LastIndexOf(key) + key.Length;
		return output.Substring(i, output.IndexOf('\n', i) - i).Trim();
	}

	// The table layout file's chocos and collection items with their positions (rotations are left out: a restored -0 saves as 0).
	static string Layout(PlayerRun run)
	{
		Assert.Equal(FileSecurityResType.Success, MProtect.FileDecrypt(out byte[] data, run.DataPath, Path.GetFileName(Directory.GetFiles(run.DataPath, "ChocodozerData_*")[0])));
		return Regex.Replace(Encoding.UTF8.GetString(data), "\"rot\":\\[[^\\]]*\\]", "");
	}

	[Fact]
	public void SaveOnTheTableAndRestoreOnTheTitleThroughTheBackupServer()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint) listener.LocalEndpoint).Port;
		listener.Stop();
		var server = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "BackupServer.dll") + " " + port)
			{ RedirectStandardOutput = true, UseShellExecute = false });
		try
		{
			Assert.Contains("listening", server.StandardOutput.ReadLine());
			server.StandardOutput.ReadToEndAsync();
			var run = new PlayerRun();
			run.Env["CHOCO_BACKUP_SERVER"] = "http://127.0.0.1:" + port;

			string saved = run.Run(PlayerRun.Lines(new[] { "wait 3", "tap " + PlayerRun.ProvisionAccept, "wait 1", Restore, "wait 8", "show", AlertOk, Start, "wait 8", PlayerRun.TableStart, "wait 5" },
				PlayerRun.Lines(ToLevel2, "key Escape", "wait 1", "key Escape", "wait 1", Save, "wait 1", "show", Yes, "wait 1", "show", "quit")));
			Assert.Contains(Alert + "Server data is none.", saved);
			Assert.Equal("LV.2", Last(saved, "LevelUI/LevelText: "));
			Assert.Contains(Confirm + "Server Data is none.\\nSave Data?", saved);
			Assert.Equal("Data save success.", Last(saved, Alert));

			// The phone's own save files are lost: the next start is level 1 again, and the server keeps level 2.
			foreach (string f in Directory.GetFiles(run.DataPath, "*Data_*")) File.Delete(f);
			foreach (string f in Directory.GetFiles(run.DataPath, "playerdata_*")) File.Delete(f);
			string restored = run.Run("wait 3", Start, "wait 8", "key Escape", "wait 1", Save, "wait 1", "show", "key Escape", "wait 1",
				"tap " + UI + "FriendSceneUI(Clone)/Buttons/SettingBtn", "wait 1", "tap " + UI + "PopupAnim/SettingPopup(Clone)/SettingUI/BtnLogout", "wait 1", Yes, "wait 5",
				Restore, "wait 1", "tap " + PlayerRun.ProvisionAccept, "wait 8", "show", Yes, "wait 1", "show", AlertOk, Start, "wait 8", "show", "quit");
			Assert.Contains(LobbyLevel + "1\n", restored);
			Assert.Contains(Alert + "Stored on the server has a higher level can not be saved.", restored);
			Assert.Contains(Confirm + "Save Level 2\\nGame Level 1.\\nLoad Data?", restored);
			Assert.Equal("Data load success.", Last(restored, Alert));
			Assert.Equal("2", Last(restored, LobbyLevel));
			Assert.Equal(0, run.ExitCode);
		}
		finally
		{
			server.Kill(true);
			server.Dispose();
		}
	}

	[Fact]
	public void SavedFilesAreReadBackAtTheNextStart()
	{
		var run = new PlayerRun();
		string played = run.Run(PlayerRun.Lines(PlayerRun.ToTable, PlayerRun.Lines(ToLevel2, "pause", "quit")));
		string layout = Layout(run);

		string next = run.Run("wait 3", Start, "wait 8", "show", PlayerRun.TableStart, "wait 8", "show", "pause", "quit");
		string coins = Last(played, "GameSceneUI(Clone)/CoinUI/CoinText: ");
		Assert.Equal("2", Last(next, LobbyLevel));
		Assert.Equal(coins, Last(next, "MyInfoUI/Coin/CoinText: "));
		Assert.Equal("LV.2", Last(next, "LevelUI/LevelText: "));
		Assert.Equal(coins, Last(next, "GameSceneUI(Clone)/CoinUI/CoinText: "));
		Assert.Equal(layout, Layout(run));
	}

	[Fact]
	public void WithTheServerStoppedTheWatchdogSaysSo()
	{
		var run = new PlayerRun();
		string output = run.Run("wait 3", "tap " + PlayerRun.ProvisionAccept, "wait 1", Restore, "wait 8", "show", "wait 23", "show", AlertOk,
			Start, "wait 8", "key Escape", "wait 1", Save, "wait 29", "show", "wait 2", "show", "quit");
		// GetUserLevel's exception is logged on both ways in, and each alert comes from the 30 s watchdog: seen at the second look only.
		Assert.Contains("at StartScene.RestoreUserData()", output);
		Assert.Contains("at GameStarter.ExitPopupCallBack(", output);
		Assert.Equal(2, output.Split(Alert + "Can not connect to the server.").Length - 1);
		Assert.Equal(0, run.ExitCode);
	}
}
