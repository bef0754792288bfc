/*
 * Drives the friend lobby from start to finish. Each test starts the player process through
 * PlayerRun, types a scripted mix of taps, waits and `show` dumps, then asserts on the control
 * texts those dumps print. Paths are built from the constants below. A tap on a control that takes
 * no input is recognised by the Refused prefix followed by that control's path. Where a state
 * after several steps matters, LastShow cuts off the last lobby dump, so an earlier dump cannot
 * satisfy the assertion.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static PlayerRun;

// Issue 8: the friend lobby through the player (DummyNetworkManager's data: the player, Friend998 and 60 Kakao friends to invite).
public class LobbyTests
{
	const string P = "GUI Parent(Clone)/UI Manager/";
	const string Lobby = P + "FriendSceneUI(Clone)/";
	const string Row = Lobby + "FriendListUI/ListControl/ListItem/";
	const string Gift = P + "PopupAnim/GiftSendPopup(Clone)/GiftSend/";
	const string Msg = P + "PopupAnim/MessagePopup(Clone)/Message/";
	const string Invite = P + "PopupAnim/InvitePopup(Clone)/Invite/ListControl/ListItem/";
	const string Setting = P + "PopupAnim/SettingPopup(Clone)/SettingUI/";
	const string ConfirmYes = "tap GUI Parent(Clone)/ConfirmPopup(Clone)/Popup/YesBtn";
	const string AlertText = "GUI Parent(Clone)/AlertPopup(Clone)/Popup/MessageText/Text: ";
	/// <summary>
	/// The player prints this prefix and then a path when a tap lands on a control that does not
	/// take it; the tests use it as proof that a button was disabled.
	/// </summary>
	const string Refused = "tap: no control took the tap at ";

	// The text after the last lobby `show`.
	static string LastShow(string output)
	{
		// The cut is made at the last StartBtn line, which the tests treat as the start of the
		// last lobby dump. If no show printed that line, LastIndexOf gives -1 and Substring throws
		// ArgumentOutOfRangeException.
		return output.Substring(output.LastIndexOf(Lobby + "Buttons/StartBtn:"));
	}

	[Fact]
	public void ScoreListHasThePlayerTheFriendAndTheInviteRowAndTheHeartTabTheFriend()
	{
		// The first show dumps the score tab, and the second dumps the lobby after the switch to
		// the heart tab.
		string output = new PlayerRun().Run(ToLobby, "show", "tap " + Lobby + "Buttons/HeartTabBtn", "wait 1", "show");
		// The player's nickname ends in digits, so the escaped path is followed by \d+.
		Assert.Matches(Regex.Escape(Row + "Item0/Texts/NickName: Player") + @"\d+", output);
		Assert.Contains(Row + "Item1/Texts/NickName: Friend998", output);
		Assert.Contains(Row + "Invite/InviteBtn", output);
		string hearts = LastShow(output);
		Assert.Contains(Lobby + "HeartListUI/ListControl/ListItem/Item0/Texts/NickName: Friend998", hearts);
		// The score list's rows are missing from the heart tab's dump, so the tab replaced the
		// list instead of adding to it.
		Assert.DoesNotContain(Row, hearts);
	}

	// The dummy's friend list starts Friend998's choco cooldown at 60 s on the real clock: the choco waits, a shake goes.
	[Fact]
	public void ChocoGiftShowsItsCooldownAndIsRefusedWhileAShakeGiftGoesThrough()
	{
		// This opens Friend998's gift popup (row Item1) and taps the choco send, which is refused.
		// It then taps the shake, which asks for confirmation, shows the confirmation, confirms,
		// and shows again.
		string output = new PlayerRun().Run(ToLobby, "show", "tap " + Row + "Item1/GiftBtn", "wait 1",
			"tap " + Gift + "Choco/SendBtn", "wait 1", "tap " + Gift + "Special/ShakeBtn", "wait 1", "show", ConfirmYes, "wait 1", "show");
		// The cooldown is read from the real clock, so only the two seconds digits are left free.
		Assert.Matches(Regex.Escape(Row + "Item1/GiftBtn/Time: 00:00:") + "[0-5][0-9]", output);
		Assert.Matches(Regex.Escape(Gift + "Choco/SendBtn/Time: 00:00:") + "[0-5][0-9]", output);
		Assert.Contains(Refused + Gift + "Choco/SendBtn", output);
		Assert.Contains("Text: Friend998님에게 쉐이크 아이템 선물메세지를 카카오톡으로 보내시겠습니까?", output);
		// After one confirmed shake the count reads 2.
		Assert.Contains(Gift + "Special/ShakeBtn/Count: 2", LastShow(output));
	}

	[Fact]
	public void GiftsAreRefusedToMyselfAndWithoutTheItem()
	{
		// Item0 is the player's own row, so its gift tap is refused. The choco box send raises a
		// shortage alert, which is closed. Three confirmed shakes then spend the shakes, and a
		// fourth tap raises the shake shortage alert.
		string output = new PlayerRun().Run(ToLobby, "tap " + Row + "Item0/GiftBtn", "tap " + Row + "Item1/GiftBtn", "wait 1",
			"tap " + Gift + "Special/ChocoBoxBtn", "wait 1", "show", "tap GUI Parent(Clone)/AlertPopup(Clone)/Popup/YesBtn",
			Times(3, "tap " + Gift + "Special/ShakeBtn", "wait 1", ConfirmYes, "wait 1"), "tap " + Gift + "Special/ShakeBtn", "wait 1", "show");
		Assert.Contains(Refused + Row + "Item0/GiftBtn", output);
		Assert.Contains(AlertText + "초코박스 아이템이 부족해서 선물을 보낼 수 없습니다.", output);
		string last = LastShow(output);
		Assert.Contains(Gift + "Special/ShakeBtn/Count: 0", last);
		// The shake alert is still open in the last dump.
		Assert.Contains(AlertText + "쉐이크 아이템이 부족해서 선물을 보낼 수 없습니다.", last);
	}

	// The dummy's messages are random in count and kind: receive them all and check each was credited.
	[Fact]
	public void ReceivingTheMessagesCreditsEachGiftAndEmptiesTheCount()
	{
		// Each receive removes row Item0, and the next message moves up into it. So repeated taps
		// on Item0 empty a list of up to 101 messages.
		string output = new PlayerRun().Run(ToLobby, "tap " + Lobby + "Buttons/MessageBtn", "wait 1", "show",
			Times(101, "tap " + Msg + "ListControl/ListItem/Item0/ReceiveBtn", "wait 0.1"), "show");
		// first holds everything before the last lobby dump, including the popup's message rows
		// and the lobby as it was before receiving.
		string last = LastShow(output), first = output.Substring(0, output.Length - last.Length);
		int count = Regex.Matches(first, "/ReceiveBtn:").Count;
		// An emptied list shows no count badge, so the badge is checked only when there were
		// messages.
		if (count > 0) Assert.Contains(Lobby + "MessageCountUI/CountText: " + count, first);
		// Each choco gift adds one coin and each heart gift adds 100 score. For example, coin 50
		// and score 0 with 2 chocos and 3 hearts must end at 52 and 300.
		int chocos = Regex.Matches(first, "/Texts/Gift: 초코 1개").Count, hearts = Regex.Matches(first, "/Texts/Gift: 하트 점수 100점").Count;
		string coin = Lobby + "MyInfoUI/Coin/CoinText", score = Lobby + "MyInfoUI/Score/ScoreText";
		// Single() also requires exactly one coin text on each side of the cut.
		Assert.Equal(int.Parse(Texts(first, coin).Single()) + chocos, int.Parse(Texts(last, coin).Single()));
		Assert.Equal(int.Parse(Texts(first, score).Single()) + 100 * hearts, int.Parse(Texts(last, score).Single()));
		Assert.DoesNotContain("MessageCountUI/CountText", last);
		Assert.Contains(Msg + "EmptyText: 받은 선물이 없습니다.", last);
	}

	// The dummy answers an invitation with a gift of 10 chocos: credited once, on the lobby's counter.
	[Fact]
	public void InviteRowListsTheKakaoFriendsAndAnInvitationWaitsAWeekAndGivesItsGift()
	{
		// This opens the invite list and shows it, then invites the first friend and confirms.
		// After a show, it taps the same invite again, which is refused, closes the alert, accepts
		// the reward and shows.
		string output = new PlayerRun().Run(ToLobby, "tap " + Row + "Invite/InviteBtn", "wait 1", "show",
			"tap " + Invite + "Item0/InviteBtn", "wait 1", ConfirmYes, "wait 2", "show", "tap " + Invite + "Item0/InviteBtn", "wait 1",
			"tap GUI Parent(Clone)/AlertPopup(Clone)/Popup/YesBtn", "tap " + P + "PopupAnim/RewardPopup(Clone)/Reward/BtnOk", "wait 1", "show");
		// The 60 Kakao friends fill Item0 to Item59. Item0 is NickName[840] and Item59 is
		// NickName[899], so 899 − 840 + 1 = 60.
		Assert.Contains(Invite + "Item59/NickName: NickName[899]", output);
		Assert.Contains(AlertText + "NickName[840]님에게 초대메세지를 보냈습니다.", output);
		// A week's wait shows as 6일 23:59 plus free seconds just after the invite.
		Assert.Matches(Regex.Escape(Invite + "Item0/InviteBtn/Time: 6일 23:59:") + "[0-5][0-9]", output);
		Assert.Contains(Refused + Invite + "Item0/InviteBtn", output);
		Assert.Contains(P + "PopupAnim/RewardPopup(Clone)/Reward/Gift/Text: Choco x 10", output);
		// The coin count is the same in the first two shows. It reaches 60 only after the reward
		// popup's OK, so the gift is credited once: 50 + 10.
		Assert.Equal(new[] { "50", "50", "60" }, Texts(output, Lobby + "MyInfoUI/Coin/CoinText"));
	}

	// One tap on each toggle turns its setting off.
	[Fact]
	public void ATapOnASettingsToggleFlipsTheSavedSetting()
	{
		var run = new PlayerRun();
		run.Run(ToLobby, "tap " + Lobby + "Buttons/SettingBtn", "wait 1", "tap " + Setting + "ChkBtnBGM", "tap " + Setting + "ChkBtnEFM",
			"tap " + Setting + "ChkBtnVIB", "quit");
		// The preferences are read after the process has ended, from this run's own data folder.
		string prefs = File.ReadAllText(Path.Combine(run.DataPath, "PlayerPrefs.json"));
		Assert.Contains("\"BGMOn\": 0", prefs);
		Assert.Contains("\"EFMOn\": 0", prefs);
		Assert.Contains("\"VIBOn\": 0", prefs);
	}

	// The lobby's BGM stops when BGM is switched off and plays again when it is back on; with effects off a tap plays no button sound.
	[Fact]
	public void TheSettingsSoundSwitchesStopAndPlayAgain()
	{
		string output = new PlayerRun().RunClean(ToLobby, "tap " + Lobby + "Buttons/SettingBtn", "wait 1", "tap " + Setting + "ChkBtnBGM",
			"tap " + Setting + "ChkBtnBGM", "tap " + Setting + "ChkBtnEFM", "tap " + Setting + "ChkBtnVIB", "tap " + Setting + "ChkBtnEFM", "quit");
		// Keeps only AudioSource lines, from the first lobby BGM onward, so title sounds drop out.
		// TrimEnd removes a \r left by Windows line ends.
		string[] sounds = Regex.Matches(output, "AudioSource: .*").Select(m => m.Value.TrimEnd('\r')).SkipWhile(l => l != "AudioSource: play BGMFriendScene (loop)").ToArray();
		// In order: the lobby BGM, the Settings popup sound, then the first BGM tap stops the
		// music with a button sound, and the second restarts it with another. The three remaining
		// taps give only one button sound, since taps made while effects are off play none.
		Assert.Equal(new[] { "play BGMFriendScene (loop)", "play PopupNormal (once)", "stop BGMFriendScene", "play ButtonNormal (once)",
			"play BGMFriendScene (loop)", "play ButtonNormal (once)", "play ButtonNormal (once)" }, sounds.Select(l => l.Substring("AudioSource: ".Length)));
	}

	// Exit quits without an exception: the line after it never runs.
	[Fact]
	public void ExitFromTheLobbyQuits()
	{
		const string exit = "tap " + P + "PopupAnim/ExitPopup(Clone)/Popup/BtnExit";
		var run = new PlayerRun();
		// RunClean fails on any logged exception. The trailing show never prints, so no ExitPopup
		// path appears and the exit code is 0.
		string output = run.RunClean(ToLobby, "key Escape", "wait 1", exit, "wait 1", "show");
		Assert.DoesNotContain("ExitPopup", output);
		Assert.Equal(0, run.ExitCode);

		// Through the game server, whose save answers an error: Exit waits for that answer, which keeps the save on the phone.
		using (var server = new StandInServer("GameServer.dll", WWWHeaderID.SAVE_MYINFO.ToString()))
		{
			var served = new PlayerRun();
			served.Env["CHOCO_CONFIG_SERVER_URL"] = server.Url + "/config";
			// The 60-second wait lets a choco regenerate, and it later reads as CoinText 1.
			served.Run(ToLobby, "wait 60", "key Escape", "wait 1", exit, "wait 2");
			// A second Run on the same PlayerRun keeps DataPath. So this start, from the title,
			// reads the save left on disk while the server still fails SAVE_MYINFO.
			Assert.Contains(Lobby + "MyInfoUI/Coin/CoinText: 1", served.Run("wait 3", TitleStart, "wait 8", "show", "quit"));
		}
	}

	[Fact]
	public void LastAndWholeRankingsListThePlayers()
	{
		// This opens the last ranking, shows it and closes it, then reaches the whole ranking
		// through Settings and shows again.
		string output = new PlayerRun().Run(ToLobby, "tap " + Lobby + "Buttons/LastRankingBtn", "wait 1", "show",
			"tap " + P + "PopupAnim/LastRankingPopup(Clone)/CloseBtn", "wait 1", "tap " + Lobby + "Buttons/SettingBtn", "wait 1",
			"tap " + Setting + "BtnRanking", "wait 1", "show");
		const string Last = P + "PopupAnim/LastRankingPopup(Clone)/LastRanking/ListControl/ListItem/";
		Assert.Contains(Last + "Item0/Texts/Score: 10", output);
		Assert.Contains(Last + "Item1/Texts/NickName: Friend998", output);
		string whole = LastShow(output);
		// Both popups are closed by the time of the last dump.
		Assert.DoesNotContain("LastRankingPopup", whole);
		Assert.DoesNotContain("SettingPopup", whole);
		Assert.Matches(@"WholeRanking/MyRank/RankText: 내 순위 : \d+위", whole);
		// An Item99 row means the whole ranking lists at least 100 entries, Item0 to Item99.
		Assert.Contains("WholeRanking/ListControl/ListItem/Item99/Texts/NickName: NickName99", whole);
	}

	[Fact]
	public void LogoutInTheSettingsGoesBackToTheTitle()
	{
		string output = new PlayerRun().Run(ToLobby, "tap " + Lobby + "Buttons/SettingBtn", "wait 1",
			"tap " + Setting + "BtnLogout", "wait 1", ConfirmYes, "wait 5", "show");
		Assert.Contains(P + "StartSceneUI(Clone)/StartBtn", output);
		// Logging out brings back the terms popup, as for a new player.
		Assert.Contains(ProvisionAccept, output);
		Assert.DoesNotContain("FriendSceneUI", output);
	}
}
