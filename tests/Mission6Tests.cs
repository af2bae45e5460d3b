/*
 * Plays mission 6, where a player follows the pointer sideways and pooled objects of kinds Man,
 * Good and Bad fall in lanes to be caught. Catches change points, skill and life, and the skill
 * level sets the shared fall speed. Drop takes the next pooled object the way the mission does,
 * activates it and places it beside the player. Rows counts the row-generation log lines, and
 * AssertEnded checks that the result shows, colliders are off and no rows come after the end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Mission6Tests
{
	static Mission_6 Mission { get { return Play.Find<Mission_6>("MissionController"); } }
	static PlayerCollision Collision { get { return Mission.player.GetComponent<PlayerCollision>(); } }
	static float PlayerX { get { return Mission.player.transform.position.x; } }
	static bool ResultShown { get { return GameObject.Find("ResultScreen") != null; } }
	/// <summary>
	/// Each of these log lines marks one generated row.
	/// </summary>
	static int Rows { get { return EngineHost.log.Count(l => l.StartsWith("GetAdaptativeRowNumber")); } }

	/// <summary>Takes the next pooled object as the mission does and drops it dx from the player.</summary>
	static FallingStuff Drop(FallingStuff.Type type, float dx, float y)
	{
		FallingStuff stuff = Mission.GetNextFallingStuff();
		stuff.SetFallingType(type);
		stuff.Activate();
		stuff.transform.position = new Vector3(PlayerX + dx, y, 0);
		// The fall speed is a static shared by all falling objects, and the mission sets it again
		// when its level updates.
		FallingStuff.fallingSpeed = 10;
		return stuff;
	}

	[Fact]
	public void ThePlayerShowsInTheCountdownFollowsThePointerAndStuffFallsInLanes()
	{
		Play.Scene(6, 0);
		EngineHost.Run(0.5f);
		Assert.False(Mission.player.activeSelf);
		EngineHost.Run(0.6f);
		Assert.True(Mission.player.activeSelf);

		EngineHost.PointerMove(700, 100);
		EngineHost.Run(1.5f);
		// The pointer at x 700 brings the player to about x 6 in 1.5 seconds.
		Assert.InRange(PlayerX, 5.9f, 6.6f);
		// Each layer's offset is the sum of its rate, the player's speed per frame (1 and 0.5 of it).
		Vector2 near = GameObject.Find("BackgroundNear").renderer.material.mainTextureOffset;
		Vector2 far = GameObject.Find("BackgroundFar").renderer.material.mainTextureOffset;
		// Worked: a player at x 6 gives a near offset of 0.12 and a far offset of 0.06.
		Assert.Equal(PlayerX * 0.02f, near.x, 3);
		Assert.Equal(near.x / 2, far.x, 4);

		EngineHost.Run(2.5f);
		Assert.True(Play.Logged("!2!"));
		// Once "!2!" is logged, the fall speed is 7, the lowest of the 7 to 10 range.
		Assert.Equal(7, FallingStuff.fallingSpeed, 2);
		EngineHost.Run(3);
		Assert.InRange(Rows, 3, 5);
		GameObject[] falling = GameObject.FindGameObjectsWithTag("FallingStuff");
		Assert.NotEmpty(falling);
		foreach (GameObject go in falling)
		{
			// Lanes sit at x = -4 + 2.08 k, so (x + 4) / 2.08 is whole: k 3 gives x 2.24.
			float lane = (go.transform.position.x + 4) / 2.08f;
			Assert.Equal(System.Math.Round(lane), lane, 3);
			Assert.InRange(go.transform.position.y, -7, 7);
		}

		// In story, skill weighs half: full skill gives the middle of the 7 to 10 fall speeds.
		// The level is read before it is updated, so it shows a frame later.
		Collision.skillPoints = 1200;
		EngineHost.Run(0.04f);
		Assert.Equal(8.5f, FallingStuff.fallingSpeed, 2);
	}

	[Fact]
	public void ARowIsNeverAllBadAndTakesOnlyFreeObjectsTillThePoolIsFull()
	{
		Play.Scene(6, 2, 5);
		EngineHost.Run(1.5f);
		FallingStuff falling = Drop(FallingStuff.Type.Good, 3, 5);
		// Takes a whole pool's worth of objects after the one already active, and none of them is
		// that active one.
		FallingStuff[] taken = Enumerable.Range(0, Mission.maxStuffPool).Select(i => Mission.GetNextFallingStuff()).ToArray();
		Assert.DoesNotContain(falling, taken);
		foreach (FallingStuff stuff in taken) stuff.Activate();
		// Even with every pooled object active, a further request still returns an object.
		Assert.NotNull(Mission.GetNextFallingStuff());

		int rows = 0;
		for (int frame = 0; frame < 3000; frame++)
		{
			EngineHost.Step();
			// Objects whose y equals boundary.x in the same frame were thrown together as one row.
			FallingStuff[] thrown = Object.FindObjectsOfType(typeof(FallingStuff)).Cast<FallingStuff>().Where(s => s.transform.position.y == s.boundary.x).ToArray();
			if (thrown.Length > 1) { rows++; Assert.Contains(thrown, s => !s.IsBadStuff()); }
			// Keeps the player alive through 3000 frames of falling objects.
			Play.Scorer.RestoreLife();
		}
		Assert.True(rows > 10);
	}

	[Fact]
	public void EachKindCaughtScoresAndTheGoodHealsTheBadHurtsAndSlows()
	{
		Play.Scene(6, 0);
		EngineHost.Run(1.5f);
		PlayerCollision collision = Collision;

		FallingStuff man = Drop(FallingStuff.Type.Man, 0, -1.5f);
		EngineHost.Run(0.2f);
		Assert.Equal(250, Play.Scorer.missionPoints);
		// A caught man gives 250 points and 30 skill, then stays active and rises without scoring
		// again.
		Assert.Equal(30, collision.skillPoints);
		float y = man.transform.position.y;
		EngineHost.Run(0.3f);
		Assert.True(man.gameObject.activeSelf);
		Assert.True(man.transform.position.y > y);
		Assert.Equal(250, Play.Scorer.missionPoints);

		Play.Scorer.DoDamage(10);
		FallingStuff good = Drop(FallingStuff.Type.Good, 0, -1.5f);
		EngineHost.Run(0.5f);
		// A good catch adds 50 points and 20 skill, vanishes and heals about 1 of the 10 damage.
		Assert.Equal(300, Play.Scorer.missionPoints);
		Assert.Equal(50, collision.skillPoints);
		Assert.False(good.gameObject.activeSelf);
		Assert.Equal(1, collision.goodExplosion.GetInteger("Ray"));
		Assert.InRange(Play.Scorer.tempLifePoints, 90.5f, 91.5f);

		FallingStuff bad = Drop(FallingStuff.Type.Bad, 0, -1.5f);
		EngineHost.Run(0.2f);
		Assert.Equal(300, Play.Scorer.missionPoints);
		// A bad catch scores nothing, resets skill to 0, costs about 3 life and bounces the
		// player.
		Assert.Equal(0, collision.skillPoints);
		Assert.False(bad.gameObject.activeSelf);
		Assert.Equal(1, collision.badExplosion.GetInteger("Boom"));
		Assert.Equal(3, collision.animator.GetInteger("bounce"));
		// Unslowed, the player would cover about 3 units in these 25 frames.
		float x = PlayerX;
		EngineHost.PointerMove(400, 100);
		EngineHost.Run(0.5f);
		// The slowed player moves only 0.01 to 0.5 units toward the pointer.
		Assert.InRange(PlayerX - x, 0.01f, 0.5f);
		Assert.InRange(Play.Scorer.tempLifePoints, 87.5f, 88.5f);
	}

	[Fact]
	public void AManNotCaughtCostsLifeAndSkillAndAGoodOneNothing()
	{
		Play.Scene(6, 0);
		EngineHost.Run(1.5f);
		FallingStuff man = Drop(FallingStuff.Type.Man, 5, -5);
		Drop(FallingStuff.Type.Good, 3, -5);
		EngineHost.Run(1);
		Assert.False(man.gameObject.activeSelf);
		// A man falling past 5 units to the side costs 60 skill, 20 life and one vibration, while
		// a missed good one costs nothing.
		Assert.Equal(-60, Collision.skillPoints);
		Assert.Equal(0, Play.Scorer.missionPoints);
		Assert.InRange(Play.Scorer.tempLifePoints, 79.5f, 80.5f);
		Assert.Equal(1, EngineHost.log.Count(l => l == "Handheld.Vibrate"));
	}

	static void AssertEnded()
	{
		Assert.True(ResultShown);
		Assert.True(Play.Logged("Leaderboard: score"));
		// After the end every falling object's collider is off and no rows come for two seconds.
		Assert.All(GameObject.FindGameObjectsWithTag("FallingStuff"), go => Assert.False(go.GetComponent<Collider2D>().enabled));
		int rows = Rows;
		EngineHost.Run(2);
		Assert.Equal(rows, Rows);
	}

	[Fact]
	public void StoryEndsAtThePointsTargetWithTheAchievementsOrOnDeath()
	{
		Play.Scene(6, 0);
		EngineHost.Run(6);
		// Adding 5000 points reaches the story target and logs both achievements.
		Play.Scorer.AddPoints(5000);
		EngineHost.Step();
		Assert.True(Play.Logged("Leaderboard: achievement ACHIEVEMENT_ID_1"));
		Assert.True(Play.Logged("Leaderboard: achievement ACHIEVEMENT_ID_2"));
		AssertEnded();

		Play.Scene(6, 0);
		EngineHost.Run(6);
		Play.Scorer.DoDamage(100);
		EngineHost.Step();
		// A death in story ends the round without any achievement.
		Assert.False(Play.Logged("Leaderboard: achievement"));
		AssertEnded();
	}

	[Fact]
	public void SurvivalEndsOnlyOnDeathAndMetroOnlyOnTime()
	{
		Play.Scene(6, 2);
		EngineHost.Run(11);
		// Survival reaches its target within 11 seconds, yet only death ends it.
		Assert.True(Play.Scorer.MaxPointsReached());
		Assert.False(ResultShown);
		Play.Scorer.DoDamage(100);
		EngineHost.Step();
		AssertEnded();

		Play.Scene(6, 1);
		Play.Controller.maxGameTime = 3;
		EngineHost.Run(6);
		Play.Scorer.AddPoints(5000);
		Play.Scorer.DoDamage(100);
		EngineHost.Run(1);
		// In metro neither the points nor death end the round, and the result shows only about 4.5
		// seconds after the three-second time.
		Assert.DoesNotContain("End", EngineHost.log);
		EngineHost.Run(1.5f);
		Assert.True(Play.Logged("!3!"));
		Assert.False(ResultShown);
		EngineHost.Run(2);
		AssertEnded();
	}
}
