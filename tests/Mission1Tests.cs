/*
 * Plays scene 1 on the simulated clock through its mission controller. It checks which item is
 * wanted and shown, what right and wrong hits do to points, life and the camera, how an unhit
 * wanted item costs life, how each game type ends, and how spawn points are spread. Items are
 * planted with ActivateMole and tapped by name or screen point, and Play.Logged checks the lines
 * the game logs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Mission 1 (scene 1): the wanted item.</summary>
public class Mission1Tests
{
	static Mission_1 Mission { get { return Play.Find<Mission_1>("MissionController"); } }
	static MoleBeh Mole(int i) { return GameObject.Find("Mole" + i).GetComponent<MoleBeh>(); }

	/// <summary>Shows the wanted item in hole 0 and another in hole 1 during the countdown; play has begun when it returns.</summary>
	static int StageTwoItems()
	{
		// 3.5 s reaches the countdown, where the items are planted; 1.7 s more brings play.
		EngineHost.Run(3.5f);
		int id = Mission.wantedMoleId;
		Mole(0).ActivateMole(0, 0, 0, id, id);
		// For ids 0 to 5, (id + 1) % 6 always differs from id, e.g. 5 gives 0, so hole 1 never
		// holds the wanted item.
		Mole(1).ActivateMole(0, 0, 0, (id + 1) % 6, id);
		EngineHost.Run(1.7f);
		return id;
	}

	[Fact]
	public void TheFlashPicksTheWantedItemAndAShownItemIsHitAndHidden()
	{
		Play.Scene(1, 0);
		EngineHost.Run(5.2f);
		int id = Mission.wantedMoleId;
		Assert.True(Play.Logged("CAMBIO EL MOLE AL DE ID : " + id));
		AnimatedSprite sign = GameObject.FindGameObjectWithTag("MoleIdentificatorImg").transform.GetChild(0).GetComponent<AnimatedSprite>();
		// The sign sheet holds three items a row, so id 4 shows at row 1, column 1.
		Assert.Equal(id / 3, sign.rowNumber);
		Assert.Equal(id % 3, sign.colNumber);
		Assert.True(Mission.isRunning);

		EngineHost.Run(2.6f);
		GameObject up = GameObject.FindGameObjectsWithTag("Mole").First(g => g.renderer.enabled);
		// A shown item sits exactly on its hole's position.
		Assert.Equal(up.transform.parent.position, up.transform.position);
		Vector3 p = EngineHost.ScreenPointOf(up);
		EngineHost.Tap(p.x, p.y);
		Assert.True(Play.Logged("MOLE HIT"));
		Assert.False(up.renderer.enabled);
	}

	[Fact]
	public void AWrongHitCostsLifeAndShakesTheCameraARightOneScores400WithAPopup()
	{
		Play.Scene(1, 0);
		StageTwoItems();
		Transform cam = Camera.main.transform;
		Vector3 camAt = cam.position;

		Play.Tap("Mole1");
		Assert.False(Mole(1).renderer.enabled);
		Assert.True(Play.Logged("Handheld.Vibrate"));
		// A wrong hit moves the camera off its spot, and 0.4 s later the camera is back exactly.
		// Life falls to about 90 and no points are given.
		Assert.NotEqual(camAt, cam.position);
		EngineHost.Run(0.4f);
		Assert.Equal(camAt, cam.position);
		Assert.InRange(Play.Scorer.tempLifePoints, 89, 91);
		Assert.Equal(0, Play.Scorer.missionPoints);

		Play.Tap("Mole0");
		Assert.False(Mole(0).renderer.enabled);
		Assert.Equal(400, Play.Scorer.missionPoints);
		Spam popup = ((Spam[])Object.FindObjectsOfType(typeof(Spam))).Single(s => s.text.GetComponent<TextMesh>().text == "+400");
		Vector3 hole = Mole(0).transform.parent.position;
		// The +400 popup appears at the hole's x and z, raised to a height of 20, and life is
		// unchanged afterwards.
		Assert.Equal(new Vector3(hole.x, 20, hole.z), popup.transform.position);
		EngineHost.Run(0.4f);
		Assert.InRange(Play.Scorer.tempLifePoints, 89, 91);
	}

	[Fact]
	public void AWantedItemLeftToSinkCostsThreeLifeUnlessAnotherWasPickedMeanwhile()
	{
		Play.Scene(1, 0);
		EngineHost.Step();
		Mission.enabled = false;
		EngineHost.Run(0.5f);
		int id = Mission.wantedMoleId;
		Mole(0).ActivateMole(0, 0, 0, id, id);
		Mole(1).ActivateMole(0, 0, 0, (id + 1) % 6, id);
		// With the mission disabled no other items appear. After 3.3 s both planted items have
		// sunk, hole 0's item to 10 below its hole in z. Only the unhit wanted one costs life,
		// about 3.
		EngineHost.Run(3.3f);
		Assert.False(Mole(0).isRunning());
		Assert.False(Mole(1).isRunning());
		Assert.Equal(Mole(0).transform.parent.position.z - 10, Mole(0).transform.position.z, 3);
		Assert.InRange(Play.Scorer.tempLifePoints, 96, 98);

		Mole(0).ActivateMole(0, 0, 0, id, id);
		EngineHost.Run(1);
		// Changing the wanted item while hole 0's item is still up makes its sinking free, so life
		// stays at about 97.
		Mission.changeWantedMole();
		EngineHost.Run(3.3f);
		Assert.False(Mole(0).isRunning());
		Assert.InRange(Play.Scorer.tempLifePoints, 96, 98);
	}

	[Fact]
	public void StoryEndsAtThePointsTargetMetroOnTimeAndSurvivalOnlyWhenLifeRunsOut()
	{
		Play.Scene(1, MissionController.GAMETYPE_STORY);
		// Lowering the target to 400 lets one right hit end the story run, hiding the other item.
		Play.Scorer.maxMissionPoints = 400;
		StageTwoItems();
		Play.Tap("Mole0");
		EngineHost.Step();
		Assert.True(Play.Logged("END BY POINTs"));
		Assert.True(Play.Logged("Leaderboard: achievement"));
		Assert.True(Play.Logged("Leaderboard: score 400"));
		Assert.False(Mission.isRunning);
		Assert.False(Mole(1).renderer.enabled);

		Play.Scene(1, MissionController.GAMETYPE_METRO);
		Play.Controller.maxGameTime = 1;
		EngineHost.Run(5.2f);
		Play.Scorer.DoDamage(1000);
		EngineHost.Run(0.5f);
		Assert.True(Mission.isRunning);
		// Metro ignores the lost life: half a second later the mission still runs and nothing has
		// ended.
		Assert.False(Play.Logged("END BY"));
		EngineHost.Run(0.5f);
		// With one second of game time, metro ends by time between 5.7 and 6.2 s after loading,
		// and the score reaches the leaderboard 2.1 s later.
		Assert.True(Play.Logged("END BY TIME"));
		Assert.False(Mission.isRunning);
		EngineHost.Run(2.1f);
		Assert.True(Play.Logged("Leaderboard: score"));

		Play.Scene(1, MissionController.GAMETYPE_SURVIVAL);
		Play.Scorer.maxMissionPoints = 400;
		EngineHost.Run(6);
		// Survival passes the 400 target, as its score text shows, without ending; only losing the
		// remaining life ends it.
		Assert.True(int.Parse(Play.Scorer.textMesh.text) > 400);
		Assert.True(Mission.isRunning);
		Play.Scorer.DoDamage(100);
		EngineHost.Step();
		Assert.True(Play.Logged("END BY LIFE"));
		Assert.False(Play.Logged("END BY POINTs"));
		Assert.True(Play.Logged("Leaderboard: score"));
	}

	[Fact]
	public void ASpawnPointIsNotPickedAgainUntilMoreThanHalfOfThemWereTaken()
	{
		Play.Scene(1, 0);
		EngineHost.Step();
		// Positions are kept with y and z swapped, the form in which GetRandomSpawnPointPosition's
		// results must match them exactly.
		Vector3[] points = GameObject.FindGameObjectsWithTag("SpawnPoint").Select(g => new Vector3(g.transform.position.x, g.transform.position.z, g.transform.position.y)).ToArray();
		Assert.Equal(6, points.Length);
		for (int round = 0; round < 3; round++)
		{
			// Four picks in a row from six points are always distinct, because a taken point stays
			// blocked until more than half of the points have been taken.
			int[] picked = Enumerable.Range(0, 4).Select(i => System.Array.IndexOf(points, Mission.GetRandomSpawnPointPosition())).ToArray();
			Assert.DoesNotContain(-1, picked);
			Assert.Equal(4, picked.Distinct().Count());
		}
	}
}
