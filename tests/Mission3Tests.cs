/*
 * Drives mission 3 scenes frame by frame and checks spotlight bursts, ring-size scoring, misses,
 * round ends and the story target. Helpers wait until a running spotlight is on the stage, then
 * tap its screen point either at once or when its outer ring has shrunk to about the inner one's
 * scale. Vibrations and spotlight activations are measured by counting exact log lines. Each test
 * loads a scene with Play.Scene and runs game time before acting, so the objects the scene builds
 * exist when they are looked up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Mission3Tests
{
	/// <summary>
	/// Casts the untyped array from FindObjectsOfType, so it holds parked and running spotlights
	/// alike.
	/// </summary>
	static Spotlight[] Spots() { return (Spotlight[])Object.FindObjectsOfType(typeof(Spotlight)); }

	/// <summary>
	/// Child index 1 is taken as the outer, shrinking ring, and every ring check here depends on
	/// that child order.
	/// </summary>
	static Transform OutputRing(Spotlight s) { return s.transform.GetChild(1); }

	/// <summary>
	/// Counts only lines equal to the text, so a log line with anything added is not counted.
	/// </summary>
	static int Count(string line) { return EngineHost.log.Count(l => l == line); }

	/// <summary>Frames until a spotlight of a burst is on the stage (not parked at z -10000).</summary>
	static Spotlight NextShown()
	{
		// Gives up after 500 frames and returns null, so a burst that never comes fails the caller
		// instead of hanging.
		for (int i = 0; i < 500; i++)
		{
			// A z above -1000 tells a spotlight on the stage from one parked at -10000.
			Spotlight shown = Spots().FirstOrDefault(s => s.isRunning && s.transform.position.z > -1000);
			if (shown) return shown;
			EngineHost.Step();
		}
		return null;
	}

	static void Tap(Spotlight s)
	{
		Vector3 p = EngineHost.ScreenPointOf(s.gameObject);
		EngineHost.Tap(p.x, p.y);
	}

	/// <summary>Taps when the shrinking outer ring meets the inner one (scale 1).</summary>
	static void TapOnTime(Spotlight s)
	{
		while (OutputRing(s).localScale.x > 1.05f) EngineHost.Step();
		Tap(s);
	}

	static ResultMovie ShownResult()
	{
		ResultMovie movie = (ResultMovie)Object.FindObjectOfType(typeof(ResultMovie));
		// Waits at most 500 frames for the result movie to reach x 0, and the assert below fails
		// if it never does.
		for (int i = 0; i < 500 && movie.transform.position.x != 0; i++) EngineHost.Step();
		Assert.Equal(0, movie.transform.position.x);
		// Lets the result animation play before the caller reads the man's texture.
		EngineHost.Run(1.9f);
		return movie;
	}

	[Fact]
	public void AStoryBurstThroughTheScene()
	{
		Play.Scene(3, 0);
		EngineHost.Run(4.5f);
		Crew crew = (Crew)Object.FindObjectOfType(typeof(Crew));
		Assert.InRange(crew.renderer.material.color.r, 0.84f, 0.85f);
		ScorerManager scorer = Play.Scorer;

		TapOnTime(NextShown());
		// A tap as the ring passes scale 1.05 scores 85 to 100, close to the 100 that scale 1
		// gives.
		Assert.InRange(scorer.missionPoints, 85, 100);
		Assert.Contains(Object.FindObjectsOfType(typeof(TextMesh)), t => ((TextMesh)t).text.StartsWith("+"));
		int points = scorer.missionPoints;

		Spotlight early = NextShown();
		// Tapping the second spotlight at once, long before its ring closes, stops it with no
		// points and one vibration.
		Tap(early);
		Assert.False(early.isRunning);
		Assert.Equal(points, scorer.missionPoints);
		Assert.Equal(1, Count("Handheld.Vibrate"));

		// the third is left to shrink, and the burst's result is the man caught
		ResultMovie movie = ShownResult();
		// The untapped third spotlight shrinks away and makes the second vibration.
		Assert.Equal(2, Count("Handheld.Vibrate"));
		Assert.Equal("result_man_caught", movie.man.renderer.material.mainTexture.name);
		int shown = Count("Activate!");
		EngineHost.Run(4);
		// New "Activate!" lines after the result show the next burst starting.
		Assert.True(Count("Activate!") > shown);
	}

	[Fact]
	public void PointsFollowTheRingSizeAndSurvivalShowsNoPopup()
	{
		Play.Scene(3, 2);
		EngineHost.Run(0.1f);
		Spotlight spot = Spots()[0];
		// Worked pairs: outer scale 1 gives 100, 0.5 gives 50, 1.2 gives 80 and 0 gives 0, so the
		// points are 100 × (1 − |scale − 1|).
		float[] outer = { 1, 0.5f, 1.2f, 0 };
		float[] expected = { 100, 50, 80, 0 };
		for (int i = 0; i < outer.Length; i++)
		{
			OutputRing(spot).localScale = new Vector3(outer[i], 1, outer[i]);
			Assert.Equal(expected[i], spot.GetPoints(), 3);
		}
		// an outer ring wider than the inner one by more than 0.4 is far off
		OutputRing(spot).localScale = new Vector3(1.5f, 1, 1.5f);
		// A ring 0.5 wider than the inner one, past the 0.4 margin, drops the points below -1000.
		Assert.True(spot.GetPoints() < -1000);
		Assert.DoesNotContain(Object.FindObjectsOfType(typeof(TextMesh)), t => ((TextMesh)t).text.StartsWith("+"));
	}

	[Fact]
	public void ARingThatShrinksToNothingCostsLifeOnceAndShakesTheCamera()
	{
		Play.Scene(3, 0);
		EngineHost.Run(5.2f);
		ScorerManager scorer = Play.Scorer;
		Spotlight spot = Spots().First(s => !s.isRunning);
		// The test then waits until this spotlight stops on its own without a tap.
		spot.Activate(20, 10, true, 0.3f, 6, 7, 0);
		while (spot.isRunning) EngineHost.Step();
		// One more frame lets the camera shake show in the camera's position.
		EngineHost.Step();
		Vector3 cam = Camera.main.transform.position;
		Assert.True(cam.x != 0 || cam.z != 0);
		Assert.Equal(50, cam.y);
		Assert.Equal(-10000, spot.transform.position.z);
		EngineHost.Run(0.6f);
		Assert.Equal(1, Count("Handheld.Vibrate"));
		// A single ring left to shrink to nothing costs between 17 and 19 life.
		Assert.InRange(scorer.tempLifePoints, 81, 83);
		Assert.Equal(0, scorer.missionPoints);
	}

	[Fact]
	public void ABurstAllHitOnTimeShowsTheManDodging()
	{
		Play.Scene(3, 0);
		EngineHost.Run(5);
		for (int i = 0; i < 3; i++) TapOnTime(NextShown());
		ResultMovie movie = ShownResult();
		Assert.Equal(0, Count("Handheld.Vibrate"));
		Assert.Equal("result_man_dodge", movie.man.renderer.material.mainTexture.name);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void TheRoundEndsByGameType(int type)
	{
		Play.Scene(3, type);
		EngineHost.Run(5.1f);
		Play.Controller.maxGameTime = 8;
		ScorerManager scorer = Play.Scorer;
		// Leaving 10 life makes the first miss fatal in story and survival.
		scorer.DoDamage(90);
		// the first miss ends story and survival; metro takes no damage and ends by time
		string end = type == 1 ? "NEW STATUS : 4" : "NEW STATUS : 5";
		for (int i = 0; i < 600 && !Play.Logged(end); i++) EngineHost.Step();
		// Metro ends near 13 seconds of game time and the other types near 8.
		if (type == 1) Assert.InRange(Time.time, 13, 13.1f);
		else Assert.InRange(Time.time, 7.5f, 8.5f);
		int shown = Count("Activate!");
		EngineHost.Run(3);
		// Once the round has ended, no more spotlights are activated.
		Assert.Equal(shown, Count("Activate!"));
		Assert.True(Play.Logged("NEW STATUS : 5"));
	}

	[Fact]
	public void StoryEndsAtTheTargetWithTheAchievement()
	{
		Play.Scene(3, 0);
		EngineHost.Run(5.5f);
		ScorerManager scorer = Play.Scorer;
		// Setting the points straight to the target is enough, and one frame later the achievement
		// and the end are logged.
		scorer.missionPoints = (int)scorer.maxMissionPoints;
		EngineHost.Step();
		Assert.True(Play.Logged("Leaderboard: achievement") && Play.Logged("NEW STATUS : 5"));
	}
}
