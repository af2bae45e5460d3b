/*
 * Runs the dartboard mission. Start reads the game type from PlayerPrefs and picks difficulty
 * ranges; Update then polls MissionController and ScorerManager to move through calibration,
 * start, running and end. While running, SpawnDartboard places boards above the player at a rate
 * and size that AdjustDificulty recomputes every second from two DifficultyManager curves. The
 * skill curve is fed through AddSkillDifficulty by scored boards, and the time curve by elapsed
 * frames. End clears isRunning, sets isEnd for other objects to read, and stops all coroutines.
 */
using UnityEngine;
using System;
using System.Collections;
public class Mission_2 : MonoBehaviour {

	public float SPAWN_DISTANCE_DARTBOARD = 120;
	public Vector2 BOUNDARY;
	public GameObject dartboard; 	// Prefab to spawn
	public GameObject player;
	public MoonMove moonMove;
	public MaterialSwaper materialSwaper;
	public bool isEnd = false;
	bool isRunning = false;
	ScorerManager scorerManager;
	int missionType;
	MissionController missionController;
	CalibrationDartboard calibrationDartboard;
	//Designers
	Vector2 diffShake = new Vector2(2.0f, 10);
	/// <summary>
	/// Like diffShake above, each pair is passed as the two bounds to GetDiffLevel, and the
	/// game-type switch in Start replaces these defaults.
	/// </summary>
	Vector2 diffBetweenTime = new Vector2(1,2);
	Vector2 diffPropulsion = new Vector2(20, 80);
	Vector2 diffSize = new Vector2(10, 6);
	// programers
	DifficultyManager skillDiff = new DifficultyManager();
	/// <summary>
	/// skillDiff collects the amounts sent through AddSkillDifficulty; timeDiff collects
	/// Time.deltaTime each running frame.
	/// </summary>
	DifficultyManager timeDiff = new DifficultyManager();
	// Design
	float timeBetweenDartboard;
	float shakeBetweenDartboard;
	Vector3 propulsion;
	float dartboardSize;
	float elapsedTime;
	Vector3 lastDartboardPosition;
	float dificultyPoints;

	public void Start () {
		lastDartboardPosition = Vector3.zero;
		missionController = (MissionController)GetComponent(typeof(MissionController));
		
		scorerManager = (ScorerManager)GetComponent(typeof(ScorerManager));
		calibrationDartboard = (CalibrationDartboard) GameObject.FindGameObjectWithTag("CalibrationDartboard").GetComponent(typeof(CalibrationDartboard));
		// Game types other than the three cases below keep the default ranges and
		// DifficultyManager settings.
		missionType = PlayerPrefs.GetInt("GameType");
		
		switch (missionType)
		{
			case MissionController.GAMETYPE_STORY:
			{
				diffShake = new Vector2(30, 15);
				diffBetweenTime = new Vector2(4, 1);
				diffPropulsion = new Vector2(35, 70);
				diffSize = new Vector2(6,2);
				// Story blends both curves, so it sets both maxima; Metro reads only skillDiff and
				// Survival only timeDiff, so each configures just the manager it uses.
				timeDiff.max = 90;
				skillDiff.max = 5000;
				skillDiff.SetDifficultyCurve(LeanTweenType.easeInQuad);
				timeDiff.SetDifficultyCurve(LeanTweenType.easeInQuad);
				break;
				
			}
			case MissionController.GAMETYPE_METRO:
			{
				diffShake = new Vector2(40, 10);
				diffBetweenTime = new Vector2(3, 0.8f);
				diffPropulsion = new Vector2(40, 75);
				diffSize = new Vector2(4,1);
				skillDiff.max = 4500;
				skillDiff.SetDifficultyCurve(LeanTweenType.easeOutCirc);
				break;				
			}
			case MissionController.GAMETYPE_SURVIVAL:
			{
				diffShake = new Vector2(15, 25);
				diffBetweenTime = new Vector2(3.5f, 0.6f);
				diffPropulsion = new Vector2(40, 60);
				diffSize = new Vector2(3,0.5f);
				timeDiff.max = 180;
				timeDiff.SetDifficultyCurve(LeanTweenType.easeOutQuad);
				break;				
			}
		}
		calibrationDartboard.gameObject.SetActive(false);
		InitPlayer();
		StartCoroutine(AdjustDificulty());
	}

