/*
 * Inspector data for one camera stop, read by TravelCamera: where to look, timings, easing and end
 * flags.
 */
using UnityEngine;

[System.Serializable]
public class CameraPosition : MonoBehaviour 
{
	public GameObject cameraTarget;
	public float travelTime = 3f;
	public float focusTime = 1f;
	public float targetTime = 0.25f;
	public LeanTweenType ease = LeanTweenType.linear;
	public bool isShake;
	public bool isLast;

	public bool isDone;
}
