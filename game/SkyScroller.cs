using UnityEngine;

public class SkyScroller : MonoBehaviour {
	public MissionController missionController;
	float gameTime;
	float offsetZ;
	
	
	// Use this for initialization
	public void Start () {
 	  offsetZ = transform.localPosition.z;
	}
	
	// Update is called once per frame
	public void Update () {
		gameTime = missionController.GetGameTime();
		// A game time of -1 means not started, so the sky stays put.
		if (-1 != gameTime)
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y,
			offsetZ + Mathf.Lerp(0, 925, gameTime / missionController.maxGameTime));
	}
}
