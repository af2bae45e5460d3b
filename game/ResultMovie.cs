/*
 * Plays a bull pass that ends in one of two poses; the object is shown by moving it to x 0 and
 * hidden by moving it to x 1000. Restart picks a random side, tweens the bull across towards the
 * man and resets the man's standing pose, but only while hidden, so Show and ShowResult call it
 * before moving into view. LateUpdate watches the bull's x and, once it nears the man, applies the
 * pose chosen by _isOk.
 */
using System;
using UnityEngine;

[Serializable]
public class ResultMovie : MonoBehaviour, Movie
{
	public float animationTime = 2;

	public GameObject bull;

	public GameObject man;

	public GameObject movementLines;

	public GameObject background;

	public Texture[] textures;

	public AudioClip bullAudio;

	public AudioClip okAudio;

	public AudioClip badAudio;

	private bool _isOk;

	private bool _isPosed;

	/// <summary>
	/// Either 1 or -1; mirrors bull and man positions, scales and the trigger test.
	/// </summary>
	private float side;

	public virtual void Start()
	{
		man.renderer.material.shader = Shader.Find("Unlit/Transparent");
		Restart();
		Hide();
	}

	public virtual void LateUpdate()
	{
		// With side 1 the pose fires once the bull's world x passes the man's minus 40; with side
		// -1 once it drops below the man's plus 40.
		if (!((1 == side && bull.transform.position.x > man.transform.position.x - 40) || (-1 == side && bull.transform.position.x < man.transform.position.x + 40)))
		{
			return;
		}
		// _isPosed makes the hit or dodge pose happen once per run; Restart clears it.
		if (!_isPosed)
		{
			if (_isOk)
			{
				man.renderer.material.mainTexture = textures[1];
				man.transform.localScale = new Vector3(side * 8, 1, 15);
				Vector3 position = man.transform.localPosition;
				position.y = -25;
				man.transform.localPosition = position;
				// Adds a single frame's shift in z, because _isPosed stops it from running again.
				Vector3 shifted = man.transform.localPosition;
				shifted.z = man.transform.localPosition.z + 2 * Time.deltaTime;
				man.transform.localPosition = shifted;
				AudioSingleton.Instance.SetEffect(bullAudio, 0.15f);
				_isPosed = true;
			}
			else
			{
				man.renderer.material.mainTexture = textures[2];
				man.transform.localScale = new Vector3(side * 14, 1, 15);
				Vector3 position = man.transform.localPosition;
				position.x = man.transform.localPosition.x + 2 * side * Time.deltaTime;
				man.transform.localPosition = position;
				Vector3 lowered = man.transform.localPosition;
				lowered.y = -15;
				man.transform.localPosition = lowered;
				AudioSingleton.Instance.SetEffect(badAudio);
				_isPosed = true;
			}
		}
	}

	public virtual void Show()
	{
		Restart();
		Vector3 position = transform.position;
		position.x = 0;
		transform.position = position;
	}

	public virtual void ShowResult(bool isOk)
	{
		// Stored for LateUpdate, which picks texture 1 and bullAudio when true, texture 2 and
		// badAudio otherwise.
		_isOk = isOk;
		Restart();
		Vector3 position = transform.position;
		position.x = 0;
		transform.position = position;
	}

	public virtual void Hide()
	{
		// Parks the object at x 1000, which IsShown reads as hidden.
		LeanTween.cancel(bull);
		Vector3 position = transform.position;
		position.x = 1000;
		transform.position = position;
	}

	public virtual void Restart()
	{
		if (!IsShown())
		{
			// A value below 0.5 gives side 1, otherwise -1.
			side = ((!(UnityEngine.Random.value >= 0.5)) ? 1 : -1);
			LeanTween.cancel(bull);
			bull.transform.localPosition = new Vector3(side * -60, -20, -30);
			bull.transform.localScale = new Vector3(side * 3, 1, 2.47f);
			// The bull moves from side*-60 to side*200 in local x while growing, both easeInExpo
			// over animationTime.
			LeanTween.moveLocal(bull, new Vector3(side * 200, -20, -70), animationTime, new object[] { "ease", LeanTweenType.easeInExpo });
			LeanTween.scale(bull, new Vector3(side * 20, 1, 16.46f), animationTime, new object[] { "ease", LeanTweenType.easeInExpo });
			man.renderer.material.mainTexture = textures[0];
			man.transform.localScale = new Vector3(side * 8, 1, 15);
			man.transform.localPosition = new Vector3(side * 80, -10, -30);
			_isPosed = false;
		}
	}

	private bool IsShown()
	{
		// Visibility rests only on x being exactly 0, the value Show and ShowResult set.
		return transform.position.x == 0;
	}
}
