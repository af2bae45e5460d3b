using UnityEngine;

public static partial class Scenes
{
	/// <summary>Mission_1's scene: the round's common objects and the mission's own.</summary>
	static void BuildMission1()
	{
		Camera cam = MainCamera(new Vector3(0, 0, -10), Quaternion.identity, 5);
		Round(cam, "music_mission1");
	}
}
