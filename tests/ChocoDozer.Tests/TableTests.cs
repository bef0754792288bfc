/*
 * Plays the game table through the player and checks the counters each show prints: chocos, level,
 * exp, score, cacao, heart gauge and shake. Scripts combine Drop, Gain and Trash with waits, and
 * each Texts array is read in the order of the script's shows. The local ToTable shows once before
 * closing the info page, so every first reading is the starting state. Tests that need a given
 * level or choco count run once, quit, edit the stored player and return with BackToTable.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static PlayerRun;

// Issue 5: the game table, played from the lobby's start button through the player.
public class TableTests
{
	const string UI = "GUI Parent(Clone)/UI Manager/GameSceneUI(Clone)/";
	const string HeartBtn = "tap " + UI + "HeartUI/HeartGaugeBtn";
	const string Popup = "GUI Parent(Clone)/UI Manager/PopupAnim/";
	const string Reward = Popup + "RewardPopup(Clone)/Reward/";

	/// <summary>
	/// Builds a touch of UnderGain with the named clone under Coins/Runtime, used below to score
	/// the bomb and the boxes.
	/// </summary>
	static string GainOf(string coin) { return "touch GameScene(Clone)/Colliders/UnderGain \"GameScene(Clone)/Coins/Runtime/" + coin + "(Clone)\""; }

	/// <summary>
	/// The extra show comes before InfoOk, so the info page is printed in that first show only.
	/// </summary>
	static readonly string[] ToTable = Lines(PlayerRun.ToTable, "show", InfoOk, "wait 1");

	[Fact]
	public void EnteringTheTableShowsItsTextsTheInfoPopupAndThirtyChocos()
	{
		// Two shows: the one in ToTable and this one.
		string output = new PlayerRun().RunClean(ToTable, "show", CountCoins(31));
		Assert.Equal(new[] { "50", "50" }, Texts(output, UI + "CoinUI/CoinText"));
		Assert.Equal(new[] { "LV.1", "LV.1" }, Texts(output, UI + "LevelUI/LevelText"));
		Assert.Equal(new[] { "0", "0" }, Texts(output, UI + "ScoreUI/ScoreText"));
		Assert.Equal(new[] { "0", "0" }, Texts(output, UI + "ChocoBoxUI/ChocoBoxText"));
		// the in-game ranking shows the player (first of two with the offline friend)
		Assert.Equal(new[] { "1", "1" }, Texts(output, UI + "RankCompUI/ImageMine(Clone)/Rank/RankText"));
		// the info page is in the first show only: its Ok closed it
		Assert.Single(Regex.Matches(output, Regex.Escape(Popup + "InfoPopup(Clone)/Info/BtnOk")));
		Assert.Equal(30, Coins(output, 31));
	}

	[Fact]
	public void EachDropCostsAChocoAndAddsACoinButNoMoreThanTwentyIn5_5Seconds()
	{
		// 21 drops 0.2 s apart fall within 5.5 s, so the 21st is refused: chocos go from 50 to 30,
		// not 29, and 30 + 20 = 50 coins are on the table.
		string output = new PlayerRun().RunClean(ToTable, Times(21, Drop, "wait 0.2"), "show", CountCoins(51));
		Assert.Equal(new[] { "50", "30" }, Texts(output, UI + "CoinUI/CoinText"));
		Assert.Equal(50, Coins(output, 51));
	}

	[Fact]
	public void WithNoChocosLeftAClickDropsNothing()
	{
		// Fifty drops spend every choco; the 51st leaves the counter at 0 and adds nothing, so the
		// table holds 30 + 50 = 80.
		string output = new PlayerRun().RunClean(ToTable, Times(50, Drop, "wait 0.3"), "show", Drop, "wait 0.3", "show", CountCoins(81));
		Assert.Equal(new[] { "50", "0", "0" }, Texts(output, UI + "CoinUI/CoinText"));
		Assert.Equal(80, Coins(output, 81));
	}

	[Fact]
	public void AChocoReachingUnderGainGivesScoreExpAndAChoco()
	{
		string output = new PlayerRun().RunClean(ToTable, Gain, "wait 1", "show");
		// One gain: score 0 to 10, exp 1 of 100 and chocos 50 to 51.
		Assert.Equal(new[] { "0", "10" }, Texts(output, UI + "ScoreUI/ScoreText"));
		Assert.Equal("1/100", Texts(output, UI + "LevelUI/LevelExpBar").Last());
		Assert.Equal(new[] { "50", "51" }, Texts(output, UI + "CoinUI/CoinText"));
		Assert.Contains("Effects/SpecialChocoEffect(Clone)", output);
	}

	[Fact]
	public void AChocoReachingUnderTrashRaisesTheHeartGauge()
	{
		string output = new PlayerRun().RunClean(ToTable, Trash, Trash, "wait 1", "show");
		// Each trash adds 1 to the gauge: 0 before, 2 after two trashes, and the score stays 0.
		Assert.Equal(new[] { "0", "2" }, Texts(output, UI + "HeartUI/HeartGaugeBtn/Gauge/GaugeText"));
		Assert.Equal(new[] { "0", "0" }, Texts(output, UI + "ScoreUI/ScoreText"));
	}

	[Fact]
	public void GainsLessThan0_6SecondsApartMakeAComboWithBonusExp()
	{
		// Gains 0.7 s apart make no combo (exp 2); gains 0.5 s apart do, so exp reaches 9: 2 + 2
		// for the gains plus a bonus of 5.
		string output = new PlayerRun().RunClean(ToTable, Gain, "wait 0.7", Gain, "wait 1", "show", Gain, "wait 0.5", Gain, "wait 1", "show");
		Assert.Equal(new[] { "2/100", "9/100" }, Texts(output, UI + "LevelUI/LevelExpBar").Skip(1));
		// The combo effect is printed after the reading of 9/100, in the last show.
		Assert.True(output.IndexOf("ChocoComboEffect(Clone)") > output.IndexOf("LevelExpBar: 9/100"));
	}

	// Ten Quadruple combos (four gains in 0.6 s) drop their bonus coins, each one of Shake ... Coin100Exp.
	[Fact]
	public void QuadrupleCombosKeepDroppingTheirBonusCoins()
	{
		string[] bonus = { "Shake", "Wall", "Coin25Exp", "Coin50Exp", "Coin75Exp", "Coin100Exp" };
		// Each round drops four chocos, then scores four gains at once; afterwards each bonus kind
		// is pushed into UnderTrash three times.
		string output = new PlayerRun().RunClean(ToTable, Times(10, Lines(Times(4, Drop, "wait 0.25"), Times(4, Gain), "wait 0.7")),
			bonus.SelectMany(c => Times(3, "touch GameScene(Clone)/Colliders/UnderTrash \"GameScene(Clone)/Coins/Runtime/" + c + "(Clone)\"")));
		Assert.True(Coins(output, 18) >= 2);
	}

	[Fact]
	public void HundredExpLevelsUpWithACacaoAndAFullChocoJar()
	{
		// The 6 s pause keeps the next 20 drops clear of the 5.5 s limit. Two rounds of five gains
		// add 45 exp each, so exp is 90 at the first show, and chocos are 50 - 40 + 10 = 20; five
		// more gains cross 100.
		string output = new PlayerRun().RunClean(ToTable, Times(20, Drop, "wait 0.2"), "wait 6", Times(20, Drop, "wait 0.2"),
			Times(2, Lines(Times(5, Gain), "wait 1")), "show", Times(5, Gain), "wait 1", "show", "wait 4", "show");
		// Four readings, counting the show in ToTable.
		Assert.Equal(new[] { "LV.1", "LV.1", "LV.2", "LV.2" }, Texts(output, UI + "LevelUI/LevelText"));
		Assert.Equal("90/100", Texts(output, UI + "LevelUI/LevelExpBar")[1]);
		// The show just after the level-up is skipped; after the 4 s wait, cacao is 1 and the jar
		// is back at 50.
		Assert.Equal(new[] { "0", "0", "1" }, Texts(output, UI + "CacaoUI/CacaoText").Where((t, i) => i != 2));
		Assert.Equal(new[] { "50", "20", "50" }, Texts(output, UI + "CoinUI/CoinText").Where((t, i) => i != 2));
		Assert.Contains("Effects/LevelUpEffect(Clone)", output);
		Assert.Contains("Effects/SpecialCoinEffect(Clone)", output);
	}

	[Fact]
	public void HeartTimeFromAFortyPercentGaugeGivesFreeDropsUntilItsCountdownEnds()
	{
		// The first HeartBtn tap at gauge 0 is refused; 40 trashes raise the gauge to 40, the
		// second tap starts heart time, and the drop in it costs nothing, so chocos stay at 30.
		string output = new PlayerRun().RunClean(ToTable, HeartBtn, Times(20, Drop, "wait 0.2"), Times(40, Trash), "wait 1", "show",
			HeartBtn, "wait 2", Drop, "wait 0.5", "show", "wait 30", "show", CountCoins(12));
		Assert.Contains("tap: no control took the tap at " + UI + "HeartUI/HeartGaugeBtn", output);
		Assert.Equal(new[] { "0", "40", "40", "0" }, Texts(output, UI + "HeartUI/HeartGaugeBtn/Gauge/GaugeText"));
		// Only the show taken during heart time prints the countdown; after 30 s more it is gone.
		Assert.Single(Texts(output, UI + "HeartTimeUI/Time/TimeText"));
		Assert.Equal(new[] { "50", "30", "30", "30" }, Texts(output, UI + "CoinUI/CoinText"));
		Assert.Equal(11, Coins(output, 12));
	}

	[Fact]
	public void TheShakeItemCostsOneShake()
	{
		string output = new PlayerRun().RunClean(ToTable, "tap " + UI + "ShakeUI/ShakeBtn", "wait 0.5", "show");
		Assert.Equal(new[] { "3", "2" }, Texts(output, UI + "ShakeUI/ShakeText"));
		Assert.Contains("Effects/SpecialCoinEffect(Clone)", output);
	}

	[Fact]
	public void AChocoRegeneratesEachMinuteUpToTheJarSize()
	{
		string output = new PlayerRun().RunClean(ToTable, Drop, "wait 0.5", "show", "wait 60", "show");
		// One drop takes chocos from 50 to 49; a minute later the jar is full again.
		Assert.Equal(new[] { "50", "49", "50" }, Texts(output, UI + "CoinUI/CoinText"));
		// One show prints the regeneration timer, and its text starts with a colon.
		Assert.StartsWith(":", Texts(output, UI + "CoinUI/CoinTimeText").Single());
	}

	[Fact]
	public void AtLevel50TheTimeBombDropsCountsDownAndDefusingItPaysItsSecondsLeft()
	{
		var run = new PlayerRun();
		run.RunClean(ToTable, "pause", "quit");
		// One exp short of level 50, so the Gain below crosses it.
		run.EditPlayer(p => { p.Level = 49; p.Exp = p.GetMaxExp(49) - 1; });
		// The level-up's popups (level event, help pages) hold the bomb's 60 s until Escape closes them; then 5 s run.
		string output = run.RunClean(BackToTable, "key Escape", "wait 1", Gain, "wait 10", "key Escape", "wait 5", "show", GainOf("Bomb"), "show", "wait 0.5", "show");
		// The reward message and its Choco x line must be adjacent; the group captures the number.
		Match defuse = Regex.Match(output, Regex.Escape(Reward + "Message: Defuse the Time Bomb!!") + "\\r?\\n" + Regex.Escape(Reward + "Gift/Text: Choco x ") + "(\\d+)");
		Assert.True(defuse.Success);
		int chocos = int.Parse(defuse.Groups[1].Value);
		// The bomb's seconds left after the popups are closed and the 5 s wait.
		Assert.InRange(chocos, 45, 59);
		// the choco counter rises by the reward in the touch's frame (plus any reward a closed popup paid without updating it)
		int[] coins = Texts(output, UI + "CoinUI/CoinText").Select(int.Parse).ToArray();
		// Length-3 is the show before the touch and Length-2 the show right after it.
		Assert.True(coins[coins.Length - 2] - coins[coins.Length - 3] >= chocos);
		// its clock played looping and was stopped when it was scored
		string[] clock = Regex.Matches(output, "AudioSource: (play|stop) Clock0.*").Select(m => m.Value.TrimEnd('\r')).ToArray();
		Assert.Equal("AudioSource: play Clock01 (loop)", clock[0]);
		Assert.StartsWith("AudioSource: stop", clock.Last());
	}

	// Level 9's reward adds ten boxes to those held and opens one.
	[Fact]
	public void LevellingUpFromLevel9AddsTenChocoBoxes()
	{
		var run = new PlayerRun();
		run.RunClean(ToTable, "pause", "quit");
		// One exp short of level 10 with 15 boxes; the saved player is read back after the
		// level-up and quit.
		run.EditPlayer(p => { p.Level = 9; p.Exp = p.GetMaxExp(9) - 1; p.ChocoBox = 15; });
		run.RunClean(BackToTable, "key Escape", "wait 1", Gain, "wait 5", "pause", "quit");
		var saved = new PlayerData();
		PlayerDataSerializer.DoJsonDeserialize(saved, run.ReadSave("playerdata_*"));
		Assert.Equal(15 + 10 - 1, saved.ChocoBox);
	}

	[Fact]
	public void ByThe1000thDropThePityCounterHasDroppedOneChocoBoxWhichOpensOnScoring()
	{
		var run = new PlayerRun();
		run.RunClean(ToTable, "pause", "quit");
		// 1000 chocos pay for fifty rounds of 20 drops; each round's 2 s pause brings it to 6 s,
		// past the 5.5 s limit.
		run.EditPlayer(p => p.Coin = 1000);
		// A box is tried each 100th drop with a chance of 10%, +10% a miss: the 10th try can't miss. None more while one is on the table.
		string output = run.RunClean(BackToTable, Times(50, Lines(Times(20, Drop, "wait 0.2"), "wait 2")), GainOf("Box"), GainOf("Box1"), "wait 1", "show");
		Assert.Single(Regex.Matches(output, NoCoinLeft));
		Assert.Contains("Effects/ChocoBoxOpenEffect(Clone)", output);
	}

	[Fact]
	public void AfterQuitANewStartBringsBackTheLevelChocosAndLayout()
	{
		var run = new PlayerRun();
		// Three drops and two separate gains: 50 - 3 + 2 = 49 chocos, score 20 and exp 2; 30 + 3 -
		// 2 = 31 coins on the table.
		run.RunClean(ToTable, Times(3, Drop, "wait 0.3"), Times(2, Gain, "wait 0.7"), "quit");
		string output = run.RunClean(BackToTable, "show", CountCoins(32));
		Assert.Equal("49", Texts(output, UI + "CoinUI/CoinText").Single());
		Assert.Equal("20", Texts(output, UI + "ScoreUI/ScoreText").Single());
		Assert.Equal("2/100", Texts(output, UI + "LevelUI/LevelExpBar").Single());
		Assert.Equal(31, Coins(output, 32));
	}

	[Fact]
	public void PauseAndResumeGoOnAndEscapesExitPopupClosesOrQuits()
	{
		const string exitPopup = "GUI Parent(Clone)/UI Manager/PopupAnim/ExitPopup(Clone)/";
		var run = new PlayerRun();
		// Two drops around pause and resume cost 2 chocos (50 to 48). Escape opens the exit popup
		// and CloseBtn closes it; a second Escape's BtnExit quits, so the last show prints
		// nothing.
		string output = run.RunClean(ToTable, Drop, "wait 0.3", "pause", "resume", Drop, "wait 0.3", "key Escape", "wait 0.5", "show",
			"tap " + exitPopup + "CloseBtn", "wait 0.5", "show", "key Escape", "wait 0.5", "tap " + exitPopup + "Popup/BtnExit", "wait 0.5", "show");
		Assert.Equal(new[] { "50", "48", "48" }, Texts(output, UI + "CoinUI/CoinText"));
		Assert.Single(Regex.Matches(output, Regex.Escape(exitPopup + "Popup/BtnExit")));
		Assert.Equal(0, run.ExitCode);
	}
}
