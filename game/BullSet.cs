/*
 * Counts down a timer and, when it runs out, tells the current bull to run, then picks the next
 * one at random from objects tagged Bull. After EndRunning, the whole set drifts right at 5 units
 * per second.
 */
using UnityEngine;

[System.Serializable()]
public class BullSet : MonoBehaviour {


	public Vector2 bullLaunchMarginTime = new Vector2 (1,10);
	float bullLaunchTime;
	public float firstBullWaitTime = 5;
	public BullFollower bull;
	public bool endedRunning;


	// Update is called once per frame
	public virtual void Update () {

		if(endedRunning){
			Vector3 pos = transform.position;
			pos.x = transform.position.x + (Time.deltaTime*5);
			transform.position = pos;

		}

		if(bull == null) return;
		if(firstBullWaitTime > 0){
			firstBullWaitTime -= Time.deltaTime;
		} else{
			LaunchBull();
		}


		
	}

	public virtual void LaunchBull(){

		bull.StartRun();

		firstBullWaitTime = Random.Range (bullLaunchMarginTime.x, bullLaunchMarginTime.y);
		GameObject[] bulls = GameObject.FindGameObjectsWithTag ("Bull");

		// Range(0,4) picks an index from 0 to 3, so at least four tagged bulls must exist.
		bull = (BullFollower)bulls[Random.Range(0,4)].GetComponent(typeof(BullFollower));

	}

	public virtual void EndRunning(){
		endedRunning = true;
	}
}
