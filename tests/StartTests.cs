/*
 * Starts from the title, the menu and the audio singleton and checks their taps, fades, stored
 * preferences, the tap ripple, the share buttons and the audio channel rules. Scene loads wait for
 * a fade, so each test runs game time between a tap and its check. The audio singleton keeps one
 * instance across scene loads, fading its music channels in and out and placing sound effects on
 * the channels after the music ones.
 */
using UnityEngine;
using Xunit;

/// <summary>The title, the menu, share, music and pause, from their own starts.</summary>
public class StartTests
{
	static Material FadeMaterial() { return GameObject.Find("SceneFade").renderer.material; }

	[Fact]
	public void TitleTapAfterTimeToAwakeFadesOutAndLoadsTheMenu()
	{
		Scenes.Start(1);
		EngineHost.Run(1);
		// A tap in the title's first second is too early, so the title stays.
		EngineHost.Tap(400, 240);
		EngineHost.Run(1.5f);
		Assert.Equal(Scenes.Title, Application.loadedLevel);
		// The camera aspect is 800 / 480 = 5 / 3.
		Assert.Equal(5f / 3f, Camera.main.aspect, 3);

		EngineHost.Tap(400, 240);
		EngineHost.Run(0.5f);
		// Half a second after the tap the fade is partway, at alpha 0.3 to 0.8.
		Assert.InRange(FadeMaterial().color.a, 0.3f, 0.8f);
		EngineHost.Run(0.6f);
		Assert.Equal(Scenes.Menu, Application.loadedLevel);
	}

	[Fact]
	public void MenuSetsOptionsATypeButtonStoresItsTypeAndLeadsBackAndAMissionButtonClicksFadesAndLoadsItsMission()
	{
		Play.Scene(Scenes.Menu);
		EngineHost.Run(1.25f);
		// The menu writes its default preferences: sound on and language English.
		Assert.Equal(1, PlayerPrefs.GetInt("SOUNDON"));
		Assert.Equal("English", PlayerPrefs.GetString("LANGID"));
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		Assert.Equal(800, Screen.width);
		Assert.Equal("music_menu", AudioSingleton.Instance[0].name);
		Assert.Equal(0.8f, GameObject.Find("AudioSingleton").GetComponents<AudioSource>()[0].volume, 3);

		Play.Tap("Metro");
		Play.Tap("Survival");
		EngineHost.Run(1.6f);
		Play.Tap("Metro");
		// GameType is stored as 1 straight after the Metro tap, before any frame runs.
		Assert.Equal(1, PlayerPrefs.GetInt("GameType"));
		EngineHost.Run(1.6f);

		GameObject button = GameObject.Find("Mission3");
		Assert.NotEqual(1.5f, button.transform.localScale.x);
		Play.Tap("Mission3");
		Assert.Equal("button_Mission3_pressed", ((SpriteRenderer)button.renderer).sprite.name);
		// The click plays on the first channel after the music channels.
		Assert.Equal("click", GameObject.Find("AudioSingleton").GetComponents<AudioSource>()[AudioSingleton.MUSIC_CHANNELS].clip.name);
		EngineHost.Run(1);
		// ActualScene holds 2 while the level loaded next is 3.
		Assert.Equal(2, PlayerPrefs.GetInt("ActualScene"));
		Assert.True(Play.Logged("FadeOutAll_3"));
		Assert.True(FadeMaterial().color.a > 0.3f);
		EngineHost.Run(0.6f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("GameType"));
	}

	[Fact]
	public void RunSceneStoresActualSceneOnlyForMissions()
	{
		Play.Scene(Scenes.Menu);
		EngineHost.Run(0.1f);
		Play.Tap("Comic");
		EngineHost.Run(0.6f);
		// Scenes that are not missions store -1.
		Assert.Equal(-1, PlayerPrefs.GetInt("ActualScene"));
		EngineHost.Run(1);
		Assert.Equal(Scenes.Comic, Application.loadedLevel);
	}

