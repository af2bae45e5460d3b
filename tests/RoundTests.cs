/*
 * Follows a round through mission scenes: status 0 at load, the countdown texts, a short wait
 * before play is allowed, the HUD timer, time-out, the result screen, replay and return to the
 * title. It also checks that pause works only while playing and that a tap on anything resumes it,
 * that ScorerManager keeps points at 0 or above and ends life only while life is shown, and that
 * survival scores by play time. The tests run fixed spans of game time, and each check relies on
 * the timings of the steps before it.
 */
using UnityEngine;
using Xunit;

/// <summary>A round's states, its HUD, its ends and the pause, through a mission scene.</summary>
public class RoundTests
{
	static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

	[Fact]
	public void MetroRoundCountsDownPlaysTimesOutShowsTheResultPlaysAgainAndGoesBack()
	{
		Play.Scene(1, MissionController.GAMETYPE_METRO);
		EngineHost.Step();
		Assert.Equal(0, Play.Controller.actualStatus);
		// A metro round has no life bar, frame or eyes.
		Assert.Null(GameObject.Find("LifeBar"));
		Assert.Null(GameObject.Find("LifeBarFrame"));
		Assert.Null(GameObject.Find("Eyes"));
		// Worked: 100 × 800 / 480 ≈ 166.67 pixels of frame width.
		Assert.Equal(100 * 800 / 480f, GameObject.Find("HudFrame").guiTexture.pixelInset.width, 2);
		EngineHost.Run(1.1f);
		Assert.True(Play.Controller.IsCountDown());
		Assert.Equal(0, GameObject.Find("SceneFade").renderer.material.color.a, 2);
		EngineHost.Run(1);
		Assert.Equal("2", Text("Countdown"));
		EngineHost.Run(1);
		Assert.Equal("1", Text("Countdown"));
		EngineHost.Run(1.5f);
		Assert.Null(GameObject.Find("Countdown"));
		Assert.False(Play.Controller.CanPlay());
		EngineHost.Run(0.6f);
		// The countdown object is gone 1.5 seconds after showing "1", and play is allowed about
		// 0.6 seconds later.
		Assert.True(Play.Controller.CanPlay());
		EngineHost.Run(20);
		Assert.Equal("40", Text("TimerText"));
		EngineHost.Run(35.5f);
		// The timer is written with two digits, so 4 seconds reads "04".
		Assert.Equal("04", Text("TimerText"));
		EngineHost.Run(5);
		Assert.True(Play.Controller.TimeOut());
		// The round times out about two seconds before the result screen appears.
		Assert.Null(GameObject.Find("ResultScreen"));
		EngineHost.Run(2);
		Assert.True(Play.Controller.IsResultScreen());
		Assert.Equal(Play.Scorer.missionPoints.ToString(), Text("ResultPoints"));
		Assert.True(Play.Logged("Leaderboard: score " + Play.Scorer.missionPoints));
		EngineHost.Run(0.1f);
		Play.Tap("Again");
		EngineHost.Run(1.6f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, Play.Controller.actualStatus);
		// Again reloads the same level with status 0 and no points.
		Assert.Equal(0, Play.Scorer.GetPoints());

		// Shows the result screen without playing a round, so Back can be tapped at once.
		Play.Controller.DebugShowResultScreen();
		Play.Tap("Back");
		EngineHost.Run(1.6f);
		Assert.Equal(Scenes.Title, Application.loadedLevel);
	}

	[Fact]
	public void PauseWhilePlayingStopsTimeAndShowsTheMenuObjectsButNotBeforeAndATapOnThemResumes()
	{
		Play.Scene(1, MissionController.GAMETYPE_STORY);
		EngineHost.Run(2);
		EngineHost.PauseApp();
		// A pause before play leaves time running.
		Assert.Equal(1, Time.timeScale);
		EngineHost.Run(1.5f);
		// A live mole would log "MOLE HIT" if a tap reached it.
		GameObject.Find("Mole0").GetComponent<MoleBeh>().ActivateMole(0, 0, 0, 0, 0);
		EngineHost.Run(2.5f);
		EngineHost.PauseApp();
		Assert.Equal(0, Time.timeScale);
		GameObject pause = GameObject.Find("PauseMenu");
		Assert.True(pause.renderer.enabled);
		Assert.True(pause.collider.enabled);
		float gameTime = Play.Controller.GetGameTime();
		EngineHost.Run(1);
		// Game time stands still while paused.
		Assert.Equal(gameTime, Play.Controller.GetGameTime());

		Play.Tap("Mole0");
		// The resuming tap is used up by the pause menu and does not hit the mole.
		Assert.False(Play.Logged("MOLE HIT"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(pause.renderer.enabled);
		Assert.False(pause.collider.enabled);
		EngineHost.Run(1);
		Assert.True(Play.Controller.GetGameTime() > gameTime);
	}

	[Fact]
	public void ScorerManagerKeepsPointsAndLifeWithinTheirBounds()
	{
		Play.Scene(1, MissionController.GAMETYPE_STORY);
		EngineHost.Step();
		ScorerManager scorer = Play.Scorer;
		scorer.AddPoints(300);
		EngineHost.Run(0.5f);
		// Displayed points count up toward the new total, between 100 and 200 half a second after
		// adding 300.
		Assert.InRange(float.Parse(scorer.textMesh.text), 100, 200);
		scorer.SubPoints(500);
		Assert.Equal(0, scorer.GetPoints());
		scorer.SetPoints(-20);
		Assert.Equal(0, scorer.GetPoints());
		scorer.SetPoints((int)scorer.maxMissionPoints);
		Assert.True(scorer.MaxPointsReached());

		scorer.DoDamage(60);
		EngineHost.Run(1.5f);
		Transform bar = GameObject.Find("LifeBar").transform;
		Assert.Equal(0.6f, bar.localScale.x, 2);
		Assert.Contains(((SpriteRenderer)GameObject.Find("Eyes").renderer).sprite.name, new[] { "lifebar_idle", "lifebar_scare" });
		// Negative damage does not kill, and once HideLife is called even 500 damage leaves the
		// player alive.
		scorer.DoDamage(-500);
		Assert.True(scorer.IsAlive());
		scorer.DoDamage(500);
		Assert.False(scorer.IsAlive());
		scorer.RestoreLife();
		scorer.HideLife();
		scorer.DoDamage(500);
		Assert.True(scorer.IsAlive());
	}

	[Fact]
	public void SurvivalCountsPointsByPlayTime()
	{
		Play.Scene(6, MissionController.GAMETYPE_SURVIVAL);
		EngineHost.Run(5);
		Assert.Equal(0, Play.Scorer.GetPoints());
		EngineHost.Run(2);
		// Points stay 0 for the first five seconds and reach 1700 to 2100 after two more.
		Assert.InRange(Play.Scorer.GetPoints(), 1700, 2100);
	}
}
