using UnityEngine;
using System.Collections;

/// <summary>
/// The pause screen: a tap on it resumes the game, the reverse of AndroidHomeKey.Pause.
/// </summary>
public class ResumeButton : MonoBehaviour {

	public virtual void OnMouseDown () {
		StartCoroutine("Resume");
	}

	IEnumerator Resume () {
		
		// Waits for the end of the frame, so the tap that resumes does not reach the game under
		// the pause screen.
		yield return new WaitForEndOfFrame();
		
		Time.timeScale = 1;
		
		GameObject[] _list = GameObject.FindGameObjectsWithTag("Menu");
		
		for (int i = 0; i < _list.Length; i++) {
			
			_list[i].renderer.enabled = false;
			
			if ( _list[i].collider )
				_list[i].collider.enabled = false;
		}
	}
}
