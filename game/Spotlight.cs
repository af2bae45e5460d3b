/*
 * A clickable target built from two children found by name: Input, and Output, which Activate
 * scales to a ratio and LeanTween shrinks to zero over a given time. Scoring compares the two
 * children's x scales at click time, so the closer Output is to Input, the more of points is paid.
 * Deactivate cancels the tween, resets both scales and parks the object far off on z; Start ends
 * with it, so a new instance begins idle.
 */
using System;
using UnityEngine;

[Serializable]
public class Spotlight : MonoBehaviour
{
	[NonSerialized]
	public static int counter;

	public Texture[] output;

	public Texture[] input;

	public bool isRunning;

	public bool isHittable = true;

	public float points = 80;

	private Transform inputSpotlight;

	private Transform outputSpotlight;

	private SpamPool spamPool;

	private bool isSurvival;

	public virtual void Start()
	{
		spamPool = (SpamPool)UnityEngine.Object.FindObjectOfType(typeof(SpamPool));
		isSurvival = (MissionController.GAMETYPE_SURVIVAL == PlayerPrefs.GetInt("GameType"));
		isRunning = false;
		foreach (Transform child in transform)
		{
			if ("Input" == child.name)
			{
				inputSpotlight = child;
			}
			if ("Output" == child.name)
			{
				outputSpotlight = child;
			}
		}
		Deactivate();
	}

	public virtual bool IsTime()
	{
		// True until the shrink tween brings Output's x scale down to zero.
		return outputSpotlight.localScale.x > 0;
	}

	public virtual float GetPoints()
	{
		float tolerance = 0.4f;
		float inputSize = inputSpotlight.transform.localScale.x;
		float outputSize = outputSpotlight.transform.localScale.x;
		float difference = outputSize - inputSize;
		// Output more than 0.4 above Input gives target 100000 and a large negative result; at or
		// below Input the target is Output; up to 0.4 above it is mirrored below Input. With Input
		// 1, Output 0.8 or 1.2 both give target 0.8, paying 0.8 of points.
		float target = ((!(difference <= tolerance)) ? 100000f : ((outputSize <= inputSize || difference > tolerance) ? outputSize : (inputSize - difference)));
		float result = (inputSize - Mathf.Abs(inputSize - target)) / inputSize * points;
		Debug.Log("points: " + points);
		// Popup only for positive scores outside survival mode.
		if (!isSurvival && !(result <= 0))
		{
			spamPool.ShowAndHide(SpamPool.Graphic.Spam, result, new Vector3(transform.position.x, 20, transform.position.z), Quaternion.Euler(90f, 0, 0), 3, 1);
		}
		return result;
	}

	public virtual void Activate(float posX, float posY, bool _isHit, float _decreasingTime, float size, float ratio, int position)
	{
		Debug.Log("Activate!");
		// position picks the texture pair index; posY is placed on world z.
		inputSpotlight.renderer.material.mainTexture = input[position];
		outputSpotlight.renderer.material.mainTexture = output[position];
		// Counts activations across every instance.
		counter++;
		Vector3 newPosition = transform.position;
		newPosition.x = posX;
		transform.position = newPosition;
		newPosition = transform.position;
		newPosition.z = posY;
		transform.position = newPosition;
		Vector3 newScale = transform.localScale;
		newScale.x = size;
		transform.localScale = newScale;
		newScale = transform.localScale;
		newScale.z = size;
		transform.localScale = newScale;
		Vector3 outputScale = outputSpotlight.localScale;
		outputScale.x = ratio;
		outputSpotlight.localScale = outputScale;
		outputScale = outputSpotlight.localScale;
		outputScale.z = ratio;
		outputSpotlight.localScale = outputScale;
		isRunning = true;
		isHittable = _isHit;
		// Only Output is tweened, to zero on x and z over _decreasingTime.
		LeanTween.scale(outputSpotlight.gameObject, new Vector3(0, 1, 0), _decreasingTime);
	}

	public virtual void Deactivate()
	{
		Debug.Log("Disappear");
		isRunning = false;
		isHittable = false;
		Vector3 position = transform.position;
		position.z = -10000;
		transform.position = position;
		// Cancelling before the reset keeps a running shrink from overwriting it; Output x of 1
		// makes IsTime true again.
		LeanTween.cancel(outputSpotlight.gameObject);
		Vector3 outputScale = outputSpotlight.transform.localScale;
		outputScale.x = 1f;
		outputSpotlight.transform.localScale = outputScale;
		Vector3 inputScale = inputSpotlight.transform.localScale;
		inputScale.x = 1f;
		inputSpotlight.transform.localScale = inputScale;
	}
}
