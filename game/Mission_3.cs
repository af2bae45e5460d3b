/*
 * Runs a click-the-spotlight round: each burst reserves several pooled Spotlight objects,
 * activates them one after another at shuffled grid spots, and scores clicks on them until all are
 * gone. Update polls MissionController and ScorerManager to start play, pause during the countdown
 * and stop on timeout, lost health, max score or the result screen; otherwise it handles clicks
 * and expired spotlights. Two coroutines share state through fields: AdjustDificulty rewrites
 * spotlight count, spawn delay and shrink time every two seconds, and ShowSpotlight reads them at
 * each burst. UpdatePoints feeds every hit or miss into the score, damage and skillDiff.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Mission_3 : MonoBehaviour
{
	public float limitX = 71;

	public float limitY = 42;

	public BackgroundManager backgroundManager;

	/// <summary>
	/// Seconds ShowSpotlight waits after a burst's result before starting the next burst.
	/// </summary>
	public float burstTime = 80;

	public float spotlightSize = 6;

	/// <summary>
	/// Top score of one spotlight, copied into each pooled Spotlight and also the baseline
	/// skillDiff is measured against in UpdatePoints.
	/// </summary>
	public float points = 100;

	/// <summary>
	/// Charged when a spotlight shrinks away unclicked; being negative it takes the damage path in
	/// UpdatePoints instead of being added.
	/// </summary>
	public float missPoints = -300;

	private float totalPoints;

	/// <summary>
	/// Sum of hits and misses of the current burst, both signs included; reset after each burst's
	/// pause.
	/// </summary>
	private float burstPoints;

	/// <summary>
	/// Pool size; it matches the ten entries of positions, so a burst of at most the whole pool
	/// stays within the grid.
	/// </summary>
	private int maxSpotlightPool = 10;

	public Spotlight spotlightObject;

	private Spotlight[] spotlightPool;

	/// <summary>
	/// Starting scale of each spotlight's Output child before it shrinks to zero.
	/// </summary>
	private float spotlightRatio = 7;

	/// <summary>
	/// Written by AdjustDificulty and read by ShowSpotlight at each burst: shrink duration, delay
	/// between activations and spotlights per burst.
	/// </summary>
	private float decreasingTime;

	private float pointTime;

	private int numberSleepingSpotlight;

	/// <summary>
	/// Ten-slot grid of x,z spots, reshuffled at every burst.
	/// </summary>
	private Vector2[] positions;

	private bool isRunning;

	private MissionController missionController;

	private ScorerManager scorerManager;

	private int missionType;

	/// <summary>
	/// Defaults; Start replaces them per game type before they reach GetDiffLevel.
	/// </summary>
	private Vector2 diffGoTime = new Vector2(3, 0.8f);

	private Vector2 diffNextTime = new Vector2(1, 0.6f);

	private Vector2 diffSpotNumber = new Vector2(4, 10);

	/// <summary>
	/// skillDiff moves with scoring in UpdatePoints, timeDiff with elapsed play time in Update.
	/// </summary>
	private DifficultyManager skillDiff = new DifficultyManager();

	private DifficultyManager timeDiff = new DifficultyManager();

	public AudioClip okClick;

	public AudioClip badClick;

	/// <summary>
	/// Shuffles in place from the end; Random.Range with ints excludes its upper bound, so
	/// swapIndex lies in 0..i-1 and element i is always swapped with an earlier one.
	/// </summary>
	private void RandomizeMatrix(Vector2[] arr)
	{
		for (int i = arr.Length - 1; 0 < i; i--)
		{
			int swapIndex = UnityEngine.Random.Range(0, i);
			Vector2 temp = arr[i];
			arr[i] = arr[swapIndex];
			arr[swapIndex] = temp;
		}
	}

	public virtual void Start()
	{
		// Pools are built before anything else; missionType from PlayerPrefs then picks per-mode
		// ranges, caps and curves, and any other value keeps the field defaults.
		InitSpotlightPool();
		InitPositionsPool();
		missionController = (MissionController)GetComponent(typeof(MissionController));
		scorerManager = (ScorerManager)GetComponent(typeof(ScorerManager));
		missionType = PlayerPrefs.GetInt("GameType");
		switch (missionType)
		{
			// Story raises both managers, metro only skill and survival only time, matching which
			// managers AdjustDificulty reads in each mode.
			case MissionController.GAMETYPE_STORY:
			{
				diffGoTime = new Vector2(1.85f, 0.6f);
				diffNextTime = new Vector2(1.2f, 0.5f);
				diffSpotNumber = new Vector2(3, 10);
				timeDiff.max = 90;
				skillDiff.max = 30000;
				skillDiff.SetDifficultyCurve(LeanTweenType.easeInQuad);
				timeDiff.SetDifficultyCurve(LeanTweenType.easeInQuad);
				break;
			}
			case MissionController.GAMETYPE_METRO:
			{
				diffGoTime = new Vector2(1.65f, 0.4f);
				diffNextTime = new Vector2(0.8f, 0.3f);
				diffSpotNumber = new Vector2(4, 10);
				skillDiff.max = 28000;
				skillDiff.SetDifficultyCurve(LeanTweenType.easeOutCirc);
				break;
			}
			case MissionController.GAMETYPE_SURVIVAL:
			{
				diffGoTime = new Vector2(1.75f, 0.5f);
				diffNextTime = new Vector2(1, 0.4f);
				diffSpotNumber = new Vector2(3, 10);
				timeDiff.max = 180;
				timeDiff.SetDifficultyCurve(LeanTweenType.easeOutQuad);
				break;
			}
		}
	}

	private void StartMission()
	{
		isRunning = true;
		// Started first so its opening pass, which runs before its first yield, sets count and
		// timings before ShowSpotlight builds a burst; both are started by name and stopped
		// together by End.
		StartCoroutine("AdjustDificulty");
		StartCoroutine("ShowSpotlight");
	}

	public virtual void Update()
	{
		// Checks run in priority order and every ending branch returns, so a frame either starts,
		// pauses, ends or plays; metro ends only on timeout, other modes on lost health, and story
		// also on max points.
		if (!isRunning && missionController.CanPlay())
		{
			StartMission();
			return;
		}
		if (missionController.IsCountDown())
		{
			return;
		}
		if (isRunning && missionController.TimeOut() && missionType == MissionController.GAMETYPE_METRO)
		{
			End();
			return;
		}
		if (isRunning && !scorerManager.IsAlive() && missionType != MissionController.GAMETYPE_METRO)
		{
			End();
			missionController.ChangeStatus(MissionController.STATUS_GAMEOVER);
			return;
		}
		if (isRunning && scorerManager.MaxPointsReached() && missionType == MissionController.GAMETYPE_STORY)
		{
			gameObject.SendMessage("LeaderboardUtilsReportProgress", "YOUR_ACHIEVEMENT_ID");
			End();
			missionController.ChangeStatus(MissionController.STATUS_GAMEOVER);
			return;
		}
		if (isRunning && missionController.IsResultScreen())
		{
			End();
			return;
		}
		if (isRunning)
		{
			// Time difficulty grows by frame time only while playing.
			timeDiff.AddDifficulty(Time.deltaTime);
			Spotlight spotlight = IsCollision();
			// A hit scores the spotlight's current accuracy and removes it at once.
			if (null != spotlight && spotlight.isHittable)
			{
				UpdatePoints(spotlight.GetPoints());
				spotlight.Deactivate();
			}
			CheckSpotlightState();
		}
	}

	private void End()
	{
		isRunning = false;
		StopAllCoroutines();
	}

	private void InitPositionsPool()
	{
		// Coordinates are x and z in world space, since Spotlight.Activate places posY on z.
		positions = new Vector2[10];
		positions[0] = new Vector2(0, 60);
		positions[1] = new Vector2(60, 60);
		positions[2] = new Vector2(-115, 0);
		positions[3] = new Vector2(-60, 0);
		positions[4] = new Vector2(0, 0);
		positions[5] = new Vector2(60, 0);
		positions[6] = new Vector2(115, 0);
		positions[7] = new Vector2(-60, -60);
		positions[8] = new Vector2(0, -60);
		positions[9] = new Vector2(60, -60);
	}

	private void InitSpotlightPool()
	{
		spotlightPool = new Spotlight[maxSpotlightPool];
		for (int i = 0; i < maxSpotlightPool; i++)
		{
			spotlightPool[i] = (Spotlight)Instantiate(spotlightObject);
			// Each copy gets this mission's points so GetPoints scales to it.
			spotlightPool[i].points = points;
		}
	}

	private IEnumerator AdjustDificulty()
	{
		while (true)
		{
			// Story averages skill and time levels equally, metro uses skill only, survival time
			// only; the count is truncated, so a blended 6.8 becomes 6.
			switch (missionType)
			{
				case MissionController.GAMETYPE_STORY:
				{
					numberSleepingSpotlight = (int)(skillDiff.GetDiffLevel(diffSpotNumber) * 0.5f + timeDiff.GetDiffLevel(diffSpotNumber) * 0.5f);
					pointTime = skillDiff.GetDiffLevel(diffNextTime) * 0.5f + timeDiff.GetDiffLevel(diffNextTime) * 0.5f;
					decreasingTime = skillDiff.GetDiffLevel(diffGoTime) * 0.5f + timeDiff.GetDiffLevel(diffGoTime) * 0.5f;
					break;
				}
				case MissionController.GAMETYPE_METRO:
				{
					numberSleepingSpotlight = (int)skillDiff.GetDiffLevel(diffSpotNumber);
					pointTime = skillDiff.GetDiffLevel(diffNextTime);
					decreasingTime = skillDiff.GetDiffLevel(diffGoTime);
					break;
				}
				case MissionController.GAMETYPE_SURVIVAL:
				{
					numberSleepingSpotlight = (int)timeDiff.GetDiffLevel(diffSpotNumber);
					pointTime = timeDiff.GetDiffLevel(diffNextTime);
					decreasingTime = timeDiff.GetDiffLevel(diffGoTime);
					break;
				}
			}
			yield return new WaitForSeconds(2);
			if (!isRunning)
			{
				yield break;
			}
		}
	}

	private void CheckSpotlightState()
	{
		// A running spotlight whose Output reached zero scale was never clicked, so it is removed
		// and charged missPoints; reserved slots not yet activated still have Output x at 1 from
		// Deactivate, so they pass IsTime and are not charged.
		for (int i = 0; i < maxSpotlightPool; i++)
		{
			Spotlight spotlight = spotlightPool[i];
			if (spotlight.isRunning && !spotlight.IsTime())
			{
				spotlight.Deactivate();
				UpdatePoints(missPoints);
			}
		}
	}

	private Spotlight IsCollision()
	{
		Spotlight result = null;
		// Only a left-button press this frame raycasts, up to 100 units; a Spotlight-tagged
		// collider plays the ok sound and is returned, anything else plays the bad sound and
		// returns null.
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 100) && hit.collider.tag == "Spotlight")
			{
				result = (Spotlight)hit.collider.gameObject.GetComponent(typeof(Spotlight));
				AudioSingleton.Instance.SetEffect(okClick);
			}
			else
			{
				AudioSingleton.Instance.SetEffect(badClick);
			}
		}
		return result;
	}

	private void UpdatePoints(float _points)
	{
		// Positive points add to the total; negative ones leave it alone and instead deal 18
		// damage and shake the camera.
		if (_points >= 0)
		{
			totalPoints += _points;
		}
		else
		{
			scorerManager.DoDamage(18f);
			((CamShake)Camera.main.GetComponent(typeof(CamShake))).Shake();
		}
		// With points 100, a hit worth 80 adds 70 to skillDiff and a miss of -300 adds -310.
		skillDiff.AddDifficulty(_points - points * 0.1f);
		burstPoints += _points;
		// Clamp keeps the shown score at zero or above.
		totalPoints = 0 <= totalPoints ? totalPoints : 0;
		scorerManager.SetPoints(Mathf.CeilToInt(totalPoints));
	}

	private IEnumerator ShowSpotlight()
	{
		// Each loop is one burst; the condition is tested only between bursts.
		while (isRunning && (!missionController.IsCountDown() && !missionController.IsResultScreen()))
		{
			RandomizeMatrix(positions);
			// Reserves distinct idle pool slots, marking them running so later picks skip them.
			UnityScript.Lang.Array ids = GetSleepingSpotlight(numberSleepingSpotlight);
			backgroundManager.ShowRandomScene();
			for (int i = 0; i < ids.length; i++)
			{
				// Spotlights appear one per pointTime, each at its shuffled slot jittered by up to
				// 15 units on both axes.
				yield return new WaitForSeconds(pointTime);
				// First and last spotlight use texture pair 0, middle ones pair 1.
				if (i == 0)
				{
					spotlightPool[(int)ids[i]].Activate(positions[i].x + (UnityEngine.Random.value - 0.5f) * 30f, positions[i].y + (UnityEngine.Random.value - 0.5f) * 30f, true, decreasingTime, spotlightSize, spotlightRatio, 0);
				}
				else if (ids.length - 1 == i)
				{
					spotlightPool[(int)ids[i]].Activate(positions[i].x + (UnityEngine.Random.value - 0.5f) * 30f, positions[i].y + (UnityEngine.Random.value - 0.5f) * 30f, true, decreasingTime, spotlightSize, spotlightRatio, 0);
				}
				else
				{
					spotlightPool[(int)ids[i]].Activate(positions[i].x + (UnityEngine.Random.value - 0.5f) * 30f, positions[i].y + (UnityEngine.Random.value - 0.5f) * 30f, true, decreasingTime, spotlightSize, spotlightRatio, 1);
				}
			}
			// Waits frame by frame until every spotlight of this burst was hit or missed.
			while (IsAnySpotlightActive(ids))
			{
				yield return new WaitForEndOfFrame();
			}
			// The burst counts as good when its summed points exceed 50 per spotlight, e.g. above
			// 200 for four.
			backgroundManager.ShowResult(burstPoints > ids.length * 50f);
			yield return new WaitForSeconds(burstTime);
			burstPoints = 0;
		}
	}

	/// <summary>
	/// True as soon as one listed slot is running; false for an empty list.
	/// </summary>
	private bool IsAnySpotlightActive(UnityScript.Lang.Array ids)
	{
		bool result = false;
		for (int i = 0; i < ids.length; i++)
		{
			result = spotlightPool[(int)ids[i]].isRunning;
			if (result)
			{
				break;
			}
		}
		return result;
	}

	private UnityScript.Lang.Array GetSleepingSpotlight(int nSleeping)
	{
		UnityScript.Lang.Array array = new UnityScript.Lang.Array();
		// Keeps asking until nSleeping ids are collected; each pick is marked running, so ids
		// never repeat.
		while (nSleeping != array.length)
		{
			int id = GetSleepingSpotlight();
			if (-1 != id)
			{
				array.push(id);
			}
		}
		Debug.Log(array);
		return array;
	}

	/// <summary>
	/// Returns the first idle slot and marks it running, or -1 when all are busy.
	/// </summary>
	private int GetSleepingSpotlight()
	{
		int result = -1;
		for (int i = 0; i < maxSpotlightPool; i++)
		{
			if (!spotlightPool[i].isRunning)
			{
				result = i;
				spotlightPool[i].isRunning = true;
				break;
			}
		}
		return result;
	}
}