	[Fact]
	public void TheRippleGrowsWhereThePlayerTaps()
	{
		Play.Scene(Scenes.Menu);
		EngineHost.Run(0.1f);
		EngineHost.Tap(200, 100);
		GUITexture ripple = GameObject.Find("InputEffect").guiTexture;
		Assert.True(ripple.pixelInset.width > 0 && ripple.pixelInset.width < 120);
		// The ripple is centred on the tap's x of 200 and collapses to width 0 within 0.3 seconds.
		Assert.Equal(200, ripple.pixelInset.x + ripple.pixelInset.width / 2, 2);
		EngineHost.Run(0.3f);
		Assert.Equal(0, ripple.pixelInset.width);
	}

	[Fact]
	public void EachShareButtonOpensItsAddress()
	{
		Play.Scene(Scenes.Menu);
		EngineHost.Run(0.1f);
		// Each button logs its address, with the game's address percent-encoded inside the sharing
		// ones.
		foreach (string name in new[] { "ShareNone", "ShareFacebook", "ShareTwitter", "SharePlus" }) Play.Tap(name);
		Assert.True(Play.Logged("OpenURL: http://localhost/game"));
		Assert.True(Play.Logged("OpenURL: https://www.facebook.com/sharer/sharer.php?u=http%3A%2F%2Flocalhost%2Fgame"));
		Assert.True(Play.Logged("OpenURL: https://twitter.com/home?status=http%3A%2F%2Flocalhost%2Fgame"));
		Assert.True(Play.Logged("OpenURL: https://plus.google.com/share?url=http%3A%2F%2Flocalhost%2Fgame"));
	}

	[Fact]
	public void AudioSingletonFadesMusicChannelsAndDropsEffectsWhenAllAreBusy()
	{
		Play.Scene(Scenes.Title);
		EngineHost.Run(1.1f);
		AudioSingleton audio = AudioSingleton.Instance;
		AudioSource[] sources = audio.GetComponents<AudioSource>();
		audio.SetClip(1, Scenes.Clip("tune"), 0.5f);
		EngineHost.Run(0.2f);
		// The new clip fades up toward its 0.5 volume, and reaches it after about 0.7 seconds.
		Assert.InRange(sources[1].volume, 0.1f, 0.3f);
		EngineHost.Run(0.5f);
		Assert.Equal(0.5f, sources[1].volume);
		audio.StopChannel(1);
		EngineHost.Run(1);
		Assert.False(sources[1].isPlaying);
		// A stopped channel fades out, stops and clears its clip.
		Assert.Null(sources[1].clip);
		audio.SetClip(1, Scenes.Clip("tune"), 0.5f);
		EngineHost.Run(0.7f);
		audio.StopChannel(1);
		EngineHost.Run(0.2f);
		// A new clip set while the channel is still fading out replaces the old one and plays.
		audio.SetClip(1, Scenes.Clip("next"), 0.5f);
		EngineHost.Run(1);
		Assert.Equal("next", sources[1].clip.name);
		Assert.True(sources[1].isPlaying);

		for (int i = 0; i < 5; i++) audio.SetEffect(Scenes.Clip("fx" + i));
		Assert.Equal("fx3", sources[7].clip.name);
		// fx3 lands in the last source, and fx4, finding every effect channel busy, is dropped.
		Assert.DoesNotContain(sources, s => s.clip && s.clip.name == "fx4");

		EngineHost.Run(1);
		EngineHost.Tap(400, 240);
		EngineHost.Run(1.1f);
		Assert.Same(audio, AudioSingleton.Instance);
		// Loading the menu keeps the same audio singleton and leaves only one.
		Assert.Single(Object.FindObjectsOfType(typeof(AudioSingleton)));
	}

	[Fact]
	public void AudioManagerRefusesClipsWithoutVolumes()
	{
		Play.Scene(Scenes.Title);
		AudioManager manager = new GameObject("Second").AddComponent<AudioManager>();
		manager.audioClips = new[] { Scenes.Clip("a"), Scenes.Clip("b") };
		// Two clips with a single volume make AudioManager log the exception on its first frame.
		manager.volumes = new[] { 1f };
		EngineHost.Step();
		Assert.True(Play.Logged("UnityException: Set same volumes as audioclips"));
	}
}