	void InitPlayer()
	{
		FireworkMovement fm = (FireworkMovement) player.GetComponent(typeof(FireworkMovement));
		fm.SetBoundary(BOUNDARY);
		// propulsion is still zero here; the first AdjustDificulty pass, started right after in
		// Start, sets the real value.
		fm.SetPropulsion(propulsion);
		fm.SetWindForce(Vector3.zero);
		player.SetActive(false);
		
	}

	void StartMission()
	{
		isRunning = true;
		moonMove.Move();
		StartCoroutine("SpawnDartboard");
		// Adjust dificulty : 10 times in 10 seconds
		StartCoroutine("AdjustDificulty");
	}

	public void Update()
	{
		// Only one branch runs per frame, tested in order, so an earlier condition such as
		// countdown hides every later one.
		if (missionController.IsCountDown())
		{
			Debug.Log("!1!");
			if (!isRunning)
			{
				calibrationDartboard.gameObject.SetActive(true);
				player.SetActive(true);
				if (calibrationDartboard.IsCalibrated())
				{
					Debug.Log("IsCalibrated");
					missionController.ChangeStatus(3); // Trick to return and start mission
				}
			}				
		}
		else if (!isRunning && missionController.CanPlay())
		{
			Debug.Log("!2!");
			calibrationDartboard.gameObject.SetActive(false);
			StartCoroutine(AdjustDificulty());
			StartMission();
		}
		else if (isRunning && 
			missionController.TimeOut() && 
			missionType == MissionController.GAMETYPE_METRO)
		{
			// Metro ends only on timeout; the next branch excludes Metro from ending on lost
			// health.
			Debug.Log("!3!");
			End();
		}
		else if (isRunning && !scorerManager.IsAlive() && missionType != MissionController.GAMETYPE_METRO)
		{				
			// Falhou miseravelmente! Meh! BLERGH!
			Debug.Log("!4!");
			End();
			missionController.ChangeStatus(MissionController.STATUS_GAMEOVER);
		}
		else if (isRunning && scorerManager.MaxPointsReached() && missionType == MissionController.GAMETYPE_STORY)
		{
			// Won!
			Debug.Log("!5!");
			// Only Story has a win condition, reaching the maximum points.
			gameObject.SendMessage("LeaderboardUtilsReportProgress", "ACHIEVEMENT_ID_PLACEHOLDER");
			End();
			missionController.ChangeStatus(MissionController.STATUS_GAMEOVER);
		}
		else if (isRunning && missionController.IsResultScreen()) End();
		else if (isRunning)
		{
			// Elapsed running time drives the Story and Survival difficulty.
			Debug.Log("!6!");
			// Update dificulty
			timeDiff.AddDifficulty(Time.deltaTime);
		}
		else if (!isRunning) Debug.Log("!7!");
	}

	void End()
	{
		isEnd = true;
		isRunning = false;
		player.SetActiveRecursively(false);
		calibrationDartboard.gameObject.SetActiveRecursively(false);
		// Stopping the coroutines ends spawning and difficulty updates at once instead of after
		// their next wait.
		StopAllCoroutines();
	}
	
	public void AddSkillDifficulty(float _diff)
	{
		Debug.Log("_diff: " + _diff);
		skillDiff.AddDifficulty(_diff);
	}

	public bool IsSurvival()
	{
		return missionType == MissionController.GAMETYPE_SURVIVAL;
	}
	
	IEnumerator SpawnDartboard()
	{
		while(true)
		{
			Debug.Log("Mission countdown: " + missionController.IsCountDown());
			// During countdown the loop only waits, and timeBetweenDartboard is read fresh each
			// pass, so a difficulty change applies from the next wait.
			if (isRunning && !missionController.IsCountDown())
			{
				GameObject db = Instantiate(dartboard , SpawnPoint(), Quaternion.Euler (90, 0, 0)) as GameObject;
				Vector3 scale = db.transform.localScale;
				scale.x = dartboardSize;
				scale.y = dartboardSize;
				db.transform.localScale = scale;
				// Each new board is a random step from the previous one rather than from the
				// centre.
				lastDartboardPosition = db.transform.position;
			}
			yield return new WaitForSeconds(timeBetweenDartboard);
			if (!isRunning) break;
		}
	}
	
