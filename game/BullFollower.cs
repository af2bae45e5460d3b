/*
 * Moves one bull. Normally it paces back and forth inside a small x range. Once StartRun picks it,
 * it dashes right at double speed and then drops back behind its range. Nothing moves until
 * another script sets isRunning. Each frame, depth z is recomputed from height, and y and z are
 * kept inside their limits.
 */
using UnityEngine;

[System.Serializable()]
public class BullFollower : MonoBehaviour {

	public float speed = 10;
	public int dir = 1;
	public Vector2 	limits = new Vector2 (0,0);
	Vector2 start_limits = new Vector2 (0,0);

	bool isTheRunner;
	public bool isRunning;
	float limitUp = 17;
	float limitDown = -22;
	Vector2 harcodedZMargin = new Vector2 (473, 543);
	Vector2 zyMargins = new Vector2 (0,0);



	public virtual void Start ()
	{


		zyMargins = new Vector2 (harcodedZMargin.y-harcodedZMargin.x,limitUp-limitDown);
		// Random.Range with int arguments returns 1 or 2, so each side of the pacing range lies 1
		// or 2 units from the starting x.
		limits.x = transform.position.x-Random.Range(1, 3);
		limits.y = transform.position.x+Random.Range(1, 3);
		start_limits = limits;
		isRunning = false;	
		Vector3 pos = transform.position;
		pos.x = transform.position.x-100;
		transform.position = pos;

	}

	public virtual void Update (){
		if(!isRunning) return;


		float posX = transform.localPosition.x;
		if (isTheRunner) {
			dir = 1;
			posX += (2*(speed*Time.deltaTime)) * dir;
			if(posX > 170){
				posX = limits.x-10;
				isTheRunner = false;
			}

		} else {

			posX += (speed*Time.deltaTime) * dir;
			if(posX > limits.y) dir = -1;
			if(posX < limits.x) dir = 1;
		}



		Vector3 localPos = transform.localPosition;
		localPos.x = posX;
		transform.localPosition = localPos;
		
		Vector3 pos = transform.position;
		// Maps y from -22..17 onto z from 473..543. Example: y -2.5 gives 19.5/39 = 0.5, so z is
		// 508.
		pos.z = harcodedZMargin.x + (zyMargins.x * ((transform.position.y-limitDown)/zyMargins.y));
		transform.position = pos;
		pos = transform.position;
		pos.y = Mathf.Clamp(transform.position.y,limitDown,limitUp);
		transform.position = pos;
		pos = transform.position;
		pos.z = Mathf.Clamp(transform.position.z,harcodedZMargin.x,harcodedZMargin.y);
		transform.position = pos;
	}

	public virtual void ChangePos(float margin)
	{
		// The margin is added to the start range each time rather than accumulating, so repeated
		// calls with the same margin leave the range where it is.
		limits.y = start_limits.y+margin;
		limits.x = start_limits.x+margin;
	}

	public virtual void StartRun ()
	{
		isTheRunner = true;
	}
	
}
