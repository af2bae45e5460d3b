/*
 * Shows a "+N" score text that fades in and then vanishes. ShowPoints sets the text, makes it
 * transparent and restarts the timer. Update raises alpha each frame until elapsed time passes
 * time, then forces alpha to 0. HidePoints jumps the timer to the end.
 */
using UnityEngine;

public class PointPopup : MonoBehaviour {
		
	public float time = 1;
	private float points;
	private float elapsedTime = 0;
	
	// Use this for initialization
	public virtual void Awake () {
		TextMesh scorerTextMesh = (TextMesh)GetComponent(typeof(TextMesh));
		scorerTextMesh.text = string.Empty;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		elapsedTime += Time.deltaTime;

		Color materialColor = renderer.material.color;
		// Alpha climbs 3 per second, reaching 1 after about 0.33 s of frames.
		materialColor.a += 3 * Time.deltaTime;
		renderer.material.color = materialColor;
		
		if (time < elapsedTime) {
			materialColor = renderer.material.color;
			materialColor.a = 0;
			renderer.material.color = materialColor;
		}
	}
	
	public virtual void ShowPoints (float _p) {
		points = _p;
		
		TextMesh scorerTextMesh = (TextMesh)GetComponent(typeof(TextMesh));
		scorerTextMesh.text = "+" + points.ToString("f0");
		
		Color materialColor = renderer.material.color;
		materialColor.a = 0;
		renderer.material.color = materialColor;
		
		elapsedTime = 0;
	}

	public virtual void HidePoints () {
		
		// The next Update adds deltaTime, pushing elapsedTime past time, so alpha is set to 0 on
		// that frame.
		elapsedTime = time;
	}
}
