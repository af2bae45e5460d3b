using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Mission_5's scene: four keys in a row at the bottom, notes falling to them from the top, the
	/// power bar on the right, the blue ray and the explosion over the keys; the chart and the song
	/// come from Resources (mission5_chart.txt names mission5_song.wav). The media player is built
	/// before the round's objects so that its Start (which takes its AudioSource) runs before
	/// Mission_5's, which hands it the song at once.
	/// </summary>
	static void BuildMission5()
	{
		Camera cam = MainCamera(new Vector3(0, 0, -10), Quaternion.identity, 5);
		SpriteOn(Obj("Stage", new Vector3(0, 0, 5)), "stage5").transform.localScale = new Vector3(17, 10, 1);

		Color[] colors = { new Color(0, 1, 0, 1), new Color(1, 0, 0, 1), new Color(1, 1, 0, 1), new Color(0, 0, 1, 1) };
		Key[] keys = new Key[colors.Length];
		for (int i = 0; i < keys.Length; i++)
		{
			float x = -3 + 2 * i;
			GameObject go = Obj("Key" + (i + 1), new Vector3(x, -3, 0));
			BoxOn(go, new Vector3(1.6f, 1.2f, 1));
			Key key = keys[i] = go.AddComponent<Key>();
			key.button = Obj("Key" + (i + 1) + "Button", new Vector3(0, 0, 0.1f), go.transform);
			key.button.transform.localScale = new Vector3(1.5f, 0.8f, 1);
			SpriteOn(key.button, "key_button");
			key.entrance = new Vector3(x, 5.5f, 0);
			key.input = new Vector3(x, 4, 0);
			key.output = new Vector3(x, -3, 0);
			key.exit = new Vector3(x, -5.5f, 0);
			key.color = colors[i];
		}

		string[] noteSprites = { "note", "note_star" };
		Note[] notes = new Note[noteSprites.Length];
		for (int i = 0; i < notes.Length; i++)
		{
			GameObject go = Obj(i == 0 ? "Note" : "NoteStar", Vector3.zero);
			go.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			SpriteOn(go, noteSprites[i]);
			notes[i] = go.AddComponent<Note>();
			EngineHost.MakePrefab(go);
		}

		GameObject bar = Obj("PowerBar", new Vector3(6.5f, 0.5f, 0));
		SpriteOn(Obj("PowerBarFrame", new Vector3(0, 0, 0.1f), bar.transform), "powerbar").transform.localScale = new Vector3(0.6f, 4, 1);
		PowerBar powerBar = bar.AddComponent<PowerBar>();
		powerBar.meter = Obj("PowerMeter", Vector3.zero, bar.transform);
		powerBar.meter.transform.localScale = new Vector3(0.6f, 4, 1);
		SpriteOn(powerBar.meter, "powerbar_cover");
		powerBar.button = Obj("PowerButton", new Vector3(0, -3.5f, -0.1f), bar.transform, "PowerButton");
		powerBar.button.transform.localScale = new Vector3(1.4f, 1.4f, 1);
		SpriteOn(powerBar.button, "power_button");
		BoxOn(powerBar.button, new Vector3(1, 1, 0.2f));
		powerBar.onClickTexture = SpriteAsset("power_button_pressed");
		powerBar.activateSound = Clip("power_activate");

		GameObject player = Obj("MediaPlayer", Vector3.zero);
		player.AddComponent<AudioSource>();
		MediaPlayer media = player.AddComponent<MediaPlayer>();
		media.keys = keys;
		media.note = notes;
		media.powerBar = powerBar;
		media.blueRay = Flash("BlueRay", new Vector3(0, -3, -0.2f), new Vector3(8, 1.5f, 1));
		media.explosion = Flash("Explosion", new Vector3(0, -3, -0.3f), new Vector3(3, 3, 1));

		Mission_5 mission = Round(cam, "music_mission5").AddComponent<Mission_5>();
		mission.mediaPlayer = media;
		mission.tabResource = "mission5_chart";
		mission.powerBar = powerBar;
	}

	/// <summary>An animated sprite that hides itself while its Animator rests in the Hide state.</summary>
	static Animator Flash(string name, Vector3 position, Vector3 scale)
	{
		GameObject go = Obj(name, position);
		go.transform.localScale = scale;
		SpriteOn(go, name.ToLower());
		Animator animator = go.AddComponent<Animator>();
		animator.state = "Base Layer.Hide";
		go.AddComponent<HideOnAnimationEnds>();
		return animator;
	}
}
