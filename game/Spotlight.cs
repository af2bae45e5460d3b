using System;
using System.Collections;
using Boo.Lang.Runtime;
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

	public float points = (float)(80);

	private Transform inputSpotlight;

	private Transform outputSpotlight;

	private SpamPool spamPool;

	private bool isSurvival;

	public virtual void Start()
	{
		Transform child;
		spamPool = (SpamPool)UnityEngine.Object.FindObjectOfType(typeof(SpamPool));
		isSurvival = (MissionController.GAMETYPE_SURVIVAL == PlayerPrefs.GetInt("GameType"));
		isRunning = false;
		// Finds the child transforms named Input and Output; GetPoints, IsTime, Activate and
		// Deactivate all need both.
		IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			child = (Transform)current;
			if ("Input" == ((UnityEngine.Object)child).name)
			{
				inputSpotlight = child;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
			}
			if ("Output" == ((UnityEngine.Object)child).name)
			{
				outputSpotlight = child;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
			}
		}
		Deactivate();
	}

	public virtual bool IsTime()
	{
		// The output ring tweens to x scale 0; reaching 0 means the time window is over.
		return outputSpotlight.localScale.x > (float)(0);
	}

	public virtual float GetPoints()
	{
		float difference = default(float);
		float tolerance = default(float);
		float result = default(float);
		float inputSize = default(float);
		float outputSize = default(float);
		float target = default(float);
		tolerance = 0.4f;
		inputSize = ((Component)inputSpotlight).transform.localScale.x;
		outputSize = ((Component)outputSpotlight).transform.localScale.x;
		difference = outputSize - inputSize;
		// If output exceeds input by more than 0.4 the target is 100000, which gives a large
		// negative score. Within tolerance but larger, the difference is mirrored below input;
		// otherwise output is used. Example: input 1, output 1.2 gives target 0.8 and result 0.8
		// times points.
		target = ((!(difference <= tolerance)) ? 100000f : ((outputSize <= inputSize || difference > tolerance) ? outputSize : (inputSize - difference)));
		// Full points when target equals input, falling linearly with distance; negative once the
		// distance is more than inputSize.
		result = (inputSize - Mathf.Abs(inputSize - target)) / inputSize * points;
		Debug.Log((object)(RuntimeServices.op_Addition("points: ", (object)points)));
		// Survival mode shows no score popup, and neither do scores of zero or below.
		if (!isSurvival && !(result <= 0))
		{
			SpamPool.Graphic graphic = SpamPool.Graphic.Spam;
			spamPool.ShowAndHide(graphic, result, new Vector3(transform.position.x, 20, transform.position.z), Quaternion.Euler(90f, (float)(0), (float)(0)), (float)(3), (float)(1));
		}
		return result;
	}

	public virtual void Activate(float posX, float posY, bool _isHit, float _decreasingTime, float size, float ratio, int position)
	{
		Debug.Log((object)"Activate!");
		SphereCollider sphereCollider = null;
		((Component)inputSpotlight).renderer.material.mainTexture = input[position];
		((Component)outputSpotlight).renderer.material.mainTexture = output[position];
		counter++;
		sphereCollider = (SphereCollider)(((Component)this).GetComponent(typeof(SphereCollider)) as SphereCollider);
		Vector3 newPosition = transform.position;
		newPosition.x = posX;
		transform.position = newPosition;
		// Game y maps to world z, because the play plane is horizontal.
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
		// The output ring shrinks from ratio to 0 over _decreasingTime; Mission_3 reads reaching 0
		// as a miss.
		LeanTween.scale(((Component)outputSpotlight).gameObject, new Vector3((float)(0), (float)(1), (float)(0)), _decreasingTime);
	}

	public virtual void Deactivate()
	{
		Debug.Log((object)"Disappear");
		isRunning = false;
		isHittable = false;
		// Parks the spotlight far away along z so raycasts cannot reach it, and so it stays pooled
		// rather than destroyed.
		int hiddenZ = -10000;
		Vector3 position = ((Component)this).transform.position;
		position.z = hiddenZ;
		((Component)this).transform.position = position;
		// Cancel the tween before resetting scale, or the tween would overwrite it.
		LeanTween.cancel(((Component)outputSpotlight).gameObject);
		float resetSize = 1f;
		Vector3 outputScale = ((Component)outputSpotlight).transform.localScale;
		outputScale.x = resetSize;
		((Component)outputSpotlight).transform.localScale = outputScale;
		Vector3 inputScale = ((Component)inputSpotlight).transform.localScale;
		inputScale.x = resetSize;
		((Component)inputSpotlight).transform.localScale = inputScale;
	}

	public virtual void Main()
	{
	}
}
