using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The comic intro: a strip of panels; TravelCamera travels to the CameraPosition before each panel,
	/// looking at its cameraTarget, then follows the hero; ComicScreen goes on to the menu.
	/// </summary>
	static void BuildComic()
	{
		Camera cam = MainCamera(new Vector3(0, 0, -10), Quaternion.identity, 5);
		Fade(cam, 0);
		Music("music_comic");
		SpriteOn(Obj("Cover", Vector3.zero), "comic_cover").transform.localScale = new Vector3(16, 10, 1);

		TravelCamera travel = cam.gameObject.AddComponent<TravelCamera>();
		travel.target = Obj("CameraTarget", Vector3.zero);
		travel.cameraPositions = new List<CameraPosition>();
		for (int i = 1; i <= 3; i++)
		{
			GameObject panel = Obj("Panel" + i, new Vector3(20 * i, 0, 0));
			SpriteOn(panel, "comic_panel" + i).transform.localScale = new Vector3(16, 10, 1);
			CameraPosition position = Obj("CameraPosition" + i, new Vector3(20 * i, 0, -10)).AddComponent<CameraPosition>();
			position.cameraTarget = Obj("Target" + i, Vector3.zero, panel.transform);
			position.ease = LeanTweenType.easeInOutQuad;
			position.isLast = i == 3;
			travel.cameraPositions.Add(position);
		}
		travel.follow = Obj("Hero", new Vector3(62, -2, -1));
		SpriteOn(travel.follow, "comic_hero");

		ComicScreen comic = Obj("ComicScreen", Vector3.zero).AddComponent<ComicScreen>();
		comic.timeToAwake = 1;
		comic.nextScene = Menu;
	}
}
