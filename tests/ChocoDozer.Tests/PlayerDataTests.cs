/*
 * Tests PlayerData in-process, without starting the player. One test round-trips the data through
 * PlayerDataSerializer's JSON. Another fills and uses collections to raise the choco maximum and
 * shorten regeneration. A third traces how a three-item collection set completes and is spent.
 */
using Xunit;

public class PlayerDataTests
{
	[Fact]
	public void SerializedPlayerDataReadsBackTheSame()
	{
		var saved = new PlayerData();
		saved.Level = 12;
		saved.Exp = 7000;
		saved.Coin = 33;
		saved.Cacao = 4;
		saved.SetCollection(CollectionType.Donut, CollectionItemType.B, 2);
		saved.AddThemeItem(ThemeType.Castle, 2);
		saved.SetUsedThemeItem(ThemeType.Castle, 2);
		saved.SetMission((int)Mission.ChocoGet, 5);

		var read = new PlayerData();
		// The saved data is serialized and read into a fresh instance, so every asserted value
		// must survive the JSON.
		PlayerDataSerializer.DoJsonDeserialize(read, PlayerDataSerializer.DoJsonSerialize(saved));

		Assert.Equal(12, read.Level);
		Assert.Equal(7000, read.Exp);
		Assert.Equal(33, read.Coin);
		Assert.Equal(4, read.Cacao);
		Assert.Equal(2, read.GetCollectionItemCount(CollectionType.Donut, CollectionItemType.B));
		Assert.True(read.HasThemeItem(ThemeType.Castle, 2));
		Assert.Equal(2, read.GetUsedThemeItem(ThemeType.Castle));
		Assert.Equal(5, read.Missions[(int)Mission.ChocoGet].m_Score);
	}

	[Fact]
	public void ChocoMaximumAndRegenerationFollowTheCollectionGrades()
	{
		var p = new PlayerData();
		// These baselines are taken before any collection is filled.
		int max = p.CheckCoinMax();
		float regen = p.CheckCoinRegenTime();
		// Every item type below Max gets one of each in the two collections, so both sets are
		// complete and using them succeeds.
		for (int i = 0; i < (int)CollectionItemType.Max; i++)
		{
			p.SetCollection(CollectionType.Chocochip, (CollectionItemType)i, 1);
			p.SetCollection(CollectionType.HeartChoco, (CollectionItemType)i, 1);
		}
		Assert.True(p.UseCollection(CollectionType.Chocochip));
		Assert.True(p.UseCollection(CollectionType.HeartChoco));
		Assert.True(p.CheckCoinMax() > max);
		Assert.True(p.CheckCoinRegenTime() < regen);
	}

	[Fact]
	public void TheThirdItemCompletesASetAndUsingItSpendsOne()
	{
		var p = new PlayerData();
		Assert.False(p.AddCollection(CollectionType.Donut, CollectionItemType.A, 1));
		Assert.False(p.AddCollection(CollectionType.Donut, CollectionItemType.B, 1));
		Assert.False(p.UseCollection(CollectionType.Donut));
		// A and B alone leave the set incomplete and using it fails. C completes it and gives
		// true, and a second C gives false because the set was already complete. Using it then
		// spends one of each: A goes from 1 to 0 and C from 2 to 1.
		Assert.True(p.AddCollection(CollectionType.Donut, CollectionItemType.C, 1));
		Assert.False(p.AddCollection(CollectionType.Donut, CollectionItemType.C, 1));
		Assert.True(p.UseCollection(CollectionType.Donut));
		Assert.Equal(0, p.GetCollectionItemCount(CollectionType.Donut, CollectionItemType.A));
		Assert.Equal(1, p.GetCollectionItemCount(CollectionType.Donut, CollectionItemType.C));
		Assert.Equal(2, p.GetCollectionGrade(CollectionType.Donut, 1));
	}
}
