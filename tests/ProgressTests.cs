/*
 * Checks ThemeLevelManager's save rules on their own, with no menu: opening levels, finishing a
 * theme, ending the game, keeping stars, and paging. Tests that read level lists call init first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The progress rules of ThemeLevelManager that every menu and level job rests on.</summary>
public class ProgressTests
{
	public ProgressTests() { Play.Fresh(); }

	[Fact]
	public void AFreshSaveOpensOnlyTheFirstThemeAndItsFirstLevel()
	{
		ThemeLevelManager.init(false);
		Assert.True(ThemeLevelManager.GetThemeStatus(0));
		Assert.False(ThemeLevelManager.GetThemeStatus(1));
		Assert.True(ThemeLevelManager.GetAllLevels(0)[0].unlocked);
		Assert.False(ThemeLevelManager.GetAllLevels(0)[1].unlocked);
	}

	[Fact]
	public void FinishingTheLastLevelOfAThemeOpensTheNextThemeAndItsFirstLevel()
	{
		ThemeLevelManager.init(false);
		// Level 23 is the last of theme 0's 24 levels. The result marks the theme as ended and
		// points at theme 1 level 0, which is now open.
		var next = ThemeLevelManager.UnlockNextLevel(0, 23);
		Assert.Equal(1, next["word_ended"]);
		Assert.Equal(1, next["themeid"]);
		Assert.Equal(0, next["levelid"]);
		Assert.True(ThemeLevelManager.GetThemeStatus(1));
		Assert.True(ThemeLevelManager.GetAllLevels(1)[0].unlocked);
	}

	[Fact]
	public void UnlockNextLevelByThemeOpensTheLevelAfterTheLastOpenOne()
	{
		ThemeLevelManager.init(false);
		ThemeLevelManager.UnlockNextLevel(0);
		Assert.True(ThemeLevelManager.GetAllLevels(0)[1].unlocked);
	}

	[Fact]
	public void InitWithIndexesKeepsThemOverTheSavedOnes()
	{
		ThemeLevelManager.init(1, 5);
		Assert.Equal(1, ThemeLevelManager.themeIndex);
		Assert.Equal(5, ThemeLevelManager.levelIndex);
	}

	[Fact]
	public void FinishingTheLastLevelOfTheLastThemeEndsTheGame()
	{
		ThemeLevelManager.init(false);
		// Theme 2 ends at level 19, so asking for the level after it reports that the game has
		// ended.
		Assert.Equal(1, ThemeLevelManager.GetNextLevel(2, 19)["game_ended"]);
	}

	[Fact]
	public void SetStarNeverLowersASavedCount()
	{
		// Three stars are saved first and then one; the lower count is ignored.
		ThemeLevelManager.setStar(0, 4, 3);
		ThemeLevelManager.setStar(0, 4, 1);
		Assert.Equal(3, ThemeLevelManager.getStar(0, 4));
	}

	[Fact]
	public void TheLastPageOfLevelsIsShort()
	{
		ThemeLevelManager.init(false);
		// Pages are 1-based with eight levels each. Page 3 of theme 2 starts at level 16, and
		// theme 2's 20 levels leave only 16 to 19.
		var page = ThemeLevelManager.getLevelsWithPageNumber(2, 3);
		Assert.Equal(new[] { 16, 17, 18, 19 }, page.Select(l => l.levelId).ToArray());
	}
}
