using UnityEngine;

/// <summary>
/// The comic intro's screen: once TravelCamera sets isDone, it goes on to nextScene as WaitScreen
/// does.
/// </summary>
[System.Serializable]
public class ComicScreen : WaitScreen {

	public bool isDone = false;

	public override void Update () {
		if (isDone)
			base.Update();
	}
}
