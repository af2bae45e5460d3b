using UnityEngine;

/// <summary>
/// A button of the result screen: plays the mission again (MissionController.Restart) or goes
/// back (MissionController.End).
/// </summary>
public class ResultButton : MonoBehaviour {

	public bool restart;

	public virtual void OnMouseDown () {
		MissionController missionController = (MissionController)GameObject.FindGameObjectWithTag("MissionController").GetComponent(typeof(MissionController));
		
		if (restart)
			missionController.Restart();
		else
			missionController.End();
	}
}
