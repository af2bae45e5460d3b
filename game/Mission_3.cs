using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Mission_3 : MonoBehaviour
{
	public float limitX = (float)(71);

	public float limitY = (float)(42);

	public BackgroundManager backgroundManager;

	public float burstTime = (float)(80);

	public float spotlightSize = (float)(6);

	public float points = (float)(100);

	public float missPoints = (float)(-300);

	private float totalPoints;

	private float burstPoints;

	private int maxSpotlightPool = 10;

	public Spotlight spotlightObject;

	private Spotlight[] spotlightPool;

	private float spotlightRatio = (float)(7);

	private float decreasingTime;

	private float pointTime;

	private int numberSleepingSpotlight;

	private Vector2[] positions;

	private bool isRunning;

	private MissionController missionController;

	private ScorerManager scorerManager;

	private int missionType;

	private Vector2 diffGoTime = new Vector2((float)(3), (float)(0.8));

	private Vector2 diffNextTime = new Vector2((float)(1), (float)(0.6));

	private Vector2 diffSpotNumber = new Vector2((float)(4), (float)(10));

	private DifficultyManager skillDiff = new DifficultyManager();

	private DifficultyManager timeDiff = new DifficultyManager();

	public AudioClip okClick;

	public AudioClip badClick;

	/// <summary>
	/// Fisher-Yates shuffle in place. Range(0, i) excludes i, so an element never stays in its own
	/// slot on a pass; arrays of length 0 or 1 are left unchanged.
	/// </summary>
	private void RandomizeMatrix(Vector2[] arr)
	{
		for (int i = ((System.Array)arr).Length - 1; (0) < i; i--)
		{
			int swapIndex = UnityEngine.Random.Range((int)(0), (int)(i));
			Vector2 temp = arr[i];
			ref Vector2 slot = ref arr[i];
			slot = arr[swapIndex];
			arr[swapIndex] = temp;
		}
	}

	public virtual void Start()
	{
		Mission_3 self = this;
		self.InitSpotlightPool();
		self.InitPositionsPool();
		missionController = (MissionController)((Component)this).GetComponent(typeof(MissionController));
		scorerManager = (ScorerManager)((Component)this).GetComponent(typeof(ScorerManager));
		// GameType selects the mode: 0 blends skill and time difficulty, 1 uses skill only and
		// ends on timeout, 2 uses time only. Any other value keeps the field defaults.
		missionType = PlayerPrefs.GetInt("GameType");
		switch (missionType)
		{
			case MissionController.GAMETYPE_STORY:
			{
				diffGoTime = new Vector2((float)(1.85), (float)(0.6));
				diffNextTime = new Vector2((float)(1.2), (float)(0.5));
				diffSpotNumber = new Vector2((float)(3), (float)(10));
				// Mode 0 ramps time difficulty over 90 units of elapsed seconds and skill
				// difficulty over 30000 units of accumulated points.
				timeDiff.max = (float)(90);
				skillDiff.max = (float)(30000);
				skillDiff.SetDifficultyCurve(LeanTweenType.easeInQuad);
				timeDiff.SetDifficultyCurve(LeanTweenType.easeInQuad);
				break;
			}
			case MissionController.GAMETYPE_METRO:
			{
				diffGoTime = new Vector2((float)(1.65), (float)(0.4));
				diffNextTime = new Vector2((float)(0.8), (float)(0.3));
				diffSpotNumber = new Vector2((float)(4), (float)(10));
				skillDiff.max = (float)(28000);
				skillDiff.SetDifficultyCurve(LeanTweenType.easeOutCirc);
				break;
			}
			case MissionController.GAMETYPE_SURVIVAL:
			{
				diffGoTime = new Vector2((float)(1.75), (float)(0.5));
				diffNextTime = new Vector2((float)(1), (float)(0.4));
				diffSpotNumber = new Vector2((float)(3), (float)(10));
				timeDiff.max = (float)(180);
				timeDiff.SetDifficultyCurve(LeanTweenType.easeOutQuad);
				break;
			}
		}
	}

	private void StartMission()
	{
		isRunning = true;
		StartCoroutine("AdjustDificulty");
		StartCoroutine("ShowSpotlight");
	}

	public virtual void Update()
	{
		Mission_3 self = this;
		// Starting has priority over everything else, and the return skips this frame's input so a
		// start tap is not scored.
		if (!isRunning && missionController.CanPlay())
		{
			self.StartMission();
			return;
		}
		if (missionController.IsCountDown())
		{
			return;
		}
		// Only mode 1 ends on timeout; the other modes end when health runs out.
		if (isRunning && missionController.TimeOut() && missionType == MissionController.GAMETYPE_METRO)
		{
			self.End();
			return;
		}
		if (isRunning && !scorerManager.IsAlive() && missionType != MissionController.GAMETYPE_METRO)
		{
			self.End();
			missionController.ChangeStatus(MissionController.STATUS_GAMEOVER);
			return;
		}
		// Only mode 0 has a points ceiling; reaching it reports progress and ends the round.
		if (isRunning && scorerManager.MaxPointsReached() && missionType == MissionController.GAMETYPE_STORY)
		{
			gameObject.SendMessage("LeaderboardUtilsReportProgress", "YOUR_ACHIEVEMENT_ID");
			self.End();
			missionController.ChangeStatus(MissionController.STATUS_GAMEOVER);
			return;
		}
		if (isRunning && missionController.IsResultScreen())
		{
			self.End();
			return;
		}
		if (isRunning)
		{
			// Time difficulty grows with real frame time only while running, so countdown and
			// result screens do not count.
			timeDiff.AddDifficulty(Time.deltaTime);
			Spotlight spotlight = null;
			spotlight = self.IsCollision();
			if (null != spotlight && spotlight.isHittable)
			{
				self.UpdatePoints(spotlight.GetPoints());
				spotlight.Deactivate();
			}
			// Runs after tap handling so a spotlight tapped on its last frame scores instead of
			// counting as a miss.
			self.CheckSpotlightState();
		}
	}

	private void End()
	{
		isRunning = false;
		StopAllCoroutines();
	}

	private void InitPositionsPool()
	{
		positions = new Vector2[10];
		positions[0] = new Vector2((float)(0), (float)(60));
		positions[1] = new Vector2((float)(60), (float)(60));
		positions[2] = new Vector2((float)(-115), (float)(0));
		positions[3] = new Vector2((float)(-60), (float)(0));
		positions[4] = new Vector2((float)(0), (float)(0));
		positions[5] = new Vector2((float)(60), (float)(0));
		positions[6] = new Vector2((float)(115), (float)(0));
		positions[7] = new Vector2((float)(-60), (float)(-60));
		positions[8] = new Vector2((float)(0), (float)(-60));
		positions[9] = new Vector2((float)(60), (float)(-60));
	}

	private void InitSpotlightPool()
	{
		int i;
		spotlightPool = new Spotlight[maxSpotlightPool];
		for (i = 0; i < maxSpotlightPool; i++)
		{
			Spotlight spotlight;
			spotlightPool[i] = (Spotlight)UnityEngine.Object.Instantiate((UnityEngine.Object)spotlightObject) as Spotlight;
			spotlight = spotlightPool[i];
			spotlight.points = points;
		}
	}

	/// <summary>
	/// Recomputes burst parameters every 2 seconds, so a change only takes effect in the next burst
	/// step. Mode 0 averages skill and time levels with equal weight.
	/// </summary>
	private IEnumerator AdjustDificulty()
	{
		while (true)
		{
			switch (missionType)
			{
				case MissionController.GAMETYPE_STORY:
				{
					// The cast truncates, so a level of 9.9 gives 9 spotlights; diffSpotNumber
					// caps it at 10, the pool and positions size.
					numberSleepingSpotlight = (int)(skillDiff.GetDiffLevel(diffSpotNumber) * 0.5f + timeDiff.GetDiffLevel(diffSpotNumber) * 0.5f);
					pointTime = skillDiff.GetDiffLevel(diffNextTime) * 0.5f + timeDiff.GetDiffLevel(diffNextTime) * 0.5f;
					decreasingTime = skillDiff.GetDiffLevel(diffGoTime) * 0.5f + timeDiff.GetDiffLevel(diffGoTime) * 0.5f;
					break;
				}
				case MissionController.GAMETYPE_METRO:
				{
					numberSleepingSpotlight = (int)(skillDiff.GetDiffLevel(diffSpotNumber));
					pointTime = skillDiff.GetDiffLevel(diffNextTime);
					decreasingTime = skillDiff.GetDiffLevel(diffGoTime);
					break;
				}
				case MissionController.GAMETYPE_SURVIVAL:
				{
					numberSleepingSpotlight = (int)(timeDiff.GetDiffLevel(diffSpotNumber));
					pointTime = timeDiff.GetDiffLevel(diffNextTime);
					decreasingTime = timeDiff.GetDiffLevel(diffGoTime);
					break;
				}
			}
			yield return (object)new WaitForSeconds((float)(2));
			if (!isRunning)
			{
				yield break;
			}
			continue;
		}
	}

	private void CheckSpotlightState()
	{
		Mission_3 self = this;
		Spotlight spotlight = null;
		for (int i = 0; i < maxSpotlightPool; i++)
		{
			spotlight = spotlightPool[i];
			// A spotlight whose output ring has shrunk to zero before a tap counts as a miss and
			// deals damage.
			if (spotlight.isRunning && !spotlight.IsTime())
			{
				spotlight.Deactivate();
				self.UpdatePoints(missPoints);
			}
		}
	}

	private Spotlight IsCollision()
	{
		Spotlight result = default(Spotlight);
		result = null;
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit hit = default(RaycastHit);
			Ray ray = default(Ray);
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, (float)(100)) && ((Component)hit.collider).tag == "Spotlight")
			{
				result = (Spotlight)((Component)((Collider)hit.collider)).gameObject.GetComponent(typeof(Spotlight));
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
		// A score of exactly 0 counts as a hit with no damage.
		if (_points >= 0)
		{
			totalPoints += _points;
		}
		else
		{
			scorerManager.DoDamage(18f);
			((CamShake)((Component)Camera.main).GetComponent(typeof(CamShake))).Shake();
		}
		// Feeds skill difficulty relative to 10% of base points: with points 100, a 10-point hit
		// adds 0, a full 100 adds 90 and a miss of -300 subtracts 310, so skill can fall as well
		// as rise.
		skillDiff.AddDifficulty(_points - points * 0.1f);
		burstPoints += _points;
		// Misses never lower totalPoints, so this clamp only guards against negative hit scores.
		totalPoints = 0 <= totalPoints ? totalPoints : 0;
		scorerManager.SetPoints(Mathf.CeilToInt(totalPoints));
	}

	public virtual void Main()
	{
	}

	private IEnumerator ShowSpotlight()
	{
		UnityScript.Lang.Array ids = null;
		while (isRunning && (!missionController.IsCountDown() && !missionController.IsResultScreen()))
		{
			int i = default(int);
			RandomizeMatrix(positions);
			// Claims the spotlights at once (isRunning set) so they are not reused mid-burst even
			// before they are shown.
			ids = GetSleepingSpotlight(numberSleepingSpotlight);
			backgroundManager.ShowRandomScene();
			for (i = 0; i < ids.length; i++)
			{
				yield return (object)new WaitForSeconds(pointTime);
				// The first and last spotlights use texture set 0 and the middle ones set 1; the
				// first and last branches are identical.
				if (i == 0)
				{
					// Adds jitter of up to ±15 on both axes around the shuffled grid position.
					spotlightPool[RuntimeServices.UnboxInt32(ids[i])].Activate(positions[i].x + (UnityEngine.Random.value - 0.5f) * 30f, positions[i].y + (UnityEngine.Random.value - 0.5f) * 30f, true, decreasingTime, spotlightSize, spotlightRatio, 0);
				}
				else if (ids.length - 1 == i)
				{
					spotlightPool[RuntimeServices.UnboxInt32(ids[i])].Activate(positions[i].x + (UnityEngine.Random.value - 0.5f) * 30f, positions[i].y + (UnityEngine.Random.value - 0.5f) * 30f, true, decreasingTime, spotlightSize, spotlightRatio, 0);
				}
				else
				{
					spotlightPool[RuntimeServices.UnboxInt32(ids[i])].Activate(positions[i].x + (UnityEngine.Random.value - 0.5f) * 30f, positions[i].y + (UnityEngine.Random.value - 0.5f) * 30f, true, decreasingTime, spotlightSize, spotlightRatio, 1);
				}
			}
			while (IsAnySpotlightActive(ids))
			{
				yield return (object)new WaitForEndOfFrame();
			}
			// A burst counts as good when its average is above 50 points per spotlight; misses
			// pull burstPoints down.
			backgroundManager.ShowResult(burstPoints > ids.length * 50f);
			yield return (object)new WaitForSeconds(burstTime);
			// Reset only after the result pause, so UpdatePoints calls made during that pause are
			// also counted toward the next burst.
			burstPoints = 0;
		}
	}

	private bool IsAnySpotlightActive(UnityScript.Lang.Array ids)
	{
		bool result = default(bool);
		result = false;
		for (int i = 0; i < ids.length; i++)
		{
			bool active = result;
			if (!active)
			{
				active = spotlightPool[RuntimeServices.UnboxInt32(ids[i])].isRunning;
			}
			result = active;
			if (result)
			{
				break;
			}
		}
		return result;
	}

	private UnityScript.Lang.Array GetSleepingSpotlight(int nSleeping)
	{
		UnityScript.Lang.Array array = null;
		array = new UnityScript.Lang.Array();
		// Loops until enough free spotlights are found. If nSleeping is more than the free pool
		// entries, this never ends.
		while (nSleeping != array.length)
		{
			int id = default(int);
			id = GetSleepingSpotlight();
			if (-1 != id)
			{
				array.push(id);
			}
		}
		Debug.Log((object)array);
		return array;
	}

	private int GetSleepingSpotlight()
	{
		int result = default(int);
		result = -1;
		for (int i = 0; i < maxSpotlightPool; i++)
		{
			if (!spotlightPool[i].isRunning)
			{
				result = i;
				// Marks the slot claimed here so repeated calls return different indices.
				spotlightPool[i].isRunning = true;
				break;
			}
		}
		return result;
	}
}
