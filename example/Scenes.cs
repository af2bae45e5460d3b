using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The build's scene list, each scene built in code with the game's classes wired as a scene
/// wires them: 0 title, 1 to 6 the missions, 7 menu, 8 comic intro. Art and sound are blank
/// placeholders.
/// </summary>
public static partial class Scenes
{
	public const int Title = 0, Menu = 7, Comic = 8;

	public static void Register()
	{
		EngineHost.scenes[Title] = BuildTitle;
		EngineHost.scenes[1] = BuildMission1;
		EngineHost.scenes[2] = BuildMission2;
		EngineHost.scenes[3] = BuildMission3;
		EngineHost.scenes[4] = BuildMission4;
		EngineHost.scenes[5] = BuildMission5;
		EngineHost.scenes[6] = BuildMission6;
		EngineHost.scenes[Menu] = BuildMenu;
		EngineHost.scenes[Comic] = BuildComic;
	}

	/// <summary>A new run from the first scene, Random seeded.</summary>
	public static void Start(int seed)
	{
		Register();
		EngineHost.Reset(seed);
		EngineHost.LoadScene(Title);
	}

	// ---- placeholders and building blocks ----

	static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

	public static Sprite SpriteAsset(string name)
	{
		Object found;
		if (!assets.TryGetValue("s:" + name, out found)) assets["s:" + name] = found = new Sprite { name = name, texture = (Texture2D)TextureAsset(name) };
		return (Sprite)found;
	}

	public static Texture TextureAsset(string name)
	{
		Object found;
		if (!assets.TryGetValue("t:" + name, out found)) assets["t:" + name] = found = new Texture2D(64, 64) { name = name };
		return (Texture)found;
	}

	/// <summary>A silent clip, the same object each time for the same name.</summary>
	public static AudioClip Clip(string name, float seconds = 1)
	{
		Object found;
		if (!assets.TryGetValue("a:" + name, out found)) assets["a:" + name] = found = AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
		return (AudioClip)found;
	}

