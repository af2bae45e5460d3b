/*
 * Runs a round of falling objects. Start sets up the player's movement, reads the game type from
 * PlayerPrefs to choose difficulty ranges, lays out five paths and fills a pool of falling
 * objects. Each frame Update checks MissionController and ScorerManager in a fixed order and takes
 * at most one branch: show the player, start the round, end it, or retune difficulty. While
 * isRunning is true, the ThrowStuff coroutine drops rows of pooled objects on shuffled paths.
 * AdjustDifficulty turns time and skill progress into the values that ThrowStuff, GetStuff and
 * FallingStuff read.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class Mission_6 : MonoBehaviour {
	
	public GameObject player;
	PlayerMovement playerMovement;
	PlayerCollision playerCollision;
	public GameObject stuff;
	bool isRunning = false;
	MissionController missionController;
	ScorerManager scorerManager;
	int missionType;

	public Vector2 boundary = new Vector2 (-4, 4);
	public float playerSpeed = 0.3f;
	public float playerAcceleration = 0.03f;

	public Vector2 angerDiffRange = new Vector2(0f, 1.0f);
	/// <summary>
	/// InitPathPositions replaces a y of -1 with the path count, so with five paths this range
	/// becomes (1, 5).
	/// </summary>
	public Vector2 numberPathsDiffRange = new Vector2(1f, -1f);
	public Vector2 launchTimeDiffRange = new Vector2(0.8f, 0.2f);
	public Vector2 gravityScaleDiffRange = new Vector2(7f, 14.0f);
	/// <summary>
	/// In GetStuff a roll above angerDiff gives Bad, so a higher value means fewer Bad objects. At
	/// 0.6, with no Man yet in the row, the odds are Man 23%, Bad 17% and Good 60%.
	/// </summary>
	float angerDiff;
	float numberPathsDiff;
	float launchTimeDiff;
	float gravityScaleDiff;
	/// <summary>
	/// timeDiff is fed frame time and skillDiff the player's clamped skill points. Story blends
	/// both, Metro uses only skill and Survival uses only time.
	/// </summary>
	DifficultyManager timeDiff = new DifficultyManager();
	DifficultyManager skillDiff = new DifficultyManager();

	public int maxStuffPool = 20;
	FallingStuff[] fallingStuffs;
	float[] pathPositions;
	int stuffPoolCounter;

	/// <summary>
	/// Estimates on-screen pixel size with a small-angle approach: 0.4 of the bounds' half-diagonal
	/// over the camera distance, in degrees, scaled by Screen.height per degree of field of view.
	/// For example, 5 at distance 10 gives about 11.46 degrees, which is about 114.6 pixels on a
	/// 600-pixel screen with a 60-degree view.
	/// </summary>
	private static float GetSpritePixelSize(GameObject sprite){
		float distance;
		float degreesAngle;
		float pixelSize;

		distance = Vector3.Distance(sprite.transform.position, Camera.main.transform.position);
		degreesAngle = ((sprite.renderer.bounds.extents.magnitude * 0.4f) / distance) * Mathf.Rad2Deg;
		pixelSize = degreesAngle * Screen.height / Camera.main.fieldOfView;
		
		return pixelSize;
	}

	//Knuth's shuffler
	private static void RandomizeMatrix(float[] arr)
	{
		// The int overload of Range excludes its max, so r runs over 0..i and slot i may keep its
		// value.
		for (int i = arr.Length - 1; i > 0; i--)
		{
			int r = UnityEngine.Random.Range(0, i + 1);
			float tmp = arr[i];
			arr[i] = arr[r];
			arr[r] = tmp;
		}
	}

	public void Start () {
		missionController = (MissionController)GetComponent(typeof(MissionController));
		scorerManager = (ScorerManager)GameObject.FindObjectOfType(typeof(ScorerManager));
		fallingStuffs = new FallingStuff[maxStuffPool];
		playerCollision = (PlayerCollision)player.GetComponent(typeof(PlayerCollision));
		playerMovement = (PlayerMovement)player.GetComponent(typeof(PlayerMovement));
		playerMovement.SetBoundary(boundary);
		playerMovement.SetMaxSpeed(playerSpeed);
		playerMovement.SetAcceleration(playerAcceleration);

		// GetInt returns 0 when GameType is missing. Metro sets no timeDiff max because its values
		// come only from skillDiff.
		missionType = PlayerPrefs.GetInt("GameType");
		/* level difficulty parameters */
		switch (missionType) {
		case MissionController.GAMETYPE_STORY:
			angerDiffRange = new Vector2(0.6f, 0.4f);
			launchTimeDiffRange = new Vector2(1.2f, 0.4f);
			gravityScaleDiffRange = new Vector2(7f, 10.0f);
			timeDiff.max = 90f;
			skillDiff.max = 1200f;
			skillDiff.SetDifficultyCurve(LeanTweenType.easeInQuad);
			timeDiff.SetDifficultyCurve(LeanTweenType.easeInQuad);
			break;
		case MissionController.GAMETYPE_METRO:
			angerDiffRange = new Vector2(0.4f, 0.2f);
			launchTimeDiffRange = new Vector2(0.8f, 0.2f);
			gravityScaleDiffRange = new Vector2(9f, 12.0f);
			skillDiff.max = 1000f;
			skillDiff.SetDifficultyCurve(LeanTweenType.easeOutCirc);
			break;
		case MissionController.GAMETYPE_SURVIVAL:
			angerDiffRange = new Vector2(0.5f, 0.25f);
			launchTimeDiffRange = new Vector2(1.0f, 0.25f);
			gravityScaleDiffRange = new Vector2(8f, 11.0f);
			timeDiff.max = 180f;
			timeDiff.SetDifficultyCurve(LeanTweenType.easeOutQuad);
			break;
		}

		player.SetActive(false);

		InitPathPositions();
		InitPool();
	}

	public void Update () {
		// The branches are ordered, so only the first one that matches runs each frame.
		if(missionController.IsCountDown()) {
			Debug.Log ("!1!");
			player.SetActive(true);
		}
		else if(!isRunning && missionController.CanPlay()) {
			Debug.Log ("!2!");
			StartMission();
		}
		else if(isRunning && missionController.TimeOut() && missionType == MissionController.GAMETYPE_METRO) {
			Debug.Log ("!3!");
			End();
		}
		else if(isRunning && !scorerManager.IsAlive() && missionType != MissionController.GAMETYPE_METRO) {
			Debug.Log ("!4!");
			End();
			missionController.ChangeStatus(MissionController.Status.FAIL);
		}
		else if(isRunning && scorerManager.MaxPointsReached() && missionType == MissionController.GAMETYPE_STORY) {
			Debug.Log ("!5!");
			gameObject.SendMessage("LeaderboardUtilsReportProgress", "ACHIEVEMENT_ID_1");
			gameObject.SendMessage("LeaderboardUtilsReportProgress", "ACHIEVEMENT_ID_2");
			End();
			missionController.ChangeStatus(MissionController.Status.SUCCESS);
		}
		else if(isRunning && missionController.IsResultScreen()) {
			End();
		}
		else if (isRunning) {
			Debug.Log ("!6!");
			AdjustDifficulty ();
		}

		if (Time.timeScale != 0)
			playerMovement.Move ();
	}

	void StartMission() {
		isRunning = true;
		// Difficulty is computed before the coroutine starts, so the first row already has a
		// launch time and a path count instead of zero defaults.
		AdjustDifficulty ();
		StartCoroutine ("ThrowStuff");
	}

	void End() {
		Debug.Log ("End");
		isRunning = false;
		// Stopping the coroutines halts ThrowStuff even mid-wait, before the pool is hidden.
		StopAllCoroutines ();
		HidePool ();
		
		foreach (Collider collider in player.GetComponentsInChildren(typeof(Collider)))
			collider.enabled = true;
	}

	void InitPathPositions() {
		pathPositions = new float[5];

		if (-1 == numberPathsDiffRange.y)
			numberPathsDiffRange.y = pathPositions.Length;

		// Paths start at boundary.x with a step of (boundary.y + 1.2) * 2 / 5. For (-4, 4) the
		// step is 2.08, giving -4, -1.92, 0.16, 2.24 and 4.32.
		for (int i = 0; i < pathPositions.Length; i++)
			pathPositions[i] = boundary.x + (((boundary.y + 1.2f) * 2) / pathPositions.Length) * i;
	}

	void InitPool() {
		for (int i = 0; i < maxStuffPool; i++){
			fallingStuffs[i] = (FallingStuff)((GameObject)Instantiate(stuff)).GetComponent(typeof(FallingStuff));
			fallingStuffs[i].Deactivate();
		}
	}

	void HidePool() {
		for (int i = 0; i < maxStuffPool; i++){
			fallingStuffs[i].transform.position = new Vector3(fallingStuffs[i].transform.position.x, fallingStuffs[i].transform.position.y, 10);
			fallingStuffs[i].Ended();
		}
	}

	IEnumerator ThrowStuff() {
		FallingStuff[] row = null;
		bool isFallingMan;
		bool isAnyNotBad;
		int nRowNumber;

		while (isRunning) {
			isFallingMan = false;
			isAnyNotBad = false;

			// The row length comes from the path-count level truncated to an int. X positions are
			// taken from the first slots of the freshly shuffled path array.
			nRowNumber = GetAdaptativeRowNumber((int)numberPathsDiff);
			row = new FallingStuff[nRowNumber];

			RandomizeMatrix(pathPositions);

			for (int i = 0; i < nRowNumber; ++i) {
				// isLast is set only for the final slot of a row with two or more objects, so a
				// one-object row can be Bad.
				row[i] = GetStuff(isFallingMan, isAnyNotBad, (i+1) == nRowNumber && nRowNumber != 1);
				float x = pathPositions[i];
				row[i].gameObject.transform.position = new Vector3(x, row[i].gameObject.transform.position.y, row[i].gameObject.transform.position.z);
				row[i].Activate();
				isFallingMan = isFallingMan || row[i].IsManStuff();
				// isAnyNotBad becomes true once any earlier object in the row is not Bad.
				isAnyNotBad = isAnyNotBad || !row[i].IsBadStuff();
			}

			// launchTimeDiff is read again on each pass, so difficulty changes made by Update
			// apply to the next wait.
			yield return new WaitForSeconds(launchTimeDiff);
		}
	}

	/// <summary>
	/// One random value picks the row length: above 0.96 gives up to 8 (4%), above 0.9 up to 6
	/// (6%), above 0.86 up to 4 (4%), above 0.74 up to 2 (12%), and anything else gives 1 (74%).
	/// Every case but the last is capped by max, so with max 3 both the 6 and 8 cases give 3.
	/// </summary>
	int GetAdaptativeRowNumber(int max) {
		int nRowNumber;
		float r = UnityEngine.Random.value;
		
		if(r > 0.96f) {
			Debug.Log("> .96f");
			nRowNumber = Mathf.Min (8, max);
		}
		else if(r > 0.9f) {
			Debug.Log("> .90f");
			nRowNumber = Mathf.Min (6, max);
		}
		else if(r > 0.86f) {
			Debug.Log("> .86f");
			nRowNumber = Mathf.Min (4, max);
		}
		else if(r > 0.74f) {
			Debug.Log("> .74f");
			nRowNumber = Mathf.Min (2, max);
		}
		else {
			Debug.Log("else");
			nRowNumber = 1;
		}
		
		Debug.Log("GetAdaptativeRowNumber: " + nRowNumber);
		return nRowNumber;
	}

	FallingStuff GetStuff(bool isFallingMan, bool isAnyNotBad, bool isLast) {
		float roll = UnityEngine.Random.value;

		FallingStuff fallingStuff = GetNextFallingStuff ();
		// There is at most one Man per row. When angerDiff is 0.4 and the row has no Man yet, the
		// odds are Man 23%, Bad 37% and Good 40%. The last object of a multi-object row can be Bad
		// only if an earlier one was not Bad, so no row is all Bad.
		if (roll > 0.77f && !isFallingMan)
			fallingStuff.SetFallingType (FallingStuff.Type.Man);
		else if (roll > angerDiff && (!isLast || isAnyNotBad))
			fallingStuff.SetFallingType (FallingStuff.Type.Bad);
		else
			fallingStuff.SetFallingType (FallingStuff.Type.Good);
		
		return fallingStuff;
	}
	
	public FallingStuff GetNextFallingStuff() { 
		FallingStuff fallingStuff = fallingStuffs [stuffPoolCounter];
		stuffPoolCounter = (stuffPoolCounter + 1 == maxStuffPool) ? 0 : stuffPoolCounter + 1;
		
		// A falling object is skipped while any other is free; with none free, this one is reused.
		if (fallingStuff.active && Array.Exists(fallingStuffs, pooled => !pooled.active))
			return GetNextFallingStuff ();
		
		return fallingStuff;
	}

	/// <summary>
	/// Levels are read before this frame's updates, so each value lags the newest time and skill by
	/// one call. Story weights time and skill 0.5 each.
	/// </summary>
	void AdjustDifficulty() {
		switch (missionType) {
		case MissionController.GAMETYPE_STORY:
			angerDiff = timeDiff.GetDiffLevel(angerDiffRange)*0.5f + skillDiff.GetDiffLevel(angerDiffRange)*0.5f;
			launchTimeDiff = timeDiff.GetDiffLevel(launchTimeDiffRange)*0.5f + skillDiff.GetDiffLevel(launchTimeDiffRange)*0.5f;
			gravityScaleDiff = timeDiff.GetDiffLevel(gravityScaleDiffRange)*0.5f + skillDiff.GetDiffLevel(gravityScaleDiffRange)*0.5f;
			numberPathsDiff = timeDiff.GetDiffLevel(numberPathsDiffRange)*0.5f + skillDiff.GetDiffLevel(numberPathsDiffRange)*0.5f;
			break;
		case MissionController.GAMETYPE_METRO:
			angerDiff = skillDiff.GetDiffLevel(angerDiffRange);
			launchTimeDiff = skillDiff.GetDiffLevel(launchTimeDiffRange);
			gravityScaleDiff = skillDiff.GetDiffLevel(gravityScaleDiffRange);
			numberPathsDiff = skillDiff.GetDiffLevel(numberPathsDiffRange);
			break;
		case MissionController.GAMETYPE_SURVIVAL:
			angerDiff = timeDiff.GetDiffLevel(angerDiffRange);
			launchTimeDiff = timeDiff.GetDiffLevel(launchTimeDiffRange);
			gravityScaleDiff = timeDiff.GetDiffLevel(gravityScaleDiffRange);
			numberPathsDiff = timeDiff.GetDiffLevel(numberPathsDiffRange);
			break;
		}

		timeDiff.AddDifficulty(Time.deltaTime);

		// With Story's max of 1200, 1500 skill points give 1200 and a negative total gives 0.
		float newValue = Mathf.Clamp(playerCollision.skillPoints, 0, skillDiff.max);

		skillDiff.SetDifficulty(newValue);
		// The gravity level goes into a static field, so it applies to every FallingStuff at once.
		FallingStuff.fallingSpeed = gravityScaleDiff;
	}
}
