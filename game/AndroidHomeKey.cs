/*
 * Handles app pause events: Start finds the MissionController by its tag. Unity calls
 * OnApplicationPause on both pause and resume, and Pause runs each time whatever isPause holds.
 */
using UnityEngine;

public class AndroidHomeKey : MonoBehaviour {

	private MissionController _missionController;

	// Use this for initialization
	public virtual void Start () {
		if (null != GameObject.FindGameObjectWithTag ("MissionController")) {
			_missionController = (MissionController)GameObject.FindGameObjectWithTag ("MissionController").GetComponent (typeof(MissionController));
		}
	}

	public virtual void OnApplicationPause (bool isPause)
    {
        Pause();
    }

	public virtual void Pause ()
	{
		
		// Time stops and every Menu-tagged object is shown only when a controller was found, it
		// allows play and its game time is not -1.
		if( ( null != _missionController ) && _missionController.CanPlay() && ( -1 != _missionController.GetGameTime() ) ) {

			Debug.Log("PAUSE PRESS");
			
			Time.timeScale = 0;
			
			GameObject[] _list = GameObject.FindGameObjectsWithTag("Menu");
			
			for (int i = 0; i < _list.Length; i++) {
				
				_list[i].renderer.enabled = true;
				
				if ( _list[i].collider )
					_list[i].collider.enabled = true;
			}
		}

	}
}
