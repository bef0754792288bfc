/*
 * Drives backup and restore through the title and table screens, with a backup server or without
 * one, and checks the alert and confirm texts. The first test keeps one PlayerRun for two runs, so
 * the second uses the same data path and environment. Between them it deletes the local save
 * files, which makes the server's level 2 the one to restore. The constants are whole tap commands
 * or prefixes of the popups' message paths.
 */
using System.IO;
using System.Linq;
using Xunit;
using static PlayerRun;

public class SaveTests
{
	const string UI = "GUI Parent(Clone)/UI Manager/";
	const string Restore = "tap " + UI + "StartSceneUI(Clone)/RestoreBtn";
	const string Save = "tap " + UI + "PopupAnim/ExitPopup(Clone)/Popup/BtnSave";
	const string Yes = "tap GUI Parent(Clone)/ConfirmPopup(Clone)/Popup/YesBtn";
	const string AlertOk = "tap GUI Parent(Clone)/AlertPopup(Clone)/Popup/YesBtn";
	const string Alert = "AlertPopup(Clone)/Popup/MessageText/Text";
	const string Confirm = "ConfirmPopup(Clone)/Popup/MessageText/Text: ";
	const string LobbyLevel = "MyInfoUI/Level/LevelText";

	[Fact]
	public void SaveOnTheTableAndRestoreOnTheTitleThroughTheBackupServer()
	{
		using (var server = new StandInServer("BackupServer.dll"))
		{
			var run = new PlayerRun();
			// The server's address reaches the player through this variable; the second test sets
			// none.
			run.Env["CHOCO_BACKUP_SERVER"] = server.Url;

			// First run: Restore on an empty server alerts; then the table reaches level 2, and
			// Save from the exit popup asks for confirmation and saves.
			string saved = run.Run(ToTitle, Restore, "wait 8", "show", AlertOk, TitleStart, "wait 8", TableStart, "wait 5",
				ToLevel2, "show", "key Escape", "wait 1", "key Escape", "wait 1", Save, "wait 1", "show", Yes, "wait 1", "show", "quit");
			Assert.Contains(Alert + ": Server data is none.", saved);
			Assert.Equal("LV.2", Texts(saved, "LevelUI/LevelText").Last());
			Assert.Contains(Confirm + "Server Data is none.\\nSave Data?", saved);
			Assert.Equal("Data save success.", Texts(saved, Alert).Last());

			// The phone's own save files are lost: the next start is level 1 again, and the server keeps level 2.
			foreach (string f in Directory.GetFiles(run.DataPath, "*Data_*")) File.Delete(f);
			foreach (string f in Directory.GetFiles(run.DataPath, "playerdata_*")) File.Delete(f);
			// Second run: a save at level 1 is refused against the server's level 2; after logging
			// out, Restore offers to load level 2 and the lobby then shows it.
			string restored = run.Run("wait 3", TitleStart, "wait 8", "key Escape", "wait 1", Save, "wait 1", "show", "key Escape", "wait 1",
				"tap " + UI + "FriendSceneUI(Clone)/Buttons/SettingBtn", "wait 1", "tap " + UI + "PopupAnim/SettingPopup(Clone)/SettingUI/BtnLogout", "wait 1", Yes, "wait 5",
				Restore, "wait 1", "tap " + ProvisionAccept, "wait 8", "show", Yes, "wait 1", "show", AlertOk, TitleStart, "wait 8", "show", "quit");
			// The trailing \n ends the match, so a level such as 10 or 12 can't pass for 1.
			Assert.Contains(LobbyLevel + ": 1\n", restored);
			Assert.Contains(Alert + ": Stored on the server has a higher level can not be saved.", restored);
			Assert.Contains(Confirm + "Save Level 2\\nGame Level 1.\\nLoad Data?", restored);
			Assert.Equal("Data load success.", Texts(restored, Alert).Last());
			Assert.Equal("2", Texts(restored, LobbyLevel).Last());
			Assert.Equal(0, run.ExitCode);
		}
	}

	[Fact]
	public void WithTheServerStoppedTheBackupSaysSo()
	{
		var run = new PlayerRun();
		// The alert is reached two ways: Restore on the title and Save from the exit popup.
		string output = run.RunClean(ToTitle, Restore, "wait 8", "show", AlertOk,
			TitleStart, "wait 8", "key Escape", "wait 1", Save, "wait 1", "show", "quit");
		// GetUserLevel's failed request on both ways in says so at once, not after the 30 s loading watchdog.
		Assert.Equal(2, output.Split(Alert + ": Can not connect to the server.").Length - 1);
		Assert.Equal(0, run.ExitCode);
	}
}
