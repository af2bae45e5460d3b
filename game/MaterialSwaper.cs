/*
 * Cycles an object's texture through a list at a fixed interval and can fade it. Start switches to
 * the Tinted Alpha Blend shader and applies the initial alpha. Update picks the frame from total
 * game time, and SetAlpha tweens both alpha and height over one second.
 */
using UnityEngine;

public class MaterialSwaper : MonoBehaviour {

	public float changeInterval = 0.33F;
	public float alpha;
	public Texture[] textures;

	private int i = 0;
	private float offsetY = 0;

	// Use this for initialization
	public virtual void Start () {
	
		renderer.material.shader = Shader.Find("Tinted Alpha Blend");
		
		
		offsetY = transform.position.y;
		
		Color tempColor = renderer.material.color;
		tempColor.a = alpha;
		renderer.material.color = tempColor;
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
		if (textures.Length == 0)
			return;

		// The frame comes from total time, not a counter; e.g. at 1.0 s with a 0.33 s interval and
		// 4 textures, 1.0/0.33 ≈ 3.03, mod 4 is 3.03, cast to 3.
		int index = (int)(Time.time / changeInterval % textures.Length);
		renderer.material.mainTexture = textures[index];

	}
	
	public virtual void SetAlpha (float _alpha) {
	
		alpha = _alpha;
	
		LeanTween.alpha(gameObject, _alpha, 1F);
		// Height follows alpha linearly: alpha 0 maps to y -60, 1 to -20, and 0.5 to -40.
		LeanTween.moveLocal( gameObject, new Vector3(transform.localPosition.x, Mathf.Lerp(-60, -20, _alpha), transform.localPosition.z), 1F);
	}
}
