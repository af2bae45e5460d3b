/*
 * Scales the GUITexture inset once at start against a 480x800 reference, e.g. a width of 100 on a
 * 960-wide screen becomes 200.
 */
using UnityEngine;

[System.Serializable]
public class ScorerResizer : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		float newPosWidth = gameObject.guiTexture.pixelInset.width * Screen.width/480;
		Rect tempRecHor = gameObject.guiTexture.pixelInset;
		tempRecHor.width = newPosWidth;
		gameObject.guiTexture.pixelInset = tempRecHor;
		
		
		float newPosHeight = gameObject.guiTexture.pixelInset.height * Screen.height/800;
		Rect tempRecVer = gameObject.guiTexture.pixelInset;
		tempRecVer.height = newPosHeight;
		gameObject.guiTexture.pixelInset = tempRecVer;
	}

}
