/*
 * Runs the running mission. It waits until the mission controller allows play, then starts the
 * runner, bulls and obstacle sets. While running, it feeds them difficulty values, and it stops
 * them all when the mode's end condition is met. Two managers hold difficulty, one fed elapsed
 * time and one fed mission points. Their levels are combined per game type into an obstacle speed
 * and a bull range offset, which UpdateObjects pushes to the scene every frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable()]
public class Mission_4 : MonoBehaviour
{
	const string LEADERBOARD_SPRINT = "YOUR_LEADERBOARD_ID";

	public float minObstacleSpace = 10;
	public float maxObstacleSpace = 20;
	public float timeToIncreaseSpeed = 5;
	public float speedIncreasePerc = 0.2f;

	DifficultyManager timeDiff = new DifficultyManager();
	DifficultyManager skillDiff = new DifficultyManager();
	/// <summary>
	/// Ranges handed to the difficulty managers for the bull offset and the obstacle speed; Start
	/// replaces them per game type.
	/// </summary>
	Vector2 diffBulls = new Vector2 (1,2);
	Vector2 diffObjects = new Vector2 (1,2);


	public GameObject runner;
	bool isRunning = false;
	ScorerManager scorerManager;
	MissionController missionController;
	int missionType;
	float objectAcceleration;
	float bullAcceleration;
	BullFollower[] bulls;
	ObstacleSet[] tempObstacles;
	Blocker [] blockers;




	public virtual void Start(){
		missionController = (MissionController)GameObject.FindGameObjectWithTag ("MissionController").GetComponent(typeof(MissionController));
		scorerManager = (ScorerManager)GameObject.FindGameObjectWithTag ("MissionController").GetComponent(typeof(ScorerManager));
		isRunning = false;
		// The game type comes from saved preferences. A value matching no case keeps the defaults
		// and leaves both accelerations at zero.
		missionType = PlayerPrefs.GetInt ("GameType");
		// Channel 3 stays paused until StartMission resumes it.
		AudioSingleton.Instance.PauseChannel (3);
		switch (missionType) {
		case MissionController.GAMETYPE_STORY:
			diffBulls = new Vector2 (0,30);
			diffObjects = new Vector2 (15,30);
			timeDiff.max = 120;
			skillDiff.max = 14000;
			skillDiff.SetDifficultyCurve(LeanTweenType.easeOutQuad);
			timeDiff.SetDifficultyCurve(LeanTweenType.easeOutCirc);
			break;
		case MissionController.GAMETYPE_METRO:
			diffBulls = new Vector2 (0.2f,35);
			diffObjects = new Vector2 (20,40);
			skillDiff.max = 10500;
			skillDiff.SetDifficultyCurve(LeanTweenType.easeOutCirc);
			break;
		case MissionController.GAMETYPE_SURVIVAL:
			diffBulls = new Vector2 (0.1f,35);
			diffObjects = new Vector2 (18,35);
			timeDiff.max = 180;
			timeDiff.SetDifficultyCurve(LeanTweenType.easeOutQuad);
			break;
		}
		StartCoroutine (AdjustDifficulty());
	}



	public virtual void Update(){
		// Returning here skips the end checks on the frame the mission starts.
		if(!isRunning && missionController.CanPlay()) { StartMission(); return; }
		if(missionController.IsCountDown ()) return;
		// Metro missions end only on timeout; death does not end them here.
		if(isRunning && missionController.TimeOut () && missionType == MissionController.GAMETYPE_METRO) End ();
		else if(isRunning && !scorerManager.IsAlive() && missionType != MissionController.GAMETYPE_METRO) {
			End ();
			missionController.ChangeStatus(MissionController.STATUS_GAMEOVER);
		}
		else if(isRunning && scorerManager.MaxPointsReached() && missionType == MissionController.GAMETYPE_STORY) {
			// Any component on this GameObject with a method of this name receives the leaderboard
			// id.
			gameObject.SendMessage("LeaderboardUtilsReportProgress", LEADERBOARD_SPRINT);
			End ();
			missionController.ChangeStatus(MissionController.STATUS_GAMEOVER);
		}
		else if(isRunning && missionController.IsResultScreen()) End();
		else if(isRunning) {
			timeDiff.AddDifficulty(Time.deltaTime);
			skillDiff.SetDifficulty(scorerManager.missionPoints);
			// A new AdjustDifficulty coroutine is started on every running frame, alongside the
			// one from StartMission.
			StartCoroutine (AdjustDifficulty());
			UpdateObjects();
		}
		
	}

	void UpdateObjects(){
		foreach(ObstacleSet thisObstacle in tempObstacles){
			thisObstacle.Accelerate(objectAcceleration);
		}
		foreach(BullFollower bull in bulls){
			bull.ChangePos(bullAcceleration);
		}
	}

	IEnumerator AdjustDifficulty(){
		while (true) {
			
			switch(missionType){
				case MissionController.GAMETYPE_STORY:
				// Story mode weights elapsed time and points equally.
				objectAcceleration = timeDiff.GetDiffLevel(diffObjects)*0.5f+skillDiff.GetDiffLevel(diffObjects)*0.5f;
				bullAcceleration = timeDiff.GetDiffLevel(diffBulls)*0.5f+skillDiff.GetDiffLevel(diffBulls)*0.5f;
				break;
			case MissionController.GAMETYPE_METRO:				
				objectAcceleration = skillDiff.GetDiffLevel(diffObjects);
				bullAcceleration = skillDiff.GetDiffLevel(diffBulls);
				break;
			case MissionController.GAMETYPE_SURVIVAL:
				objectAcceleration = timeDiff.GetDiffLevel(diffObjects);
				bullAcceleration = timeDiff.GetDiffLevel(diffBulls);
				break;
			}


			
			yield return new WaitForSeconds(2);
			// isRunning is checked only after the wait, so a coroutine started before the mission
			// runs computes once and then exits.
			if(!isRunning) break;
		}
		
	}
	
	
	
	public virtual void StartMission(){
		isRunning = true;
		StartCoroutine ("AdjustDifficulty");
		((Runner)runner.GetComponent (typeof(Runner))).StartRunning ();
		// Bulls, obstacle sets and blockers are looked up once here; UpdateObjects walks the first
		// two lists every frame.
		bulls = (BullFollower[])FindObjectsOfType(typeof(BullFollower));
		tempObstacles = (ObstacleSet[])FindObjectsOfType(typeof(ObstacleSet));
		blockers = (Blocker[])FindObjectsOfType(typeof(Blocker));
	
		AudioSingleton.Instance.ResumeChannel (3);

		foreach(BullFollower bull in bulls){
			bull.isRunning =  true;
		}

		foreach(ObstacleSet thisObstacle in tempObstacles){
			((ObstacleSet)thisObstacle.GetComponent (typeof(ObstacleSet))).StartMoving();			
		}
	}



	public virtual void End(){
		isRunning = false;
		// This ends every running AdjustDifficulty instance. The obstacle and bull sets are then
		// reached by the GameObject names ObstacleSet and BullSet, not through the lists found at
		// start.
		StopAllCoroutines();
		((Runner)runner.GetComponent (typeof(Runner))).EndRunning ();
		((ObstacleSet)GameObject.Find("ObstacleSet").GetComponent (typeof(ObstacleSet))).EndRunning();
		((BullSet)GameObject.Find("BullSet").GetComponent (typeof(BullSet))).EndRunning();
	}
	
}
