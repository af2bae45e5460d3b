using UnityEngine;

[System.Serializable]
public class DifficultyManager 
{
	public float max = 1f; // set a number for the difficulty counter to solve at.
	public float counter = 0f;	//	 counter for difficulty 
	public LeanTweenType difficultyCurve = LeanTweenType.linear; // LeanTweenType interpolator

	public virtual void AddDifficulty(float amount)
	{
		// adds to the difficulty and limit it's max level no matter what;

		// The counter is clamped to 0..max after every addition, so large or negative steps never
		// leave the range.
		counter = Mathf.Clamp(counter + amount,0,max);
	}

	public virtual void SetDifficulty(float value)
	{		
		// This skips the clamp, but GetDiffLevel clamps the resulting fraction anyway.
		counter = value;
	}

	public virtual void  SetDifficultyCurve(LeanTweenType _newCurve)
	{		
		difficultyCurve = _newCurve ;
	}

	public virtual float  GetDiffLevel()
	{
		return GetDiffLevel(0,1);
	}
	
	public virtual float GetDiffLevel(float _min, float _max)
	{
		 // The fraction is counter/max: counter 0.5 with max 1 gives 0.5 of the way from _min to
		 // _max. A max of 0 gives a division by zero.
		 return GetDiffLevel(_min,_max,counter/max);
	}

	public virtual float GetDiffLevel(Vector2 values)
	{
		 return GetDiffLevel(values.x,values.y);
	}
	

	public virtual float GetDiffLevel (float _min,float _max, float _perc)
	{
		// scales leanTween to the desired braket
		// call this method with the data type you want to get out and the increment of the var;
		// range from 0-1
		_perc = Mathf.Clamp01(_perc);

		// for the ease acceleration
		float deltaRange = _max-_min;

		float _lerp = 0;


		switch(difficultyCurve)
		{
			
		// Linear curve :: no acceleration. Use this for game beginning as the difficulty is meant to be linear
		case LeanTweenType.linear:
			_lerp = _min + (deltaRange)*_perc;
			break;
			
		// Accelerations :: SINE :: using this curve LEAVES the accellos fixed.
		case LeanTweenType.easeOutQuad:
			// The Quad functions take a start and a change (max - min); the other LeanTween
			// functions take start and end.
			_lerp = LeanTween.easeOutQuadOpt(_min,deltaRange,_perc);
			break;
		case LeanTweenType.easeInQuad:
			_lerp = LeanTween.easeInQuadOpt(_min,deltaRange,_perc);
			break;
		case LeanTweenType.easeInOutQuad:
			_lerp = LeanTween.easeInOutQuadOpt(_min,deltaRange,_perc);
			break;
			
		// CUBIC :: ease in and out are INVERTED on this graph
		case LeanTweenType.easeInCubic:
			_lerp = LeanTween.easeInCubic(_min,_max,_perc);
			break;
		case LeanTweenType.easeOutCubic:
			_lerp = LeanTween.easeOutCubic(_min,_max,_perc);
			break;
		case LeanTweenType.easeInOutCubic:
			_lerp = LeanTween.easeInOutCubic(_min,_max,_perc);
			break;
			
		//  Ease Quart. Normal Ease In and Out
		case LeanTweenType.easeInQuart:
			_lerp = LeanTween.easeInQuart(_min,_max,_perc);
			break;
		case LeanTweenType.easeOutQuart:
			_lerp = LeanTween.easeOutQuart(_min,_max,_perc);
			break;
		case LeanTweenType.easeInOutQuart:
			_lerp = LeanTween.easeInOutQuart(_min,_max,_perc);
			break;
			
		// Ease Quint
		case LeanTweenType.easeInQuint:
			_lerp = LeanTween.easeInQuint(_min,_max,_perc);
			break;
		case LeanTweenType.easeOutQuint:
			_lerp = LeanTween.easeOutQuint(_min,_max,_perc);
			break;
		case LeanTweenType.easeInOutQuint:
			_lerp = LeanTween.easeInOutQuint(_min,_max,_perc);
			break;
			
		// Ease SINE. same as QUAD but another way to write it.
		case LeanTweenType.easeInSine:
			_lerp = LeanTween.easeInSine(_min,_max,_perc);
			break;
		case LeanTweenType.easeOutSine:
			_lerp = LeanTween.easeOutSine(_min,_max,_perc);
			break;
		case LeanTweenType.easeInOutSine:
			_lerp = LeanTween.easeInOutSine(_min,_max,_perc);
			break;
			
		// Ease Expo
		case LeanTweenType.easeInExpo:
			_lerp = LeanTween.easeInExpo(_min,_max,_perc);
			break;
		case LeanTweenType.easeOutExpo:
			_lerp = LeanTween.easeOutExpo(_min,_max,_perc);
			break;
		case LeanTweenType.easeInOutExpo:
			_lerp = LeanTween.easeInOutExpo(_min,_max,_perc);
			break;
		
			
		// Ease Circ
		case LeanTweenType.easeInCirc:
			_lerp = LeanTween.easeInCirc(_min,_max,_perc);
			break;
		case LeanTweenType.easeOutCirc:
			_lerp = LeanTween.easeOutCirc(_min,_max,_perc);
			break;
		case LeanTweenType.easeInOutCirc:
			_lerp = LeanTween.easeInOutCirc(_min,_max,_perc);
			break;
			
		// rubber banding bounce
		case LeanTweenType.easeInBounce:
			_lerp = LeanTween.easeInBounce(_min,_max,_perc);
			break;
		case LeanTweenType.easeOutBounce:
			_lerp = LeanTween.easeOutBounce(_min,_max,_perc);
			break;
		case LeanTweenType.easeInOutBounce:
			_lerp = LeanTween.easeInOutBounce(_min,_max,_perc);
			break;
			
		// disabled shoot
		case LeanTweenType.easeInBack:
			_lerp = LeanTween.easeInBack(_min,_max,_perc);
			break;
		case LeanTweenType.easeOutBack:
			_lerp = LeanTween.easeOutBack(_min,_max,_perc);
			break;
		case LeanTweenType.easeInOutBack:
			_lerp = LeanTween.easeInOutBack(_min,_max,_perc);
			break;
			
		// bouncing
		case LeanTweenType.easeInElastic:
			_lerp = LeanTween.easeInElastic(_min,_max,_perc);
			break;
		case LeanTweenType.easeOutElastic:
			_lerp = LeanTween.easeOutElastic(_min,_max,_perc);
			break;
		case LeanTweenType.easeInOutElastic:
			_lerp = LeanTween.easeInOutElastic(_min,_max,_perc);
			break;
			
		// just in case the user screws up ( happens)
		default:
			Debug.Log("************ ERROR TWEENING ************");
			Debug.Log("************ WRONG DIFFICULTY CURVE ************");
			// An unhandled curve logs an error and returns 0, not _min.
			break;
		}
		
		return _lerp;
	}
}
