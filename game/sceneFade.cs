using UnityEngine;

/// <summary>
/// The full-screen fade on the object named SceneFade. Each fade takes fadeTime, within the one
/// second that LoadLevel waits before the scene changes.
/// </summary>
[System.Serializable]
public class sceneFade : MonoBehaviour {

	public float fadeTime = 0.9f;

	public virtual void FadeIn () {
		LeanTween.cancel(gameObject);
		LeanTween.alpha(gameObject, 0, fadeTime);
	}

	public virtual void FadeOut () {
		LeanTween.cancel(gameObject);
		LeanTween.alpha(gameObject, 1, fadeTime);
	}
}
