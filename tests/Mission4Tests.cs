/*
 * Plays mission 4, the runner game: vertical swipes move between four lanes, horizontal drags move
 * the runner forward or back, and sandwiches (tag "Bokata"), katxi, barrels and bulls change
 * points and life. ToPlay cuts the round's start and countdown to zero before any frame runs, so
 * the run is under way 1.2 seconds later. Lane runs 1.6 seconds and then checks the runner's
 * height and its depth together. Points, life and the animators' "Hit" integers are read only
 * after frames have been stepped, because collisions resolve during a frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Mission4Tests
{
	/// <summary>
	/// Found by name on every access, so it keeps working after a scene is loaded again.
	/// </summary>
	static Transform Runner { get { return GameObject.Find("Runner").transform; } }
	static BullFollower Bull(int lane) { return GameObject.Find("Bull" + lane).GetComponent<BullFollower>(); }

	/// <summary>The scene of the given game type with the round's start cut to one second, just after it: the run has started.</summary>
	static void ToPlay(int gameType)
	{
		Play.Scene(4, gameType);
		MissionController round = Play.Controller;
		// Both times are zeroed before the first frame, so the 1.2 seconds that follow already
		// fall inside the run.
		round.timeToStart = round.countDowntime = 0;
		EngineHost.Run(1.2f);
	}

	/// <summary>One press, the pointer moved by dx and each dy in turn, then lifted.</summary>
	static void Swipe(float dx, params float[] dys)
	{
		// Each dy is measured from the press point at 400, 240, not from the previous move.
		EngineHost.PointerDown(400, 240);
		foreach (float dy in dys) EngineHost.PointerMove(400 + dx, 240 + dy);
		EngineHost.PointerUp();
	}

	static float RunOneSecond()
	{
		float x = Runner.position.x;
		EngineHost.Run(1);
		// Positive means the runner went forward and negative back; about 0 means it stood still
		// for the second.
		return Runner.position.x - x;
	}

	[Fact]
	public void TheRunnerTakesALineOfSandwichesInTheLaneItSwipesTo()
	{
		Play.Scene(4, 0);
		EngineHost.Run(4.5f);
		// Audio source 3 holds the crowd clip, which stays silent until the run starts.
		AudioSource crowd = AudioSingleton.Instance.GetComponents<AudioSource>()[3];
		Assert.Equal("mission4_crowd", crowd.clip.name);
		Assert.False(crowd.isPlaying);
		Assert.Equal(5, Runner.position.y);

		EngineHost.Run(2.7f);
		Assert.True(crowd.isPlaying);
		string wave = EngineHost.log.Single(l => l.StartsWith("OBJETOS EN CARRIL"));
		// The single wave line ends in the lane digit of the sandwich line.
		int lane = int.Parse(wave.Substring(wave.Length - 1));
		// One down swipe per lane, capped at three because lane 3 is the lowest of the four.
		for (int i = 0; i < Mathf.Min(lane, 3); i++) Swipe(0, -100);
		EngineHost.Run(6.6f);

		// A sandwich still visible past x -3 would be one the runner missed.
		Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Bokata"), b => b.renderer.enabled && b.transform.position.x < -3);
		Assert.True(Play.Scorer.missionPoints > 0);
	}

	[Fact]
	public void EachTagChangesPointsAndLifeAsItShould()
	{
		ToPlay(0);
		ScorerManager score = Play.Scorer;
		score.missionPoints = 1000;
		ObstacleSet set = GameObject.Find("ObstacleSet").GetComponent<ObstacleSet>();
		GameObject bokata = GameObject.FindGameObjectWithTag("Bokata");
		// Worked from 1000: a sandwich adds 100 (1100), katxi adds 500 (1600) and a barrel takes
		// 250 (1350).
		int[] points = { 1100, 1600, 1350 };
		GameObject[] things = { bokata, set.katxi, set.barrel };
		for (int i = 0; i < things.Length; i++)
		{
			things[i].GetComponent<Blocker>().Activate(Vector3.zero);
			// Placed on the runner after Activate, so the next frame's collision takes it.
			things[i].transform.position = Runner.position;
			EngineHost.Step();
			Assert.Equal(points[i], score.missionPoints);
			Assert.Equal(i == 2 ? 1 : 0, Runner.GetComponent<Animator>().GetInteger("Hit"));
			Assert.Equal(1, things[i].GetComponent<Animator>().GetInteger("Hit"));
			EngineHost.Run(0.3f);
			Assert.False(things[i].renderer.enabled || things[i].collider.enabled);
			// Only the barrel costs life, 10 of it, and only the barrel sets the runner's Hit to 1
			// and vibrates.
			Assert.Equal(i < 2 ? 100 : 90, score.tempLifePoints, 0);
		}
		Assert.Single(EngineHost.log, l => l == "Handheld.Vibrate");
		Assert.Equal(0, Runner.GetComponent<Animator>().GetInteger("Hit"));

		// every sixth barrel comes at the runner's height (5, above the others' -25..4)
		for (int i = 0; i < 5; i++)
		{
			set.LaunchBarrel();
			Assert.True(set.barrel.transform.position.y < 4.1f);
		}
		set.LaunchBarrel();
		Assert.Equal(Runner.position.y, set.barrel.transform.position.y);
	}

	[Fact]
	public void SwipesChangeOneLaneAPressWithinTheFourAndDragsMoveAlong()
	{
		ToPlay(0);
		Swipe(0, 100);
		// An up swipe in the top lane keeps it at 5, and a 30-pixel move is too short to change
		// lanes.
		Lane(5);
		Swipe(0, -30);
		Lane(5);
		// One press changes at most one lane, even when the pointer travels 300 pixels.
		Swipe(0, -100, -200);
		Lane(-5);
		for (int i = 0; i < 3; i++) Swipe(0, -100);
		Lane(-25);
		Swipe(0, 100);
		// Lane heights are 5, -5, -15 and -25, ten apart, and three down swipes from -5 stop at
		// -25.
		Lane(-15);

		Swipe(200, 0);
		float forward = RunOneSecond();
		Swipe(-200, 0);
		float back = RunOneSecond();
		// Forward gains more than 1 unit a second, while going back is slower than going forward.
		Assert.True(forward > 1 && back < 0 && -back < forward);
	}

	/// <summary>The runner has come to the lane at height y, at the depth that height maps to.</summary>
	static void Lane(float y)
	{
		EngineHost.Run(1.6f);
		// Worked: y 5 maps to depth 473 + 70 × 30 / 30 = 543, and y -25 maps to 473, so each lane
		// is about 23.3 deep.
		float z = 473 + 70 * (y + 25) / 30;
		Assert.InRange(Runner.position.y, y - 0.5f, y + 0.5f);
		Assert.InRange(Runner.position.z, z - 1, z + 1);
	}

	[Fact]
	public void AChargingBullRunsThroughItsLaneHurtsTheRunnerOnceAndComesBackBehind()
	{
		ToPlay(0);
		BullSet set = GameObject.Find("BullSet").GetComponent<BullSet>();
		// Pushes the automatic first bull far off, so only the bulls started here run.
		set.firstBullWaitTime = 1000;
		// Stops obstacle waves so nothing else touches the runner.
		GameObject.Find("ObstacleSet").GetComponent<ObstacleSet>().EndRunning();
		Play.Scorer.missionPoints = 1000;
		BullFollower same = Bull(3), other = Bull(2);
		foreach (BullFollower bull in new[] { same, other })
		{
			Vector3 at = bull.transform.localPosition;
			// Both bulls start at local x -20, behind the runner.
			bull.transform.localPosition = new Vector3(-20, at.y, at.z);
		}
		set.bull = same;
		set.LaunchBull();
		// LaunchBull sets a new first-bull wait of 1 to 10 seconds, which the test pins far off
		// again.
		Assert.InRange(set.firstBullWaitTime, 1, 10);
		set.firstBullWaitTime = 1000;
		other.StartRun();
		EngineHost.Run(2);

		// Only the bull in the runner's lane hits: points halve from 1000 to 500 and life drops
		// from 100 to 75, while the other bull passes without effect.
		Assert.Equal(500, Play.Scorer.missionPoints);
		Assert.Equal(75, Play.Scorer.tempLifePoints, 0);
		Assert.True(same.transform.position.x > 15 && other.transform.position.x > 15);
		Assert.True(same.renderer.enabled && same.collider.enabled);

		// Moved far ahead, the bull is put back behind within a second, below limits.x, and then
		// runs inside its limits again.
		same.transform.localPosition = new Vector3(160, 5, 0);
		EngineHost.Run(1);
		Assert.True(same.transform.position.x < same.limits.x);
		EngineHost.Run(2);
		Assert.InRange(same.transform.position.x, same.limits.x - 1, same.limits.y + 1);
		// Passing the runner again does not cost points a second time.
		Assert.Equal(500, Play.Scorer.missionPoints);
	}

	[Fact]
	public void StoryEndsAtThePointsTargetSurvivalWhenLifeIsGoneMetroAtTimeOut()
	{
		ToPlay(0);
		Play.Scorer.missionPoints = 10000;
		EngineHost.Step();
		Assert.True(Play.Logged("Leaderboard: achievement") && Play.Logged("NEW STATUS : 5"));
		int waves = EngineHost.log.Count(l => l.StartsWith("OBJETOS"));
		ObstacleSet set = GameObject.Find("ObstacleSet").GetComponent<ObstacleSet>();
		set.barrel.GetComponent<Blocker>().Activate(Vector3.zero);
		set.barrel.transform.position = Runner.position;
		// After the end the runner runs off at 5 units a second, and a barrel placed on it changes
		// nothing.
		Assert.Equal(5, RunOneSecond(), 1);
		Assert.Equal(10000, Play.Scorer.missionPoints);
		EngineHost.Run(2);
		Assert.Equal(waves, EngineHost.log.Count(l => l.StartsWith("OBJETOS")));
		// The end also stops new waves and moves the bull set away past x 10.
		Assert.True(GameObject.Find("BullSet").transform.position.x > 10);

		ToPlay(2);
		Play.Scorer.maxMissionPoints = 500;
		EngineHost.Run(1);
		Assert.True(Play.Scorer.MaxPointsReached());
		// Reaching the lowered target does not end survival, and while the round is on the
		// runner's x holds still.
		Assert.Equal(0, RunOneSecond(), 1);
		Play.Scorer.DoDamage(100);
		EngineHost.Step();
		Assert.True(Play.Logged("NEW STATUS : 5"));
		Assert.Equal(5, RunOneSecond(), 1);

		ToPlay(1);
		BullFollower bull = Bull(0);
		float start = bull.limits.x;
		Play.Scorer.DoDamage(100);
		Play.Scorer.missionPoints = 10500;
		EngineHost.Step();
		// Metro goes on despite the damage and points, and within the frame the bull's left limit
		// is its start value plus 35 less 0.2.
		Assert.Equal(start - 0.2f + 35, bull.limits.x, 2);
		Assert.Equal(0, RunOneSecond(), 1);
		// A forced status 4 starts the runner off at once, but status 5 is logged only about a
		// second later.
		Play.Controller.newStatusDebug = 4;
		Assert.Equal(5, RunOneSecond(), 1);
		Assert.False(Play.Logged("NEW STATUS : 5"));
		EngineHost.Run(1.1f);
		Assert.True(Play.Logged("NEW STATUS : 5"));
	}
}
