/*
 * Spins the object about its local z axis at 3 degrees per second on top of its starting rotation.
 */
using UnityEngine;

[System.Serializable]
public class GodRayRotation : MonoBehaviour 
{
	private Vector3 rotV3;
	private Vector3 rotV3plus;	
	

	public virtual void Start()
	{
		rotV3 = transform.localRotation.eulerAngles;
		rotV3plus = Vector3.zero;
	}

	public virtual void LateUpdate()
	{
		// After 10 seconds the added angle is 30 degrees.
		rotV3plus += new Vector3(0,0,3) * Time.deltaTime;
		Quaternion localRot = transform.localRotation;
		localRot.eulerAngles = rotV3 + rotV3plus;
		transform.localRotation = localRot;
	}
}
