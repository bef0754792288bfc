/*
 * Plays scripted input through the player and checks what each "show" prints for the table's
 * popups. Each test builds one script from shared pieces (ToTable, ToLevel2, Gain, Drop, Trash,
 * Times, Lines) and the path constants below. It then asserts on the texts found under given
 * paths, often comparing readings from different shows. Some tests first run to a quit, edit the
 * stored player or the saved table layout, and start again with BackToTable, so the popup under
 * test is reached quickly.
 */
using System.Linq;
using Xunit;
using static PlayerRun;

// Issue 6: the table's popups (help, reward, missions, collection book, review and level events), played through the player.
public class PopupTests
{
	const string UI = "GUI Parent(Clone)/UI Manager/";
	const string Popup = UI + "PopupAnim/";
	const string Game = UI + "GameSceneUI(Clone)/";
	/// <summary>
	/// A whole tap command, so it can stand in a script as it is; it closes the reward popup that
	/// missions and events open.
	/// </summary>
	const string RewardOk = "tap " + Popup + "RewardPopup(Clone)/Reward/BtnOk";

	// Five quick gains make an Excellent combo: 5 + 40 exp. Drops refill the table; help pages and mission rewards are closed.
	static readonly string[] ComboRound = Lines(Times(5, Drop, "wait 0.25"), Times(5, Gain), "wait 0.7", "tap " + Popup + "HelpPopup(Clone)/CloseBtn", RewardOk);

	[Fact]
	public void TheThirdTrashedChocoShowsTheHowToPlayPage()
	{
		// Two trashes come before the first show and a third before the second; BtnOk is tapped
		// before the third show.
		string output = new PlayerRun().RunClean(ToTable, "key Escape", "wait 1", Trash, Trash, "wait 1", "show", Trash, "wait 1", "show",
			"tap " + Popup + "HelpPopup(Clone)/Help/BtnOk", "wait 1", "show");
		// One help title across the three shows: it is absent after two trashes and closed again
		// after BtnOk.
		Assert.Equal(new[] { "Help : CoinHowto" }, Texts(output, Popup + "HelpPopup(Clone)/Help/Title"));
		Assert.Equal(3, Texts(output, Game + "CoinUI/CoinText").Length);
		// The help title must be printed after the last gauge reading of 2, so the page opens only
		// on the third trash.
		Assert.True(output.IndexOf("Help : CoinHowto") > output.LastIndexOf(Game + "HeartUI/HeartGaugeBtn/Gauge/GaugeText: 2"));
	}

	[Fact]
	public void ACompletedMissionShowsItsRewardAlreadyPaidAndTheListShowsTheNextGrade()
	{
		// ToLevel2 completes the first mission, so the reward popup is open at the first show;
		// after RewardOk the mission list is opened and shown.
		string output = new PlayerRun().RunClean(ToTable, ToLevel2, "show", RewardOk, "wait 1", "show",
			"tap " + Game + "MenuButtons/Mission", "wait 1", "show");
		Assert.Contains(Popup + "RewardPopup(Clone)/Reward/Title: Mission Complete!", output);
		Assert.Contains(Popup + "RewardPopup(Clone)/Reward/Message: Level up 1 Complete.", output);
		Assert.Contains(Popup + "RewardPopup(Clone)/Reward/Gift/Text: Choco x 10", output);
		string[] coins = Texts(output, Game + "CoinUI/CoinText");
		// The third-to-last and second-to-last readings are equal: the reward's 10 chocos were
		// already counted while its popup was open, so closing it adds nothing.
		Assert.Equal(coins[coins.Length - 3], coins[coins.Length - 2]);
		// The level-up mission moves on to grade 2 while the score mission stays at grade 1.
		Assert.Contains(Popup + "MissionPopup(Clone)/Mission/Mission00/Text: Grade 2 : Level up 0 Complete.", output);
		Assert.Contains(Popup + "MissionPopup(Clone)/Mission/Mission02/Text: Grade 1 : Score choco 15 Complete.", output);
	}

	// Ten combos complete the combo mission: its 10 chocos are on the counter at once (50 + 20 gained + 10).
	[Fact]
	public void AMissionRewardShowsOnTheChocoCounterAtOnce()
	{
		string output = new PlayerRun().RunClean(ToTable, "key Escape", "wait 1", Times(10, Gain, Gain, "wait 0.7"), "wait 3", "show");
		Assert.Contains(Popup + "RewardPopup(Clone)/Reward/Title: Mission Complete!", output);
		// Only one show is run, and 80 is read there after the reward popup has appeared.
		Assert.Equal("80", Texts(output, Game + "CoinUI/CoinText").Single());
	}

