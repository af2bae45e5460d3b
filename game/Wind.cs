using UnityEngine;
using System.Collections;

public class Wind : MonoBehaviour {
	private float MAX_STRENGTH = 2.0f;
	private Vector3 windForce;      // Actual wind-force
	private float strenght;          // Wind-strenght that is randomized within the range
	private float turbulenceTime;     // Seconds to randomize new wind-parameters
	private ArrowRotation arrow;   
	private bool isRunning;
	
	public void Start()
	{
		// Get the arrow in the children
		 arrow = (ArrowRotation)GetComponentInChildren(typeof(ArrowRotation));		
		// Set the starting wind-force to zero
		windForce = new Vector3(0, 0, 0);
	}
	
	public void StartMission()
	{
		 isRunning = true;
		StartCoroutine("WindChange");
	}

	public void End()
	{
		isRunning = false;
		StopAllCoroutines();
	}
	
	public void SetTurbulenceTime(float _turbulenceTime)
	{
		turbulenceTime  = _turbulenceTime;
	}
	
	public void SetStrenght(float _strength)
	{
		strenght = _strength;
	}
	
	public void SetMaxStrenght(float _maxStrength)
	{
		MAX_STRENGTH = _maxStrength;
	}

	public Vector3 GetWindForce()
	{
		return windForce;
	}
	
	/// <summary>
	/// Picks a random direction and a strength up to strenght, then waits turbulenceTime before the
	/// next change.
	/// </summary>
	IEnumerator WindChange() {
		
		float force,angle;
		while(true)
		{
			// Strength is uniform from zero to strenght, so the mean is half of it.
			force = UnityEngine.Random.value * strenght;		// Get a random strength for the wind
			angle = UnityEngine.Random.value * 2.0f*Mathf.PI; 	// Get a random wind angle
			
			// Calculate the new wind-force
			windForce = new Vector3(Mathf.Cos(angle) *force, 
					0, -Mathf.Sin(angle) *force);
		
			// Set the arrow rotation and wind strength
			arrow.UpdateWind (force, angle, MAX_STRENGTH);
			yield return new WaitForSeconds(turbulenceTime);
			// Checked only after the wait, so one change still happens after isRunning turns
			// false.
			if (!isRunning) break;
		}
	}
}
