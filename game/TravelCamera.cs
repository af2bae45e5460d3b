/*
 * Moves the camera through queued CameraPosition stops and otherwise tracks the follow object.
 * Entries added to cameraPositions are moved each frame into a queue; one coroutine takes stops
 * from it one at a time, tweening the camera and its look target and waiting for each to finish.
 * While the queue is empty, Update places the camera 4 units behind follow on z and aims at it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class TravelCamera : MonoBehaviour 
{
	public GameObject follow;
	public GameObject target;
	public List<CameraPosition> cameraPositions;
	private Queue<CameraPosition> objetives = new Queue<CameraPosition>();
	private bool isFollowing;
	
	private AudioManager audioManager;

	public virtual void  Start()
	{
		// moves the CameraTarget game Object to the position of the first CameraPosition
		// on the List.
		if(cameraPositions.Count!=0)
		{
			Debug.Log("setting fist target position");
			// Sets the look target before any tween so the first frames already face the first
			// stop.
			target.transform.position = cameraPositions[0].cameraTarget.transform.position;
			Debug.Log(target.transform.position.ToString());
		}
	
		audioManager = (AudioManager)FindObjectOfType(typeof(AudioManager));
		// Started first: coroutines run to their first yield at once, so the queue is filled
		// before CheckCameraObjectives makes its first check.
		StartCoroutine("PushToQueue");
		StartCoroutine("CheckCameraObjectives");

	}

	public virtual void Update()
	{
		if(isFollowing && null!=follow)
		{
			this.transform.LookAt(follow.transform.position);
			// Moving the target too makes the LookAt below aim at follow.
			target.transform.position = this.transform.position = follow.transform.position;
			Vector3 followPos = this.transform.position;
			followPos.z = this.transform.position.z - 4;
			this.transform.position = followPos;
		}
		this.transform.LookAt(target.transform.position);
	}
	

	// converts the available data structure (cameraPositions) to a 
	// Queue data structure.
	IEnumerator PushToQueue ()
	{		
		while(true)
		{
			foreach(CameraPosition cameraPosition in cameraPositions)
			{
				objetives.Enqueue(cameraPosition);
			}
			cameraPositions.Clear();
			yield return null;
		}

	}
	
	IEnumerator CheckCameraObjectives()
	{
		while(true)
		{
			// Follow mode runs only while no stop waits; stops are handled in order, each
			// finishing before the next starts.
			isFollowing = objetives.Count == 0;
			if(!isFollowing)
				yield return StartCoroutine(ExecuteObjectives(this.gameObject,target,objetives));
			else yield return null;
		}
	}
	
	IEnumerator ExecuteObjectives(GameObject cameraGameObject, GameObject targetGameObject , Queue<CameraPosition> objetives)
	{
		yield return StartCoroutine(ExecuteObjective(cameraGameObject,targetGameObject, objetives.Dequeue()));
	}
	

	IEnumerator ExecuteObjective(GameObject cameraGameObject, GameObject targetGameObject , CameraPosition objetive)
	{
		if(null!=objetive)
		{
			Debug.Log("processing queue..");
			
			LeanTween.cancel(cameraGameObject);
			LeanTween.cancel(targetGameObject);
			LeanTween.move(cameraGameObject, objetive.gameObject.transform.position, objetive.travelTime, new Hashtable(){{"ease", objetive.ease}});
			LeanTween.move(targetGameObject, objetive.cameraTarget.transform.position, objetive.targetTime, new Hashtable(){{"ease", objetive.ease}});
			

			// With travelTime 3, targetTime 0.25 and focusTime 1, the wait is 4 seconds.
			yield return new WaitForSeconds(Mathf.Max(objetive.targetTime,objetive.travelTime) + objetive.focusTime);

			if(objetive.isLast)
			{
				audioManager.FadeOutAll();
				((ComicScreen)FindObjectOfType(typeof(ComicScreen))).isDone = true;			
			}
			else if(objetive.isDone)
			{
				((ComicScreen)FindObjectOfType(typeof(ComicScreen))).isDone = true;			
			}
		}
	}


}
