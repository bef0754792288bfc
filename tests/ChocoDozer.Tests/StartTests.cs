/*
 * Checks the start path through the player: reaching the lobby after login, and quitting from the
 * title through the exit confirm.
 */
using System.Text.RegularExpressions;
using Xunit;
using static PlayerRun;

public class StartTests
{
	[Fact]
	public void StartReachesTheLobbyThroughTheLogin()
	{
		var run = new PlayerRun();
		string output = run.Run(ToLobby, "show", "quit");
		Assert.Contains("FriendSceneUI(Clone)/MyInfoUI/NickName: ", output);
		Assert.Contains("FriendSceneUI(Clone)/TimeTextUI/TimeText: ", output);
		Assert.Equal(0, run.ExitCode);
	}

	[Fact]
	public void EscapeOnTheTitleAsksAndYesQuits()
	{
		var run = new PlayerRun();
		string output = run.Run(ToTitle, "key Escape", "wait 1", "show",
			"tap GUI Parent(Clone)/ConfirmPopup(Clone)/Popup/YesBtn", "wait 1", "show");
		Assert.Contains("ConfirmPopup(Clone)/Popup/MessageText/Text: Exit Game?", output);
		// the show after Yes never runs
		Assert.Single(Regex.Matches(output, Regex.Escape("StartSceneUI(Clone)/StartBtn:")));
		// Quitting through Yes still ends the player with exit code 0.
		Assert.Equal(0, run.ExitCode);
	}
}
