/*
 * On wake, sets the orientation, an 800×480 window and the camera aspect by isLandscape, and stops
 * the screen from sleeping.
 */
using UnityEngine;

public class ViewController : MonoBehaviour {

	public bool isLandscape = false;

	public virtual void Awake ()
	{
		SetLandscape ();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public virtual void SetLandscape ()
	{
		/* Force Full Resolution (For Windows, Mac, Linux) */
		int _w = 800;
		int _h = 480;

		if (isLandscape) {
			
			Screen.orientation = ScreenOrientation.LandscapeRight;
			Screen.SetResolution (_w, _h, false);
			// 1.666… is 800/480 and 0.6 is 480/800, matching the window set just above.
			Camera.main.aspect = 1.66666666f;
			
		} else {
            Screen.orientation = ScreenOrientation.Portrait;
			Screen.SetResolution (_h, _w, false);
			Camera.main.aspect = 0.6f;
		}
	}
}
