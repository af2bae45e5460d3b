/*
 * Shakes the camera around its starting position after doShake is set or Shake is called, then
 * returns it there.
 */
using UnityEngine;

[System.Serializable]
public class CamShake : MonoBehaviour 
{
	private Vector3 originPosition;
	/// <summary>
	/// Intensity drops by this much per frame, not per second, so 1.5 at 0.2 per frame stays
	/// positive for about eight frames.
	/// </summary>
	private float shake_decay = 0.2f;
	private float shake_intensity = 1.50f;
	private float _temp_shake_intensity;
	private float _temp_shake_decay;
	/// <summary>
	/// Selects which axis is held at the origin during a shake; 1 keeps the height fixed.
	/// </summary>
	private int fixedAxis = 1;

	public bool doShake = false;

	public virtual void Start() {
		originPosition = transform.position;
	}
	
	public virtual void Update () 
	{
		if(doShake)
		{
			Shake();
			doShake = false;
		}

		if(_temp_shake_intensity > 0)
		{
			transform.position = originPosition + Random.insideUnitSphere * _temp_shake_intensity;
			_temp_shake_intensity -= _temp_shake_decay;
			if(fixedAxis == 0)
			{
				Vector3 pos = transform.position;
				pos.x = originPosition.x;
				transform.position = pos;
			}
			else if(fixedAxis == 1)
			{
				Vector3 pos = transform.position;
				pos.y = originPosition.y;
				transform.position = pos;
			}
			else if(fixedAxis == 2)
			{
				Vector3 pos = transform.position;
				pos.z = originPosition.y;
				transform.position = pos;
			}
			
			
		}
		else
			transform.position = originPosition;
	}

	public virtual void Shake()
	{
		Handheld.Vibrate();
		_temp_shake_intensity = shake_intensity ;
		_temp_shake_decay = shake_decay;
	}

}
