/*
 * Plays the comic intro on the simulated clock and follows the main camera. It travels to x 20 and
 * holds there, then moves on to x 40 while a tap does not skip it. Once the music fades, it
 * follows the hero at z -5, and a later tap loads the menu.
 */
using UnityEngine;
using Xunit;

public class ComicIntroTests
{
	static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " != " + actual); }

	[Fact]
	public void TheCameraTravelsAndHoldsAtEachPositionThenTheMusicFadesItFollowsAndATapGoesToTheMenu()
	{
		Play.Scene(Scenes.Comic);
		Transform cam = Camera.main.transform;
		ComicScreen comic = (ComicScreen)Object.FindObjectOfType(typeof(ComicScreen));
		EngineHost.Run(3.5f);
		Near(new Vector3(20, 0, -10), cam.position);
		Near(Vector3.forward, cam.forward);
		EngineHost.Run(0.4f);
		Near(new Vector3(20, 0, -10), cam.position);
		EngineHost.Run(1);
		// One second after the hold, the camera is between the two stops: it has left x 20 but has
		// not reached x 40.
		Assert.InRange(cam.position.x, 20.01f, 39.99f);
		EngineHost.Tap(400, 240);
		EngineHost.Run(3);
		Near(new Vector3(40, 0, -10), cam.position);
		Assert.Equal(Scenes.Comic, Application.loadedLevel);
		Assert.False(comic.isDone);
		Assert.Equal("music_comic", AudioSingleton.Instance[0].name);

		EngineHost.Run(4.2f);
		Assert.True(Play.Logged("FadeOutAll"));
		Assert.True(comic.isDone);
		EngineHost.Step();
		Near(new Vector3(62, -2, -5), cam.position);
		GameObject.Find("Hero").transform.position = new Vector3(70, 1, -1);
		EngineHost.Step();
		// Moving the hero to (70, 1, -1) puts the camera at (70, 1, -5). It copies the hero's x
		// and y, keeps z at -5 and still faces forward.
		Near(new Vector3(70, 1, -5), cam.position);
		Near(Vector3.forward, cam.forward);
		EngineHost.Run(1);
		Assert.Null(AudioSingleton.Instance[0]);

		EngineHost.Tap(400, 240);
		EngineHost.Run(1.1f);
		Assert.Equal(Scenes.Menu, Application.loadedLevel);
	}
}
