/*
 * Checks that the difficulty counter stays within 0 and max, and that the level maps the counter's
 * share of max through the chosen easing curve onto a range.
 */
using UnityEngine;
using Xunit;

public class DifficultyManagerTests
{
	[Fact]
	public void CounterStaysWithinZeroAndMaxAndTheLevelFollowsTheCurve()
	{
		DifficultyManager diff = new DifficultyManager();
		diff.max = 10;
		diff.AddDifficulty(25);
		Assert.Equal(10, diff.counter);
		diff.AddDifficulty(-40);
		Assert.Equal(0, diff.counter);

		diff.AddDifficulty(5);
		// Counter 5 of max 10 is halfway. Linear gives 15 between 10 and 20, easeInQuad gives 10 +
		// 10 * 0.25 = 12.5, and easeOutQuad gives 10 + 10 * 0.75 = 17.5.
		Assert.Equal(15, diff.GetDiffLevel(10, 20), 3);
		diff.SetDifficultyCurve(LeanTweenType.easeInQuad);
		Assert.Equal(12.5f, diff.GetDiffLevel(new Vector2(10, 20)), 3);
		diff.SetDifficultyCurve(LeanTweenType.easeOutQuad);
		Assert.Equal(17.5f, diff.GetDiffLevel(10, 20), 3);
		diff.SetDifficultyCurve(LeanTweenType.easeOutCirc);
		Assert.Equal(10 + 10 * Mathf.Sqrt(0.75f), diff.GetDiffLevel(10, 20), 3);
	}

	[Fact]
	public void SetDifficultySkipsTheClampButTheLevelIsClampedAndAnUnknownCurveGivesZero()
	{
		DifficultyManager diff = new DifficultyManager();
		diff.SetDifficulty(3);
		Assert.Equal(3, diff.counter);
		// A counter of 3 is not clamped by SetDifficulty, yet the level with default bounds still
		// comes out at 1.
		Assert.Equal(1, diff.GetDiffLevel(), 3);
		diff.SetDifficultyCurve(LeanTweenType.notUsed);
		Assert.Equal(0, diff.GetDiffLevel(5, 9));
	}
}
