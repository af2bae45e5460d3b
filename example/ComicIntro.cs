using UnityEngine;

public static partial class Scenes
{
	/// <summary>The comic intro: TravelCamera over its CameraPositions, then ComicScreen goes on.</summary>
	static void BuildComic()
	{
		MainCamera(new Vector3(0, 0, -10), Quaternion.identity, 5);
	}
}
