/*
 * Plays scene 2, where a rising firework is steered through dartboards, with simulated axis input.
 * It checks the calibration countdown, scoring by distance from a board's centre, healing in
 * survival, life lost on a missed board and how each game type ends. ToPlay waits for play and one
 * frame more, and BoardBeside then places the board a set distance from the firework's line so
 * that a hit or a miss is certain.
 */
using System;
using UnityEngine;
using Xunit;

public class Mission2Tests
{
	static Mission_2 Mission { get { return Play.Find<Mission_2>("MissionController"); } }

	static ScoreByCollision Board() { return (ScoreByCollision)UnityEngine.Object.FindObjectOfType(typeof(ScoreByCollision)); }

	/// <summary>Scene 2 in that game type, through the calibration to the first dartboard.</summary>
	static void ToPlay(int gameType)
	{
		Play.Scene(2, gameType);
		for (int i = 0; i < 300 && !Play.Controller.CanPlay(); i++) EngineHost.Step();
		Assert.True(Play.Controller.CanPlay());
		EngineHost.Step();
	}

	/// <summary>The spawned dartboard moved dx beside the firework's line, as the shake could put it.</summary>
	static ScoreByCollision BoardBeside(float dx)
	{
		ScoreByCollision board = Board();
		Vector3 p = Mission.player.transform.position;
		board.transform.position = new Vector3(p.x + dx, board.transform.position.y, p.z);
		return board;
	}

	static void RunUntilGone(ScoreByCollision board)
	{
		// Steps at most 250 frames until the board is destroyed; the bool test relies on the
		// destroyed-aware conversion of the engine's objects.
		for (int i = 0; i < 250 && board; i++) EngineHost.Step();
		Assert.False(board);
	}

	[Fact]
	public void TheCalibratedFireworkRisesAndScoresTheDartboardItIsSteeredThrough()
	{
		Play.Scene(2, 0);
		EngineHost.Run(1.1f);
		Assert.True(Play.Controller.IsCountDown());
		GameObject player = Mission.player, calibration = GameObject.FindGameObjectWithTag("CalibrationDartboard");
		Assert.True(player.activeSelf);
		// During the countdown the calibration board floats 5 above the firework.
		Assert.Equal(player.transform.position.y + 5, calibration.transform.position.y, 1);
		EngineHost.Run(3.1f);
		Assert.True(Play.Controller.CanPlay());
		Assert.False(calibration.activeSelf);

		ScoreByCollision target = Board();
		Vector3 d = target.transform.position - player.transform.position;
		// The first board spawns 110 to 121 above the firework.
		Assert.InRange(d.y, 110, 121);
		// Horizontal moves x and Vertical moves -z, 10 a second.
		EngineHost.SetAxes(Math.Sign(d.x), 0);
		// Steering time is the distance over 10 a second, e.g. 3 units of x take 0.3 s.
		EngineHost.Run(Math.Abs(d.x) / 10);
		EngineHost.SetAxes(0, -Math.Sign(d.z));
		EngineHost.Run(Math.Abs(d.z) / 10);
		EngineHost.SetAxes(0, 0);
		float risen = player.transform.position.y;
		RunUntilGone(target);
		Assert.True(player.transform.position.y > risen);
		// After the hit the camera sits exactly 10 below the firework, and a centred hit scores
		// close to the full 1000.
		Assert.Equal(player.transform.position.y - 10, Camera.main.transform.position.y, 3);
		Assert.InRange(Play.Scorer.missionPoints, 950, 1000);
		Spam popup = (Spam)player.GetComponentInChildren(typeof(Spam));
		Assert.StartsWith("+", popup.text.GetComponent<TextMesh>().text);
		EngineHost.Run(0.5f);
		// Half a second later life is still 100, since a hit costs nothing.
		Assert.Equal(100, Play.Scorer.tempLifePoints, 1);
	}

