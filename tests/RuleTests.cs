/*
 * Checks the game's scoring, progress, timer and unlock rules by playing levels through the
 * helpers of Play. StartLevel picks a car and runs a scene, and WinAt ends the level as won at a
 * chosen timer reading. Results are then read back from PlayerPrefs, from the GUI that was drawn,
 * or from the engine's logged lines. A scene maps to a level index by subtracting four, so scene 4
 * writes keys ending in 0 and scene 9 writes keys ending in 5. A key that was never written reads
 * as -99.
 */
using UnityEngine;
using Xunit;

/// <summary>The scoring, progress, coin, timer and unlock rules under the scenes.</summary>
public class RuleTests : Play
{
	[Theory]
	[InlineData(4, 1730)]
	[InlineData(9, 6980)]
	public void ScoreTakesTheLivesBonusFromTheSixthLevelOn(int scene, int cash)
	{
		StartLevel(scene);
		PlayerPrefs.SetInt("carscore", 40);
		WinAt(10);
		Assert.Equal(cash, Int("cash_level" + (scene - 4)));
	}

	[Theory]
	[InlineData(15, 3)]
	[InlineData(16, 2)]
	[InlineData(22, 2)]
	[InlineData(23, 1)]
	public void StarsFollowTheTimeBands(int seconds, int stars)
	{
		StartLevel(4);
		WinAt(seconds);
		Assert.True(Shows("label: Stars " + stars));
		Assert.Equal(stars, Int("level_star0"));
	}

	[Fact]
	public void StarsBoxTierAndBestTimeNeverGoDown()
	{
		PlayerPrefs.SetInt("level_star5", 3);
		PlayerPrefs.SetInt("box_level5", 2);
		PlayerPrefs.SetInt("time_level5", 5);
		PlayerPrefs.SetInt("coins", 7);
		StartLevel(9);
		Do("wait 5", "axis Vertical 1", "wait 3.5", "axis Vertical 0");
		Assert.Null(Find("Coin"));
		WinAt(100);
		// At 100 seconds the time bands give fewer stars than the preset 3 and a later time than
		// the preset 5, yet every preset value is kept.
		Assert.Equal(new[] { 3, 2, 5, 7 }, new[] { Int("level_star5"), Int("box_level5"), Int("time_level5"), Int("coins") });
	}

	[Theory]
	[InlineData(1, 2)]
	[InlineData(5, 5)]
	public void NextLevelUnlocksOnlyFromTheFurthestLevel(int levels, int after)
	{
		PlayerPrefs.SetInt("levels", levels);
		StartLevel(4);
		WinAt(10);
		Assert.Equal(after, Int("levels"));
	}

	[Fact]
	public void NoCoinNoBox()
	{
		StartLevel(9);
		WinAt(10);
		Assert.Equal(-99, Int("box_level5"));
		Assert.Equal(-99, Int("coins"));
	}

	[Theory]
	[InlineData(8, 60)]
	[InlineData(9, 70)]
	[InlineData(16, 90)]
	public void TimerLengthFollowsTheSceneRange(int scene, int seconds)
	{
		StartLevel(scene);
		// Frames run until the game ends, capped at 3000 frames, so the timer then holds the
		// scene's full length.
		for (int frame = 0; frame < 3000 && !GamePlayScript.isGameOver; frame++) Engine.Frame();
		Assert.Equal(seconds, Timer().GetElapsedTime());
	}

	[Fact]
	public void CoinIsHiddenOnceTheBoxIsFull()
	{
		PlayerPrefs.SetInt("box_level5", 3);
		StartLevel(9);
		Assert.Null(Find("Coin"));
	}

	[Fact]
	public void GameTimerLeavesOutPausesAndFiresTimeUpOnce()
	{
		StartLevel(4);
		Do("wait 5", "press Pause", "wait 10", "press Resume");
		Assert.InRange(Timer().GetElapsedTime(), 1, 2);
		Do("wait 130");
		// The time-up has passed by now, and Vibrate must be logged exactly once.
		Assert.Equal(1, Count("Vibrate"));
	}

	[Fact]
	public void NoCarOfferedWhenNoneIsAffordableOrAllAreUnlocked()
	{
		Assert.Equal(string.Empty, CarSelectionSceneScript.checkCarUnlock(2499, 1000));
		for (int car = 2; car <= 5; car++) PlayerPrefs.SetInt("car" + car, 1);
		Assert.Equal(string.Empty, CarSelectionSceneScript.checkCarUnlock(100000, 1000));
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(-1, -1)]
	public void LeavingALevelCountsTowardTheRatingPrompt(int before, int after)
	{
		PlayerPrefs.SetInt("rateus", before);
		StartLevel(4);
		Do("wait 5", "press Pause", "press Main Menu", "press Yes");
		Assert.Equal(after, Int("rateus"));
	}
}