	Vector3 SpawnPoint()
	{
		// Each horizontal axis moves up to half of shakeBetweenDartboard either way and is clamped
		// to 80% of BOUNDARY, with BOUNDARY.y bounding z. For example, last x 10, shake 20 and
		// random 0.9 give 10 + 0.4·20 = 18. Height is always SPAWN_DISTANCE_DARTBOARD above the
		// player.
		return new Vector3(Mathf.Clamp(lastDartboardPosition.x + (UnityEngine.Random.value - 0.5f) * shakeBetweenDartboard, -BOUNDARY.x * 0.8f, BOUNDARY.x * 0.8f),
			player.transform.position.y + SPAWN_DISTANCE_DARTBOARD , 
		                   Mathf.Clamp(lastDartboardPosition.z + (UnityEngine.Random.value - 0.5f) * shakeBetweenDartboard, - BOUNDARY.y * 0.8f,  BOUNDARY.y * 0.8f));			
	}
	
		
	IEnumerator AdjustDificulty()
	{
		FireworkMovement firework = (FireworkMovement) player.GetComponent(typeof(FireworkMovement));		
		while(true)
		{
			Debug.Log("missionType: " + missionType);
			switch (missionType)
			{
		   		case MissionController.GAMETYPE_STORY: // Skill + time mix
				{
					// Story weights the two curves equally; for example, skill level 3 and time
					// level 1 give 2 seconds between boards.
					timeBetweenDartboard =  skillDiff.GetDiffLevel(diffBetweenTime.x, diffBetweenTime.y) * 0.5f + timeDiff.GetDiffLevel(diffBetweenTime.x, diffBetweenTime.y) * 0.5f;
					shakeBetweenDartboard = skillDiff.GetDiffLevel(diffShake.x, diffShake.y) * 0.5f + timeDiff.GetDiffLevel(diffShake.x, diffShake.y) * 0.5f;
					propulsion = new Vector3(0, skillDiff.GetDiffLevel(diffPropulsion.x, diffPropulsion.y) * 0.5f + timeDiff.GetDiffLevel(diffPropulsion.x, diffPropulsion.y) * 0.5f, 0);
		   			dartboardSize = skillDiff.GetDiffLevel(diffSize.x, diffSize.y) * 0.5f + timeDiff.GetDiffLevel(diffSize.x, diffSize.y) * 0.5f;
				}
				break;
				
				case MissionController.GAMETYPE_METRO: // Skill only
				{				
					timeBetweenDartboard = skillDiff.GetDiffLevel(diffBetweenTime.x, diffBetweenTime.y);
					shakeBetweenDartboard = skillDiff.GetDiffLevel(diffShake.x, diffShake.y);
					propulsion = new Vector3(0, skillDiff.GetDiffLevel(diffPropulsion.x, diffPropulsion.y), 0);
		   			dartboardSize = skillDiff.GetDiffLevel(diffSize.x, diffSize.y);
				}
				break;
				
				case MissionController.GAMETYPE_SURVIVAL: // Survive
				{
					timeBetweenDartboard =  timeDiff.GetDiffLevel(diffBetweenTime.x, diffBetweenTime.y);
					shakeBetweenDartboard = timeDiff.GetDiffLevel(diffShake.x, diffShake.y);
					propulsion = new Vector3(0, timeDiff.GetDiffLevel(diffPropulsion.x, diffPropulsion.y), 0);
		   			dartboardSize = timeDiff.GetDiffLevel(diffSize.x, diffSize.y);
				}
				break;
			}		  
		   firework.SetPropulsion(propulsion);
		   // Alpha is propulsion divided by the range's second value, times 0.8; with the Story
		   // range (35, 70), a propulsion of 52.5 gives 0.6.
		   materialSwaper.SetAlpha( propulsion.y / diffPropulsion.y * 0.8f);
		   yield return new WaitForSeconds(1);
		   // isRunning is checked only after the wait, so the pass that Start launches before the
		   // mission runs ends on its first check.
		   if (!isRunning) break;
		}
	}
}