	[Fact]
	public void TheCalibrationCountsOnlyWhileTheFireworkStaysUnderTheBoardAndItsEndStartsPlay()
	{
		Play.Scene(2, 0);
		EngineHost.Run(2.1f);
		TextMesh count = GameObject.FindGameObjectWithTag("CalibrationDartboard").GetComponent<CalibrationDartboard>().countdown.GetComponent<TextMesh>();
		// The count shows 2 at 2.1 s while the firework stays under the board.
		Assert.Equal("2", count.text);

		EngineHost.SetAxes(1, 0);
		EngineHost.Run(0.4f);
		EngineHost.SetAxes(0, 0);
		EngineHost.Run(4);
		// Moving off the board for 0.4 s leaves the count at 3, still counting down 4 s later;
		// back under it, play begins within 3 s.
		Assert.Equal("3", count.text);
		Assert.True(Play.Controller.IsCountDown());

		EngineHost.SetAxes(-1, 0);
		EngineHost.Run(0.4f);
		EngineHost.SetAxes(0, 0);
		EngineHost.Run(2.5f);
		Assert.True(Play.Controller.IsCountDown());
		EngineHost.Run(0.5f);
		Assert.True(Play.Controller.CanPlay());
	}

	[Fact]
	public void AHitScoresByItsDistanceFromTheCentreWithAPopupAndInSurvivalHealsInstead()
	{
		ToPlay(0);
		// Half the way from the centre to the rim of a board 6 wide: half the 1000.
		RunUntilGone(BoardBeside(1.5f));
		Assert.InRange(Play.Scorer.missionPoints, 495, 505);
		Spam popup = (Spam)Mission.player.GetComponentInChildren(typeof(Spam));
		Assert.Equal("+500", popup.text.GetComponent<TextMesh>().text);

		ToPlay(2);
		Play.Scorer.DoDamage(20);
		RunUntilGone(BoardBeside(0));
		EngineHost.Run(0.5f);
		// 80 healed by 3 * 1000 / 600.
		Assert.InRange(Play.Scorer.tempLifePoints, 84, 86);
		// A survival hit shows no points popup.
		Assert.Null(Mission.player.GetComponentInChildren(typeof(Spam)));
	}

	[Fact]
	public void ADartboardMissedCostsLifeOnceTheCameraBelowTheFireworkPassesIt()
	{
		ToPlay(0);
		ScoreByCollision target = BoardBeside(5);
		Transform player = Mission.player.transform;
		while (player.position.y < target.transform.position.y + 5) EngineHost.Step();
		Assert.True(target);
		Assert.Equal(100, Play.Scorer.tempLifePoints, 1);

		RunUntilGone(target);
		Assert.True(Camera.main.transform.position.y > target.transform.position.y);
		EngineHost.Run(0.5f);
		// Once the camera has risen past the board and the board is removed, about 10 life is gone
		// and no points are scored.
		Assert.InRange(Play.Scorer.tempLifePoints, 89, 91);
		Assert.Equal(0, Play.Scorer.missionPoints);
	}

	static void AssertEnded()
	{
		Assert.True(Mission.isEnd);
		Assert.False(Mission.player.activeSelf);
		Assert.True(Play.Controller.IsResultScreen());
	}

	[Fact]
	public void StoryEndsAtThePointsTargetOrWithoutLifeMetroAtItsTimeOutSurvivalWithoutLife()
	{
		ToPlay(0);
		// 10000 points pass the story target and end the run on the next frame, logging the
		// achievement; one frame later no board is left.
		Play.Scorer.AddPoints(10000);
		EngineHost.Step();
		AssertEnded();
		Assert.True(Play.Logged("Leaderboard: achievement"));
		EngineHost.Step();
		Assert.Null(Board());

		ToPlay(0);
		Play.Scorer.DoDamage(100);
		EngineHost.Step();
		AssertEnded();
		// Ending story by lost life logs no achievement.
		Assert.False(Play.Logged("Leaderboard: achievement"));

		ToPlay(1);
		Play.Scorer.DoDamage(100);
		Play.Scorer.AddPoints(10000);
		Play.Controller.maxGameTime = 1;
		// Metro ignores both lost life and a reached target; with one second of game time it ends
		// between 0.8 and 1.2 s, and the result screen follows 2.1 s later.
		EngineHost.Run(0.8f);
		Assert.False(Mission.isEnd);
		EngineHost.Run(0.4f);
		Assert.True(Play.Controller.TimeOut());
		Assert.True(Mission.isEnd);
		EngineHost.Run(2.1f);
		Assert.True(Play.Controller.IsResultScreen());

		ToPlay(2);
		Play.Scorer.maxMissionPoints = 500;
		EngineHost.Run(1);
		// Survival passes the 500 target within a second without ending; only losing all life ends
		// it.
		Assert.True(Play.Scorer.missionPoints > 500);
		Assert.False(Mission.isEnd);
		Play.Scorer.DoDamage(100);
		EngineHost.Step();
		AssertEnded();
	}
}
