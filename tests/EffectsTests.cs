/*
 * Loads mission scenes in story mode and checks their scenery scripts against the simulated clock.
 * These are the firework scene's moon, sky, smoke and aiming cross, the spotlight scene's turning
 * god rays and background movies, and the rhythm scene's flash.
 */
using UnityEngine;
using Xunit;

/// <summary>The effects the mission scenes carry, through their scenes.</summary>
public class EffectsTests
{

	static void ToPlay(int scene)
	{
		Play.Scene(scene, MissionController.GAMETYPE_STORY);
		// Steps at most 400 frames until the controller allows play, so the checks that follow run
		// during live play rather than the countdown.
		for (int i = 0; i < 400 && !Play.Controller.CanPlay(); i++) EngineHost.Step();
		Assert.True(Play.Controller.CanPlay());
	}

	[Fact]
	public void TheFireworkSceneMovesItsMoonSkySmokeAndCrossaim()
	{
		ToPlay(2);
		Transform moon = GameObject.Find("Moon").transform, sky = GameObject.Find("Sky").transform, smoke = GameObject.Find("Smoke").transform;
		Vector3 moonStart = moon.localPosition;
		EngineHost.Run(3);
		Assert.True(moon.localPosition.x < moonStart.x && moon.localPosition.x > -93);
		Assert.True(moon.renderer.material.color.a > 0);
		// The sky's z grows with game time from 300 by 925 a minute, e.g. 30 s of game time gives
		// 762.5, while its alpha stays just above zero.
		Assert.Equal(300 + 925 * Play.Controller.GetGameTime() / 60, sky.localPosition.z, 1);
		Assert.InRange(sky.renderer.material.color.a, 1e-7f, 0.01f);
		float alpha = smoke.renderer.material.color.a;
		Assert.True(alpha > 0);
		// The smoke's height follows its own alpha, from -60 when transparent to -20 when opaque;
		// alpha 0.5 gives -40.
		Assert.Equal(Mathf.Lerp(-60, -20, alpha), smoke.localPosition.y, 1);
		Assert.StartsWith("smoke_", smoke.renderer.material.mainTexture.name);

		ScoreByCollision board = (ScoreByCollision)Object.FindObjectOfType(typeof(ScoreByCollision));
		Transform player = GameObject.FindGameObjectWithTag("Player").transform, crossaim = board.transform.GetChild(0);
		board.transform.position = new Vector3(player.position.x + 0.3f, board.transform.position.y, player.position.z);
		EngineHost.Step();
		Assert.Equal(player.position.x, crossaim.position.x, 3);
		// A board 0.3 off the player's line puts the cross on the player's x, while a board 20 off
		// parks the cross at x 10000.
		board.transform.position = new Vector3(player.position.x + 20, board.transform.position.y, player.position.z);
		EngineHost.Step();
		Assert.Equal(10000, crossaim.position.x);

		// A pause does not count toward the moon's path, so after a Stop and Move it takes the
		// time that is really left.
		EngineHost.PauseApp();
		EngineHost.Run(2);
		Play.Tap("PauseMenu");
		MoonMove moonMove = moon.GetComponent<MoonMove>();
		moonMove.Stop();
		moonMove.Move();
		EngineHost.Run(61);
		// Without the paused time the moon's path ends by now, so its x rests between -92 and -85
		// instead of still moving.
		Assert.InRange(moon.localPosition.x, -92, -85);
	}

	[Fact]
	public void TheSpotlightSceneTurnsItsGodRaysAndRunsItsBackgroundMovies()
	{
		Play.Scene(3, MissionController.GAMETYPE_STORY);
		EngineHost.Step();
		Transform[] scenes = { GameObject.Find("Scene1").transform, GameObject.Find("Scene2").transform, GameObject.Find("Scene3").transform };
		// Exactly one of the three scene roots sits at x 0. Before play, its first child is parked
		// at x 10000 and the result movie at x 1000.
		Transform shown = System.Array.Find(scenes, s => s.position.x == 0);
		Assert.Equal(10000, shown.GetChild(0).localPosition.x);
		Assert.Equal(1000, GameObject.Find("ResultMovie").transform.position.x);

		Transform ray = GameObject.Find("GodRay1").transform;
		EngineHost.Run(2);
		// The ray's local rotation is expected to match Euler(90, 0, 3 * time), which is checked
		// by where it sends the right vector within 0.02.
		Vector3 expected = Quaternion.Euler(90, 0, 3 * Time.time) * Vector3.right;
		Assert.True(Vector3.Distance(expected, ray.localRotation * Vector3.right) < 0.02f);

		for (int i = 0; i < 400 && !Play.Controller.CanPlay(); i++) EngineHost.Step();
		EngineHost.Run(1);
		shown = System.Array.Find(scenes, s => s.position.x == 0);
		float bullX = Mathf.Abs(shown.GetChild(0).localPosition.x);
		// A second into play, the shown scene's first child has moved between 100 and 250 away
		// from x 0, in either direction.
		Assert.True(bullX > 100 && bullX < 250);
	}

	[Fact]
	public void TheRhythmFlashHidesOnItsHideState()
	{
		Play.Scene(5, MissionController.GAMETYPE_STORY);
		GameObject ray = GameObject.Find("BlueRay");
		EngineHost.Step();
		Assert.False(ray.renderer.enabled);
		// The ray is hidden on the first frame and shows again on the frame after the animator
		// reports the Base Layer.Ray state.
		ray.GetComponent<Animator>().state = "Base Layer.Ray";
		EngineHost.Step();
		Assert.True(ray.renderer.enabled);
	}
}
