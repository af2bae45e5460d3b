/*
 * Keeps the screen awake and fixes the main camera aspect at 5:3.
 */
using UnityEngine;

[System.Serializable]
public class CamRescaler : MonoBehaviour 
{
	
	public virtual void Start() 
	{
		Screen.sleepTimeout = -1;
		Camera.main.aspect = 5f / 3f;
	}
}
