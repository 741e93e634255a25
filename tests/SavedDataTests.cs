/*
 * Writes each saved property through SavedProperties and reads it back by key. The tests also
 * cover the lives cap, a star total limited to the progression, and world states that follow the
 * unlock slots filled.
 */
using UnityEngine;
using Xunit;

public class SavedDataTests : GameTest
{
	[Fact]
	public void SavedDataIsKeptByKey()
	{
		SavedProperties.SetProgression(3);
		SavedProperties.SaveScore(2, 4200);
		SavedProperties.SetRemainingLife(2);
		SavedProperties.AddCredits(30);
		// Credits add up: 30 + 5 = 35.
		SavedProperties.AddCredits(5);
		SavedProperties.AddStock(2, Spell.SpellType.HOMING);
		SavedProperties.SetPlayerUsingFacebook(true);
		SavedProperties.AddNbGhostsCaptured(12);
		// Ghosts captured go 12 - 2 = 10.
		SavedProperties.RemoveNbGhostsCaptured(2);
		// Clearing to Level_002 makes it the current level, so its stars, two of three set, are
		// read back for level 2.
		Host.Clear("Level_002");
		SavedProperties.SetStarInCurrentLevel(true, false, true);

		Assert.Equal(3, SavedProperties.GetProgression());
		Assert.Equal(4200, SavedProperties.GetScore(2));
		Assert.Equal(2, SavedProperties.GetRemainingLife());
		Assert.Equal(35, SavedProperties.GetCredits());
		Assert.Equal(2, SavedProperties.GetStock(Spell.SpellType.HOMING));
		Assert.True(SavedProperties.isPlayerUsingFacebook());
		Assert.Equal(10, SavedProperties.GetNbGhostsCaptured());
		Assert.Equal(2, SavedProperties.GetStarsInLevel(2));
	}

	[Fact]
	public void LivesAreCappedAtFive()
	{
		SavedProperties.SetRemainingLife(9);
		Assert.Equal(SavedProperties.MAX_NB_LIFE, SavedProperties.GetRemainingLife());
		// 9 is capped at MAX_NB_LIFE. Increasing at 5 stays at 5, and increasing at 4 reaches 5.
		SavedProperties.IncreaseRemainingLife();
		Assert.Equal(5, SavedProperties.GetRemainingLife());
		SavedProperties.SetRemainingLife(4);
		SavedProperties.IncreaseRemainingLife();
		Assert.Equal(5, SavedProperties.GetRemainingLife());
	}

	[Fact]
	public void StarTotalCountsLevelsUpToTheProgression()
	{
		PlayerPrefs.SetInt("Level_001_stars_1", 1);
		PlayerPrefs.SetInt("Level_002_stars_2", 1);
		PlayerPrefs.SetInt("Level_002_stars_3", 1);
		PlayerPrefs.SetInt("Level_005_stars_1", 1);
		SavedProperties.SetProgression(2);
		// Progression 2 counts level 1's one star and level 2's two, making 3, and ignores level
		// 5. Progression 0 counts nothing.
		Assert.Equal(3, SavedProperties.GetNbTotalStars());
		SavedProperties.SetProgression(0);
		Assert.Equal(0, SavedProperties.GetNbTotalStars());
	}

	[Fact]
	public void WorldStateFollowsTheFilledSlots()
	{
		Assert.Equal(SavedProperties.WorldState.LOCK, SavedProperties.GetUnlockWorld(2));
		SavedProperties.SetIdWorldUnlock(2, 0, "a");
		// With no slots world 2 is LOCK, with one it is VOTE_1 and with two VOTE_2, while buying
		// world 3 makes it UNLOCK.
		Assert.Equal(SavedProperties.WorldState.VOTE_1, SavedProperties.GetUnlockWorld(2));
		SavedProperties.SetIdWorldUnlock(2, 1, "b");
		Assert.Equal(SavedProperties.WorldState.VOTE_2, SavedProperties.GetUnlockWorld(2));
		SavedProperties.SetWorldBought(3);
		Assert.Equal(SavedProperties.WorldState.UNLOCK, SavedProperties.GetUnlockWorld(3));
		// With none added, DEFAULT stock reads 100.
		Assert.Equal(100, SavedProperties.GetStock(Spell.SpellType.DEFAULT));
	}
}
