using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Mission_2's scene: the firework rises along +y and steers in x and z; the camera follows it
	/// from 10 below, looking up (screen right is +x, screen up is -z), so a dartboard is left below
	/// once the camera passes it. The calibration board's trigger is a column that holds the
	/// firework while it is under the board.
	/// </summary>
	static void BuildMission2()
	{
		Camera cam = MainCamera(new Vector3(0, -10, 0), Quaternion.Euler(-90, 0, 0), 5);
		GameObject controller = Round(cam, "music_mission2");
		// Play starts when the calibration ends, not when this runs out.
		controller.GetComponent<MissionController>().countDowntime = 1000;
		Popups();

		GameObject player = Obj("Firework", Vector3.zero, null, "Player");
		MeshOn(player, "firework");
		BoxOn(player, Vector3.one);
		player.AddComponent<Rigidbody>();
		FireworkMovement movement = player.AddComponent<FireworkMovement>();
		movement.lineRenderer = Obj("Line", Vector3.zero, player.transform).AddComponent<LineRenderer>();
		movement.trailRenderer = Obj("Trail", Vector3.zero, player.transform).AddComponent<TrailRenderer>();
		movement.particleSystemRenderer = Obj("Sparks", Vector3.zero, player.transform).AddComponent<ParticleSystemRenderer>();
		FollowFirework follow = cam.gameObject.AddComponent<FollowFirework>();
		follow.player = player;
		follow.prespective = 2;

		GameObject board = Obj("CalibrationDartboard", new Vector3(0, 5, 0), null, "CalibrationDartboard");
		MeshOn(board, "calibration_dartboard");
		BoxOn(board, new Vector3(3, 6, 3), true).center = new Vector3(0, -2.5f, 0);
		CalibrationDartboard calibration = board.AddComponent<CalibrationDartboard>();
		calibration.player = player;
		GameObject counter = Obj("CalibrationCountdown", new Vector3(0, -1, 0), board.transform);
		TextOn(counter, "3");
		calibration.countdown = counter.AddComponent<Countdown>();

		GameObject dartboard = Obj("Dartboard", Vector3.zero);
		MeshOn(dartboard, "dartboard");
		BoxOn(dartboard, new Vector3(1, 1, 2), true);
		MeshOn(Obj("Crossaim", Vector3.zero, dartboard.transform), "crossaim");
		ScoreByCollision score = dartboard.AddComponent<ScoreByCollision>();
		score.pointRenderer = MeshOn(Obj("Points", new Vector3(0, 0, -0.01f), dartboard.transform), "dartboard_points");
		dartboard.AddComponent<FireworkCrossPoint>();
		EngineHost.MakePrefab(dartboard);

		// Backdrop under the camera: local z is up the sky, local y is down the screen's -z.
		GameObject sky = Obj("Sky", new Vector3(0, 0, 300), cam.transform);
		sky.transform.localScale = new Vector3(40, 24, 1);
		MeshOn(sky, "sky_stars");
		sky.AddComponent<SkyScroller>().missionController = controller.GetComponent<MissionController>();
		sky.AddComponent<AlphaTween>();
		GameObject moon = Obj("Moon", new Vector3(60, 30, 250), cam.transform);
		moon.transform.localScale = new Vector3(8, 8, 1);
		MeshOn(moon, "moon");
		GameObject smoke = Obj("Smoke", new Vector3(0, -60, 20), cam.transform);
		smoke.transform.localScale = new Vector3(30, 50, 1);
		MeshOn(smoke, "smoke_0");
		MaterialSwaper swaper = smoke.AddComponent<MaterialSwaper>();
		swaper.textures = new[] { TextureAsset("smoke_0"), TextureAsset("smoke_1"), TextureAsset("smoke_2") };

		Mission_2 mission = controller.AddComponent<Mission_2>();
		mission.BOUNDARY = new Vector2(8, 4.5f);
		mission.dartboard = dartboard;
		mission.player = player;
		mission.moonMove = moon.AddComponent<MoonMove>();
		mission.materialSwaper = swaper;
	}
}
