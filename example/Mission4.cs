using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Mission_4's scene, the bull run: the runner's four lanes (y -25, -15, -5, 5) are the heights
	/// ObstacleSet lines its waves on; runner, blockers and bulls share the depth band 473..543 and
	/// their colliders are deep enough in z that only the lane (y) decides what meets.
	/// </summary>
	static void BuildMission4()
	{
		Camera cam = MainCamera(new Vector3(0, -8, 0), Quaternion.identity, 25);
		cam.gameObject.AddComponent<CamShake>();
		GameObject controller = Round(cam, "music_mission4");
		// Mission_4 pauses music channel 3 until the run starts: the crowd on the fourth channel.
		AudioManager music = Object.FindObjectOfType(typeof(AudioManager)) as AudioManager;
		string[] clips = { "music_mission4", "mission4_street", "mission4_bells", "mission4_crowd" };
		music.audioClips = new AudioClip[clips.Length];
		music.volumes = new float[clips.Length];
		for (int i = 0; i < clips.Length; i++)
		{
			music.audioClips[i] = Clip(clips[i], 300);
			music.volumes[i] = 0.8f;
		}

		GameObject runner = Obj("Runner", new Vector3(0, 5, 543));
		runner.transform.localScale = new Vector3(3, 4, 1);
		SpriteOn(runner, "runner");
		runner.AddComponent<Animator>();
		BoxOn(runner, new Vector3(1, 1, 30), true);
		runner.AddComponent<Rigidbody>();
		Runner run = runner.AddComponent<Runner>();
		run.limitUp = 5;
		run.limitDown = -25;
		run.limitLeft = -25;
		run.limitRight = 30;
		run.ySpeed = 20;
		// A drag's direction is taken with the runner's depth in it, so the x part is small.
		run.xAccel = 60;
		run.xDeccel = 30;
		run.itemSound = Clip("item");
		run.barrelSound = Clip("barrel");
		controller.AddComponent<Mission_4>().runner = runner;

		ObstacleSet set = Obj("ObstacleSet", Vector3.zero).AddComponent<ObstacleSet>();
		GameObject street = Obj("Street", new Vector3(0, -8, 600), set.transform);
		street.transform.localScale = new Vector3(90, 55, 1);
		set.backMesh = MeshOn(street, "street");
		set.obstacle = BlockerPrefab("Bokata", "Bokata", 2, 15);
		// One barrel and one katxi, sent again every 4 s: fast enough to cross the runner's ground.
		set.barrel = BlockerPrefab("Barrel", "Enemy", 3, 30);
		set.katxi = BlockerPrefab("Katxi", "Katxi", 2, 30);

		BullSet bullSet = Obj("BullSet", Vector3.zero).AddComponent<BullSet>();
		float[] lanes = { -22, -15, -5, 5 };
		for (int i = 0; i < lanes.Length; i++)
		{
			GameObject bull = Obj("Bull" + i, new Vector3(-35, lanes[i], 500), bullSet.transform, "Bull");
			bull.transform.localScale = new Vector3(6, 4, 1);
			SpriteOn(bull, "bull");
			BoxOn(bull, new Vector3(1, 1, 20), true);
			BullFollower follower = bull.AddComponent<BullFollower>();
			if (i == 0) bullSet.bull = follower;
		}
	}

	/// <summary>A Blocker prefab: sprite, animator and a trigger box 10 deep.</summary>
	static GameObject BlockerPrefab(string name, string tag, float size, float speed)
	{
		GameObject go = Obj(name, new Vector3(50, 0, 0), null, tag);
		go.transform.localScale = new Vector3(size, size, 1);
		SpriteOn(go, name.ToLower());
		go.AddComponent<Animator>();
		BoxOn(go, new Vector3(1, 1, 10), true);
		go.AddComponent<Blocker>().speed = speed;
		return EngineHost.MakePrefab(go);
	}
}
