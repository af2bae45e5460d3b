/*
 * Each frame eases this object's x position toward the target's x with Mathf.SmoothDamp, then
 * clamps it between camLimitLeft and camLimitRight; the object's y and z are left as they were.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowCam : MonoBehaviour
{
	public Transform target;
	public float camLimitLeft;
	public float camLimitRight;
	public float camLimitUp;
	public float camLimitDown;
	public float smoothTime;
	private float xVelocity;
	private float yVelocity;

	public FollowCam()
	{
		camLimitLeft = -200f;
		camLimitRight = -50f;
		camLimitUp = -1000f;
		camLimitDown = 145f;
		smoothTime = 0.3f;
		xVelocity = 0.5f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		float newX = Mathf.SmoothDamp(transform.position.x, target.position.x, ref xVelocity, smoothTime);
		float newY = Mathf.SmoothDamp(transform.position.y, target.position.y, ref yVelocity, smoothTime);
		// Clamp example: with the default limits of -200 and -50, a damped x of -230 becomes -200,
		// and -20 becomes -50.
		if (!(newX >= camLimitLeft))
		{
			newX = camLimitLeft;
		}
		if (!(newX <= camLimitRight))
		{
			newX = camLimitRight;
		}
		if (!(newY >= camLimitDown))
		{
			newY = camLimitDown;
		}
		if (!(newY <= camLimitUp))
		{
			newY = camLimitUp;
		}
		Vector3 position = transform.position;
		position.x = newX;
		transform.position = position;
	}
}
