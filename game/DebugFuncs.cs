using UnityEngine;

[System.Serializable]
public class DebugFuncs : MonoBehaviour 
{
	private Vector3[] pointList = new Vector3[100];
	private int maxLines = 1000;
	private float progress;
	public  float drawTime = 2.0f;
	private int _i = 1;
	public LeanTweenType difficultyCurve = LeanTweenType.linear;

	public virtual void Start()
	{
		// The array is reallocated to maxLines, replacing the 100-element one set in the field
		// initializer.
		pointList = new Vector3[maxLines];

	}

	public virtual void Update()
	{

		// progress rises by 1 every drawTime seconds, then wraps to 0 and restarts the plot from
		// the first point.
		progress+= (1/drawTime)*Time.deltaTime;
		Debug.Log("_PERC: " + progress);
		if(progress>1){progress = 0; _i = 0;}
		// The random 0.01 to 0.1 jitter can push the input over 1; getDiffLevel clamps it.
		DrawInterpolator(progress + Random.Range(0.01f,0.1f) );

	}


	public virtual void DrawInterpolator(float crazyInput)
	{
		float intVal = getDiffLevel(0,100,crazyInput);
		Debug.Log("INTERPOLATOR VALUE : " + intVal);
		// X is scaled by 100 to match the 0 to 100 output range.
		pointList[_i] = new Vector3(crazyInput*100,intVal,0);
		for(int i =0;i<_i;i++)
		{
			Vector3 tmpPoints = pointList[i];
			tmpPoints.y = 0;
			// Each point is drawn as a vertical line from the X axis up to its curve value.
			Debug.DrawLine(tmpPoints,pointList[i],Color.red);
		}	

		_i++;

		if(_i >= maxLines)
		{
			// Once maxLines points are stored, all of them are cleared and plotting restarts.
			for(int i =0;i<_i;i++){pointList[i] = new Vector3(0,0,0);}
			_i = 0;
		}

	}

	public virtual float getDiffLevel (float _min,float _max, float _perc)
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
