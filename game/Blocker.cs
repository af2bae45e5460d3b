/*
 * Runs one pooled obstacle. Start hides it. Activate places and shows it. Update slides it left at
 * speed units per second and hides it again once x drops below -150. Destroy sets the Animator's
 * Hit to 1, then hides it after 0.2 seconds. Depth z follows height y.
 */
using UnityEngine;

[System.Serializable()]
public class Blocker : MonoBehaviour
{
	float limitUp = 8;
	float limitDown = -24;
	Vector2 harcodedZMargin = new Vector2 (473, 543);
	Vector2 zyMargins = new Vector2 (0,0);
	public float speed = 15;
	float rotationSpeed = 360;

	bool isActive;
	public virtual void Start ()
	{
		Die ();
	}

	public virtual void Update ()
	{
		if(isActive){
			Vector3 pos = transform.position;
			pos.x = transform.position.x - (Time.deltaTime * speed);
			transform.position = pos;

			if (transform.position.x < -150)
				Die();

		
		}		
	}



	public virtual void SetPos(){

		Vector3 pos = transform.position;
		// Maps y from limitDown..limitUp onto z from 473 to 543, using the zyMargins that Activate
		// sets just before. Example: y -8 gives (-8+24)/32 = 0.5, so z = 473 + 70*0.5 = 508.
		pos.z = harcodedZMargin.x + (zyMargins.x * ((transform.position.y-limitDown)/zyMargins.y));
		transform.position = pos;

		pos = transform.position;
		// Every spawn starts at x 90, whatever x Activate was given.
		pos.x = 90;
		transform.position = pos;
		pos = transform.position;
		pos.z = Mathf.Clamp(transform.position.z,harcodedZMargin.x,harcodedZMargin.y);
		transform.position = pos;
	}


	public virtual void Destroy(){
		((Animator)GetComponent(typeof(Animator))).SetInteger("Hit", 1);		
		Invoke ("Die",0.2f);
	}

	public virtual void Die(){
		isActive = false;
		((Animator)GetComponent(typeof(Animator))).SetInteger("Hit", 0);
		((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).enabled = false;
		((Collider)GetComponent(typeof(Collider))).enabled = false;

	}

	public virtual void Activate(Vector3 _pos){
		transform.position = _pos;
		zyMargins = new Vector2 (harcodedZMargin.y-harcodedZMargin.x,limitUp-limitDown);

		((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).enabled = true;
		((Collider)GetComponent(typeof(Collider))).enabled = true;


		SetPos ();
		isActive = true;
	}
}
