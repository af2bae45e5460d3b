using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Mission_3's scene: the round's common objects and the mission's own. The play plane is
	/// horizontal (world y up): spotlights lie at y 0 within x ±130, z ±75, the background scenes
	/// below them, and the camera looks down from 50 units over them, inside Mission_3's 100-unit
	/// raycast. The art stands for 10-unit planes, so a spotlight of scale 6 has an input ring 60 wide.
	/// </summary>
	static void BuildMission3()
	{
		Camera cam = MainCamera(new Vector3(0, 50, 0), Quaternion.Euler(90, 0, 0), 90);
		cam.gameObject.AddComponent<CamShake>();
		Mission_3 mission = Round(cam, "music_mission3").AddComponent<Mission_3>();
		Popups();

		// the spotlight prefab: the fixed inner ring (Input) and the shrinking outer ring (Output)
		GameObject spot = Obj("Spotlight", Vector3.zero, null, "Spotlight");
		MeshOn(Obj("Input", new Vector3(0, 0.2f, 0), spot.transform), "spot_input_0");
		MeshOn(Obj("Output", new Vector3(0, 0.1f, 0), spot.transform), "spot_output_0");
		spot.AddComponent<SphereCollider>().radius = 4;
		Spotlight spotlight = spot.AddComponent<Spotlight>();
		spotlight.input = new[] { TextureAsset("spot_input_0"), TextureAsset("spot_input_1") };
		spotlight.output = new[] { TextureAsset("spot_output_0"), TextureAsset("spot_output_1") };
		EngineHost.MakePrefab(spot);

		// the background scenes start hidden (x 1000) and before BackgroundManager, which shows one
		BackgroundMovie[] movies = new BackgroundMovie[3];
		for (int i = 0; i < movies.Length; i++)
		{
			GameObject scene = Obj("Scene" + (i + 1), new Vector3(1000, -40, 0));
			BackgroundMovie movie = scene.AddComponent<BackgroundMovie>();
			movie.animationTime = 4;
			MovieParts(scene.transform, "scene" + (i + 1), out movie.bull, out movie.man, out movie.movementLines, out movie.background);
			movie.bull.transform.localScale = new Vector3(8, 1, 6);
			movie.man.transform.localScale = new Vector3(4, 1, 8);
			movies[i] = movie;
		}
		GameObject result = Obj("ResultMovie", new Vector3(1000, -30, 0));
		ResultMovie resultMovie = result.AddComponent<ResultMovie>();
		resultMovie.animationTime = 2;
		MovieParts(result.transform, "result", out resultMovie.bull, out resultMovie.man, out resultMovie.movementLines, out resultMovie.background);
		resultMovie.textures = new[] { TextureAsset("result_man"), TextureAsset("result_man_dodge"), TextureAsset("result_man_caught") };
		resultMovie.bullAudio = Clip("bull");
		resultMovie.okAudio = Clip("result_ok");
		resultMovie.badAudio = Clip("result_bad");
		BackgroundManager manager = Obj("BackgroundManager", Vector3.zero).AddComponent<BackgroundManager>();
		manager.movies = movies;
		manager.resultMovie = resultMovie;

		// the crew at the bottom edge and the god rays over the stage
		for (int i = 0; i < 4; i++)
		{
			GameObject crew = Obj("Crew" + (i + 1), new Vector3(-105 + 70 * i, 10, -82));
			crew.transform.localScale = new Vector3(3, 1, 2);
			MeshOn(crew, "crew" + (i + 1));
			crew.AddComponent<Crew>().direction = i % 2 == 0 ? 1 : -1;
		}
		for (int i = 0; i < 2; i++)
		{
			GameObject ray = Obj("GodRay" + (i + 1), new Vector3(-70 + 140 * i, 5, 60));
			ray.transform.rotation = Quaternion.Euler(90, 0, 0);
			ray.transform.localScale = new Vector3(40, 120, 1);
			MeshOn(ray, "godray", 0.4f);
			ray.AddComponent<GodRayRotation>();
		}

		mission.backgroundManager = manager;
		mission.spotlightObject = spotlight;
		mission.burstTime = 2.5f;
		mission.okClick = Clip("ok_click");
		mission.badClick = Clip("bad_click");
	}

	/// <summary>A movie's bull, man, movement lines and backdrop, children of its root.</summary>
	static void MovieParts(Transform root, string art, out GameObject bull, out GameObject man, out GameObject lines, out GameObject background)
	{
		bull = Obj("Bull", new Vector3(100, -10, -25), root);
		MeshOn(bull, art + "_bull");
		man = Obj("Man", new Vector3(-100, -20, 4), root);
		MeshOn(man, art + "_man");
		lines = Obj("MovementLines", new Vector3(0, -5, 0), root);
		lines.transform.localScale = new Vector3(30, 1, 18);
		MeshOn(lines, art + "_lines", 0.5f);
		background = Obj("Background", new Vector3(0, -30, 0), root);
		background.transform.localScale = new Vector3(30, 1, 18);
		MeshOn(background, art + "_background");
	}
}