	[Fact]
	public void AtLevel7TheReviewsYesGivesThreeCacaoOnce()
	{
		string review = Popup + "ReviewPopup(Clone)/Review/";
		// The two RewardOk taps close the rewards queued ahead of the review popup; after BtnYes
		// its reward is closed, then one more show checks that nothing is paid twice.
		string output = new PlayerRun().RunClean(ToTable, "key Escape", "wait 1", Times(48, ComboRound), "wait 6", RewardOk, RewardOk, "show",
			"tap " + review + "BtnYes", "wait 1", "show", RewardOk, "wait 1", "show", RewardOk, "wait 1", "show");
		Assert.Equal("LV.7", Texts(output, Game + "LevelUI/LevelText").Last());
		// BtnYes is printed in the first show only: tapping it closes the review popup.
		Assert.Single(Texts(output, review + "BtnYes"));
		Assert.Contains(Popup + "RewardPopup(Clone)/Reward/Message: Review Event!", output);
		Assert.Contains(Popup + "RewardPopup(Clone)/Reward/Gift/Text: Cacao x 3", output);
		int[] cacao = Texts(output, Game + "CacaoUI/CacaoText").Select(int.Parse).ToArray();
		// Cacao stays at the first reading until Yes, then rises by exactly 3 and stays there
		// after the last RewardOk.
		Assert.Equal(new[] { cacao[0], cacao[0], cacao[0] + 3, cacao[0] + 3 }, cacao);
	}

	[Fact]
	public void TheBookListsThePickedUpItemAndUsingTheSetSpendsItAndDropsItsChocos()
	{
		var run = new PlayerRun();
		run.RunClean(ToTable, "key Escape", "wait 1", "pause", "quit");
		// The player owns A and B of the heart set, so picking up C completes it.
		run.EditPlayer(p => { p.SetCollection(CollectionType.HeartChoco, CollectionItemType.A, 1); p.SetCollection(CollectionType.HeartChoco, CollectionItemType.B, 1); });
		run.EditSave("ChocodozerData_*", data =>
		{
			InGameData layout = InGameDataSerializer.DoJsonDeserialize(data);
			var item = new InGameData.CollectionData { m_Type = CollectionType.HeartChoco, m_ItemType = CollectionItemType.C, m_RotW = 1 };
			// Take(m_CollCount) keeps only the used entries before appending, so the new item
			// lands at index m_CollCount and the count is raised to match.
			layout.m_CollData = layout.m_CollData.Take(layout.m_CollCount).Append(item).ToArray();
			layout.m_CollCount++;
			return InGameDataSerializer.DoJsonSerialize(layout);
		});

		string book = Popup + "CollectionPopup(Clone)/Collection/HeartChoco/";
		// Touching C into UnderGain picks it up; the help and reward popups that follow are
		// closed, then the book is shown before and after UseBtn.
		string output = run.RunClean(BackToTable, "key Escape", "wait 1",
			"touch GameScene(Clone)/Colliders/UnderGain \"GameScene(Clone)/Collections/Runtime/C(Clone)\"", "wait 3",
			"tap " + Popup + "HelpPopup(Clone)/Help/BtnOk", RewardOk, "wait 1",
			"tap " + Game + "MenuButtons/Collection", "wait 1", "show", "tap " + book + "UseBtn", "wait 5",
			"tap " + Game + "MenuButtons/Collection", "wait 1", "show", CountCoins(41));
		// One of each before Use, none after: using the set spends all three.
		Assert.Equal(new[] { "Heart Chocolate   A 1  B 1  C 1", "Heart Chocolate   A 0  B 0  C 0" }, Texts(output, book + "Name"));
		// UseBtn is printed only while the set is complete.
		Assert.Single(Texts(output, book + "UseBtn"));
		// the table's 30 saved coins and the set's shower of 8 (CollectionEffector): 38 coins to trash
		Assert.Equal(30 + 8, Coins(output, 41));
	}

	[Fact]
	public void AtLevel50TheLevelEventsYesShowsItsHundredChocoReward()
	{
		// A first level-up shows the mission help once, so that its DestroyAllPopup can't close the level popup later.
		var run = new PlayerRun();
		run.RunClean(ToTable, ToLevel2, "pause", "quit");
		// One exp short of level 50, so the single Gain below crosses it.
		run.EditPlayer(p => { p.Level = 49; p.Exp = p.GetMaxExp(49) - 1; });
		// The 4.2 s wait lets the level popup open before the show; BtnYes then opens its reward.
		string output = run.Run(BackToTable, "key Escape", "wait 1",
			Gain, "wait 4.2", "show", "tap " + Popup + "LevelPopup(Clone)/Level/BtnYes", "wait 1", "show");
		Assert.Contains(Popup + "LevelPopup(Clone)/Level/Message: Level 50 reached!", output);
		Assert.Contains(Popup + "RewardPopup(Clone)/Reward/Message: Level Event!", output);
		Assert.Contains(Popup + "RewardPopup(Clone)/Reward/Gift/Text: Choco x 100", output);
	}
}