	public static GameObject Obj(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null)
		{
			go.transform.parent = parent;
			go.transform.localPosition = position;
			go.transform.localRotation = Quaternion.identity;
		}
		else go.transform.position = position;
		return go;
	}

	public static SpriteRenderer SpriteOn(GameObject go, string sprite)
	{
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = SpriteAsset(sprite);
		return r;
	}

	public static MeshRenderer MeshOn(GameObject go, string texture = null, float alpha = 1)
	{
		MeshRenderer r = go.AddComponent<MeshRenderer>();
		if (texture != null) r.material.mainTexture = TextureAsset(texture);
		r.material.color = new Color(1, 1, 1, alpha);
		return r;
	}

	public static TextMesh TextOn(GameObject go, string text)
	{
		MeshOn(go);
		TextMesh t = go.AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	public static Collider BoxOn(GameObject go, Vector3 size, bool isTrigger = false)
	{
		Collider c = go.AddComponent<Collider>();
		c.size = size;
		c.isTrigger = isTrigger;
		return c;
	}

	public static Camera MainCamera(Vector3 position, Quaternion rotation, float size)
	{
		GameObject go = Obj("Main Camera", position, null, "MainCamera");
		go.transform.rotation = rotation;
		Camera cam = go.AddComponent<Camera>();
		cam.orthographicSize = size;
		return cam;
	}

	/// <summary>The full-screen fade in front of the camera, named SceneFade.</summary>
	public static sceneFade Fade(Camera cam, float alpha)
	{
		GameObject go = Obj("SceneFade", new Vector3(0, 0, 0.5f), cam.transform);
		go.transform.localScale = new Vector3(2 * cam.orthographicSize * cam.aspect, 2 * cam.orthographicSize, 1);
		MeshOn(go, "black", alpha);
		return go.AddComponent<sceneFade>();
	}

	/// <summary>The AudioSingleton (four music channels, four effect channels) and the scene's AudioManager.</summary>
	public static AudioManager Music(params string[] music)
	{
		GameObject singleton = Obj("AudioSingleton", Vector3.zero);
		for (int i = 0; i < AudioSingleton.MUSIC_CHANNELS + 4; i++) singleton.AddComponent<AudioSource>();
		singleton.AddComponent<AudioSingleton>();
		AudioManager manager = Obj("AudioManager", Vector3.zero).AddComponent<AudioManager>();
		manager.audioClips = new AudioClip[music.Length];
		manager.volumes = new float[music.Length];
		for (int i = 0; i < music.Length; i++)
		{
			manager.audioClips[i] = Clip(music[i], 300);
			manager.volumes[i] = 0.8f;
		}
		return manager;
	}

	/// <summary>A sprite button with a collider, in the camera's view.</summary>
	public static GameObject Tappable(string name, Vector3 position, Transform parent)
	{
		GameObject go = Obj(name, position, parent);
		go.transform.localScale = new Vector3(1.5f, 1, 1);
		SpriteOn(go, "button_" + name);
		BoxOn(go, new Vector3(1, 1, 0.2f));
		return go;
	}

	/// <summary>A button that leads on to a scene, storing a game type where it has one.</summary>
	public static RunScene Button(string name, Vector3 position, Transform parent, int nextScene, int gameType = -1)
	{
		RunScene run = Tappable(name, position, parent).AddComponent<RunScene>();
		run.nextScene = nextScene;
		run.gameType = gameType;
		run.onClickTexture = SpriteAsset("button_" + name + "_pressed");
		run.clickSound = Clip("click");
		return run;
	}

	/// <summary>SpamPool tagged "SpamPool", its Spam prefab with background and text children.</summary>
	public static SpamPool Popups()
	{
		GameObject prefab = Obj("Spam", Vector3.zero);
		Spam spam = prefab.AddComponent<Spam>();
		spam.background = Obj("Background", Vector3.zero, prefab.transform);
		MeshOn(spam.background, "spam");
		spam.text = Obj("Text", new Vector3(0, 0.1f, 0), prefab.transform);
		TextOn(spam.text, "");
		BoxOn(prefab, Vector3.one);
		EngineHost.MakePrefab(prefab);
		SpamPool pool = Obj("SpamPool", Vector3.zero, null, "SpamPool").AddComponent<SpamPool>();
		pool.spamObject = spam;
		return pool;
	}

	// ---- the title and the menu ----

	static void BuildTitle()
	{
		Camera cam = MainCamera(new Vector3(0, 0, -10), Quaternion.identity, 5);
		cam.gameObject.AddComponent<CamRescaler>();
		Fade(cam, 0);
		Music("music_title");
		SpriteOn(Obj("TitleScreen", Vector3.zero), "title");
		WaitScreen wait = Obj("WaitScreen", Vector3.zero).AddComponent<WaitScreen>();
		wait.timeToAwake = 2;
		wait.nextScene = Menu;
	}

	static void BuildMenu()
	{
		Camera cam = MainCamera(new Vector3(0, 0, -10), Quaternion.identity, 5);
		cam.gameObject.AddComponent<ViewController>().isLandscape = true;
		Fade(cam, 0);
		Music("music_menu");
		GameObject options = Obj("Options", Vector3.zero);
		options.AddComponent<StartingOptions>();
		GameObject ripple = Obj("InputEffect", Vector3.zero);
		GUITexture texture = ripple.AddComponent<GUITexture>();
		texture.pixelInset = new Rect(0, 0, 120, 120);
		texture.texture = TextureAsset("ripple");
		ripple.AddComponent<InputEffect>().texture = texture;
		SpriteOn(Obj("MenuBackground", new Vector3(0, 0, 5)), "menu");
		string[] types = { "Story", "Metro", "Survival" };
		for (int i = 0; i < types.Length; i++) Button(types[i], new Vector3(-4 + 4 * i, 3.5f, 0), null, Menu, i).doBoing = false;
		for (int i = 1; i <= 6; i++) Button("Mission" + i, new Vector3(-8.75f + 2.5f * i, 1, 0), null, i);
		Button("Comic", new Vector3(0, -1.5f, 0), null, Comic);
		ShareButton.Social[] socials = { ShareButton.Social.None, ShareButton.Social.Facebook, ShareButton.Social.Twitter, ShareButton.Social.Plus };
		for (int i = 0; i < socials.Length; i++)
		{
			GameObject go = Obj("Share" + socials[i], new Vector3(-6 + 4 * i, -4, 0));
			SpriteOn(go, "share_" + socials[i]);
			BoxOn(go, new Vector3(1, 1, 0.2f));
			ShareButton share = go.AddComponent<ShareButton>();
			share.social = socials[i];
			share.url = "http://localhost/game";
			share.clickSound = Clip("click");
		}
	}

	// ---- the round's common objects ----

	/// <summary>
	/// What every mission scene holds: the object tagged "MissionController" (MissionController,
	/// ScorerManager, AndroidHomeKey and the leaderboard stand-in), SceneFade, the HUD in front of the
	/// camera, the pause objects and the music. The mission adds its own script to the returned object.
	/// </summary>
	public static GameObject Round(Camera cam, string music, float maxMissionPoints = 10000, float maxGameTime = 60)
	{
		float h = cam.orthographicSize, w = h * cam.aspect;
		Transform hud = cam.transform;
		Fade(cam, 1);
		Music(music);

		TextMesh points = TextOn(Obj("PointsText", new Vector3(-0.7f * w, 0.85f * h, 1), hud), "0");
		TextMesh timer = TextOn(Obj("TimerText", new Vector3(0, 0.85f * h, 1), hud), "--");
		GameObject lifeFrame = Obj("LifeBarFrame", new Vector3(0.6f * w, 0.85f * h, 1.1f), hud, "LifeBarHide");
		SpriteOn(lifeFrame, "lifebar_frame");
		SpriteOn(Obj("LifeBar", new Vector3(0.6f * w, 0.85f * h, 1), hud, "LifeBar"), "lifebar");
		// The eyes hide with the frame where ScorerManager.HideLife hides the life bar.
		SpriteOn(Obj("Eyes", new Vector3(0.25f * w, 0, -0.1f), lifeFrame.transform, "Eyes"), "lifebar_idle");
		GameObject frame = Obj("HudFrame", Vector3.zero, hud);
		frame.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 50);
		frame.AddComponent<ScorerResizer>();

		GameObject counter = Obj("Countdown", new Vector3(0, 0, 1), hud);
		TextOn(counter, "3");
		counter.AddComponent<Countdown>();

		GameObject result = Obj("ResultScreen", new Vector3(0, 0, 1.5f), hud);
		SpriteOn(result, "result");
		PointScreen pointScreen = result.AddComponent<PointScreen>();
		pointScreen.pointsText = TextOn(Obj("ResultPoints", new Vector3(0, 0.3f * h, -0.1f), result.transform), "");
		Tappable("Again", new Vector3(-0.3f * w, -0.5f * h, -0.1f), result.transform).AddComponent<ResultButton>().restart = true;
		Tappable("Back", new Vector3(0.3f * w, -0.5f * h, -0.1f), result.transform).AddComponent<ResultButton>();
		result.SetActive(false);

		// The pause screen covers the view in front of the round, so that a tap while paused lands on it.
		GameObject pause = Obj("PauseMenu", new Vector3(0, 0, 1.2f), hud, "Menu");
		pause.transform.localScale = new Vector3(2 * w, 2 * h, 1);
		SpriteOn(pause, "pause").enabled = false;
		BoxOn(pause, Vector3.one).enabled = false;
		pause.AddComponent<ResumeButton>();

		GameObject controller = Obj("MissionController", Vector3.zero, null, "MissionController");
		MissionController mission = controller.AddComponent<MissionController>();
		mission.timeToStart = 1;
		mission.countDowntime = 3;
		mission.maxGameTime = maxGameTime;
		mission.timeOutTime = 2;
		mission.counter = counter;
		mission.resultToScreen = result;
		mission.timerText = timer;
		ScorerManager scorer = controller.AddComponent<ScorerManager>();
		scorer.maxMissionPoints = maxMissionPoints;
		scorer.lifeGrowSpeed = 50;
		scorer.textMesh = points;
		controller.AddComponent<AndroidHomeKey>();
		controller.AddComponent<LeaderboardUtils>();
		return controller;
	}
}
