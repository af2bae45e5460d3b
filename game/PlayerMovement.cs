/*
 * Steers the player along x toward the mouse's world x, with acceleration and a top speed, and
 * slows it after Bad hits. The resulting speed drives the direction animation and two background
 * scroll rates. Mission_6 supplies the limits through the setters and calls Move on each unpaused
 * frame.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PlayerMovement : MonoBehaviour {
	private Vector2 boundary;
	public BackgroundScroll backgroundScroll1;
	public BackgroundScroll backgroundScroll2;
	private float maxSpeed;
	private float speed;
	private float acceleration;
	private float speedReduction = 1;
	private Animator animator;

	public void Start () {
		animator = (Animator)GetComponent(typeof(Animator));
	}

	public void SetBoundary(Vector2 b) {
		boundary = b;
	}

	public void SetMaxSpeed(float s) {
		maxSpeed = s;
	}

	public void SetAcceleration(float s) {
		acceleration = s;
	}

	public void Move() {
		float nextPosition;
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, 0));

		// Outside a dead zone of maxSpeed on either side, speed changes by maxSpeed * acceleration
		// per call. With 0.3 and 0.03 that is 0.009, so full speed takes 34 calls. Inside the dead
		// zone, speed halves.
		if(transform.position.x - maxSpeed > mousePos.x){
			speed -= maxSpeed * acceleration;
			speed = Mathf.Max(speed, -maxSpeed);
		}
		else if(transform.position.x + maxSpeed < mousePos.x){
			speed += maxSpeed * acceleration;
			speed = Mathf.Min(speed, maxSpeed);
		}else
			speed *= 0.5f;

		// A Bad hit sets this factor, which grows by 0.02 per call and is capped at 1 before use,
		// so a factor of 0.5 wears off in 25 calls.
		speedReduction = Mathf.Min (speedReduction, 1f);
		speed *= speedReduction;
		speedReduction += 0.02f;
		nextPosition = transform.position.x + speed;
		transform.position = new Vector3(nextPosition, transform.position.y, transform.position.z);

		if(speed > 0.01f)
			animator.SetInteger("direction", 1);
		else if(speed < -0.01f)
			animator.SetInteger("direction", -1);
		else
			animator.SetInteger("direction", 0);

		backgroundScroll1.uvAnimationRate = new Vector2(1.0f, 0.0f) * speed;
		backgroundScroll2.uvAnimationRate = new Vector2(0.5f, 0.0f) * speed;
	}
	
	public void OnTriggerEnter2D(Collider2D other) {
		Debug.Log("collision on fallign!");
		Debug.Log("other.tag: " + other.tag);
		if("FallingStuff" == other.tag) {
			FallingStuff fallingStuff = (FallingStuff)other.gameObject.GetComponent(typeof(FallingStuff));
			Debug.Log("IsBadStuff: " + fallingStuff.IsBadStuff());
			if (fallingStuff.IsBadStuff ()) {
				speedReduction = fallingStuff.GetSpeedReduction();
				Debug.Log ("speedReduction: " + speedReduction);
			}
		}
	}
}
