/*
 * On start, makes the material fully transparent, then tweens its alpha to 1 over 75 seconds,
 * easing in.
 */
using UnityEngine;

[System.Serializable]
public class AlphaTween : MonoBehaviour {


	// Use this for initialization
	public virtual void Start () {

		float alpha = 0;
		Color color = renderer.material.color;
		color.a = alpha;
		renderer.material.color = color;

		LeanTween.alpha(gameObject, 1, 75, new object[] { "ease", LeanTweenType.easeInQuint });
		
	}
}
