/*
 * Makes the object pace left and right around its starting x while darkening a little each frame
 * during the mission controller's countdown, until red drops below 0.85. Start must run before
 * Update, since it caches the controller and the starting x.
 */
using UnityEngine;

[System.Serializable]
public class Crew : MonoBehaviour {
	public float moveMargin = 1.5f;
	public float speed = 0.5f;
	private float startingPosX;
	public int direction = 1;

	private MissionController missionController;
	private bool _isDone;
	
	// Use this for initialization
	public virtual void Start () {
        missionController = (MissionController)GameObject.FindGameObjectWithTag("MissionController").GetComponent(typeof(MissionController));
		startingPosX = transform.position.x;
		_isDone = false;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		// Each channel loses 0.001 per frame, not per second, so the fade depends on frame rate;
		// starting from red 1.0 it takes about 150 frames to cross 0.85.
		if(!_isDone && missionController.IsCountDown()){
			Color color = renderer.material.color;
			color.r = color.r - 0.001f;
			color.g = color.g - 0.001f;
			color.b = color.b - 0.001f;
			renderer.material.color = color;
		}
		
		// Recomputed every frame from the current color rather than latched once.
		_isDone = 0.85f > renderer.material.color.r;

		
		float currentPosX = transform.position.x;
		// Direction flips only after the object passes a bound, so it can overshoot by one frame's
		// step; with margin 1.5 it swings between roughly startX-1.5 and startX+1.5.
		if(currentPosX > startingPosX + moveMargin)
		{
			direction = -1;
		}

		if(currentPosX < startingPosX - moveMargin)
		{
			direction = 1;
		}

		currentPosX = currentPosX + (speed * direction * Time.deltaTime);
		Vector3 position = transform.position;
		transform.position = new Vector3(currentPosX, position.y, position.z);

	}
}
