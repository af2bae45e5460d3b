/*
 * Runs a mission's flow as an integer state machine driven every frame. The steps are a start
 * delay, a how-to screen, a countdown, play, a timeout, the result screen, a continue prompt and
 * the end. Update advances the timers and calls ChangeStatus when a state's time runs out.
 * ChangeStatus resets the per-state clock and does each state's entry work, which can chain
 * straight on to the next state. Other objects read the current phase through the Is/Can/TimeOut
 * queries, and scene changes go through LoadLevel's delayed load.
 */
using UnityEngine;

[System.Serializable]
public class MissionController : MonoBehaviour {

	[System.NonSerialized]
	
	//game types
	public const int GAMETYPE_STORY = 0;
	public const int GAMETYPE_METRO = 1;
	public const int GAMETYPE_SURVIVAL = 2;
	
	// The status that ends a round on the result screen.
	public const int STATUS_GAMEOVER = 5;
	public static class Status {
		public const int FAIL = STATUS_GAMEOVER;
		public const int SUCCESS = STATUS_GAMEOVER;
	}
	
	/// <summary>
	/// Set from the saved "GameType" preference in Start; the metro value enables the time limit
	/// and the countdown display.
	/// </summary>
	public int gameType=-1;
	/// <summary>
	/// Any value of zero or more forces a transition on the next frame and then resets to -1, so it
	/// acts once.
	/// </summary>
	public int newStatusDebug=-1;
	public int actualStatus;
	private int FSM_STARTING=0;
	private int FSM_HOWTO=1;
	private int FSM_COUNTDOWN=2;
	private int FSM_GAME=3;
	private int FSM_TIMEOUT=4;
	private int FSM_RESULT=5;
	private int FSM_CONTINUE=6;
	private int FSM_END=7;
	private int missionStatus;
	float life;
	/// <summary>
	/// Seconds spent in the current state; ChangeStatus resets it, so state timeouts and
	/// GetGameTime are measured from entry.
	/// </summary>
	float statusLife;
	public float timeToStart=1;
	public GameObject howToScreen;
	public GameObject counter;
	public float countDowntime=3;
	public float maxGameTime;
	public float timeOutTime=2;
	public GameObject resultToScreen;
	public GameObject continueScreen;
	public TextMesh timerText;
	
	private int tempLevelToLoad=-1;
	// Use this for initialization
	void Start () {
		life=0;
		ChangeStatus(FSM_STARTING);
		SetGameType(PlayerPrefs.GetInt("GameType"));
		
		if(gameType==GAMETYPE_METRO) timerText.text="60";
		else timerText.text="--";
	}
	
	// Update is called once per frame
	void Update () {
		UpdateMissionStatus();
	}
	
	public virtual void SetGameType(int _gameType)
	{
		Debug.Log("GETTING GAMETYPE TO : "+gameType);
		gameType=_gameType;
	}
	
	public virtual int GetGameType()
	{
		return gameType;
	}
	
	public virtual void UpdateMissionStatus()
	{
		// Mirrors the private state into a public field so it can be watched in the inspector.
		actualStatus=missionStatus;
		
		if(newStatusDebug>=0)
		{
			ChangeStatus(newStatusDebug);
			newStatusDebug=-1;
		}
		
		life+=Time.deltaTime;
		statusLife+=Time.deltaTime;
		
		if(missionStatus==FSM_STARTING)
		{
			// UpdateMissionStatus has no branch for FSM_HOWTO, so that state lasts until another
			// caller invokes ChangeStatus.
			if(statusLife>=timeToStart) ChangeStatus(FSM_HOWTO);
		}
		else if(missionStatus==FSM_COUNTDOWN)
		{
			if(statusLife>countDowntime) ChangeStatus(FSM_GAME);
		}
		else if(missionStatus==FSM_GAME)
		{
			UpdateTimerText();
			
			// Only metro mode with a nonzero limit times out; in other modes FSM_GAME is never
			// left from here.
			if(maxGameTime!=0 && statusLife>maxGameTime && gameType==GAMETYPE_METRO) ChangeStatus(FSM_TIMEOUT);
		}
		else if(missionStatus==FSM_TIMEOUT)
		{
			if(statusLife>timeOutTime) ChangeStatus(FSM_RESULT);
		}
		
	}
	
	public virtual void ChangeStatus(int newStatus)
	{
		Debug.Log("NEW STATUS : "+newStatus);
		missionStatus=newStatus;
		statusLife=0;
		
		if(missionStatus==FSM_STARTING)
		{
			(GameObject.Find("SceneFade").GetComponent(typeof(sceneFade)) as sceneFade).FadeIn();
			
		}
		else if(missionStatus==FSM_HOWTO)
		{
			// With no how-to screen the state is skipped by recursing straight into the countdown.
			if(howToScreen) howToScreen.collider.enabled=true;
			else ChangeStatus(FSM_COUNTDOWN);
		}
		else if(missionStatus==FSM_COUNTDOWN)
		{
			// Starting at -1 stretches the countdown by one second: with countDowntime 3 the game
			// begins about 4 seconds after entry.
			statusLife=-1;
			if(null!=counter.GetComponent(typeof(Countdown)) as Countdown) (counter.GetComponent(typeof(Countdown)) as Countdown).StartCountdown();
			
			ShowTimerText();
		}
		else if(missionStatus==FSM_GAME)
		{
		}
		else if(missionStatus==FSM_TIMEOUT)
		{
		}
		else if(missionStatus==FSM_RESULT)
		{
			// Without a result screen no score is reported and the flow goes straight to the
			// continue state.
			if(resultToScreen)
			{
				(resultToScreen.GetComponent(typeof(PointScreen)) as PointScreen).activatePointReview();
				gameObject.SendMessage("LeaderboardUtilsReportScore",(GetComponent(typeof(ScorerManager)) as ScorerManager).GetPoints());
			}
			else ChangeStatus(FSM_CONTINUE);
		}
		else if(missionStatus==FSM_CONTINUE)
		{
			ShowContinueScreeen();
		}
		else if(missionStatus==FSM_END)
		{
			End();
		}
	}
	
	public virtual void Restart()
	{
		(GameObject.Find("SceneFade").GetComponent(typeof(sceneFade)) as sceneFade).FadeOut();
		(FindObjectOfType(typeof(AudioManager)) as AudioManager).FadeOutAll();
		LoadLevel(Application.loadedLevel);
	}
	
	public virtual void End()
	{
		(GameObject.Find("SceneFade").GetComponent(typeof(sceneFade)) as sceneFade).FadeOut();
		(FindObjectOfType(typeof(AudioManager)) as AudioManager).FadeOutAll();
		LoadLevel(0);
	}
	
	public virtual void ShowContinueScreeen()
	{
		Debug.Log("CONTINUE ??");
	}
	
	public virtual bool CanPlay()
	{
		if(missionStatus==FSM_GAME) return true;
		return false;
	}
	
	public virtual bool TimeOut()
	{
		if(missionStatus==FSM_TIMEOUT) return true;
		
		return false;
	}
	
	public virtual void DebugShowResultScreen()
	{
		ChangeStatus(FSM_RESULT);
	}
	
	public virtual bool IsCountDown()
	{
		if(missionStatus==FSM_COUNTDOWN) return true;
		return false;
	}
	
	public virtual bool IsResultScreen()
	{
		if(missionStatus==FSM_RESULT) return true;
		return false;
	}
	
	public virtual float GetGameTime()
	{
		// -1 signals "not playing"; during play it is seconds since FSM_GAME began.
		if(FSM_GAME!=missionStatus) return -1;
		else return statusLife;
	}
	
	public virtual bool IsMetroMode()
	{
		return (gameType==GAMETYPE_METRO);
	}
	
	public virtual bool IsPaused()
	{
		// A time scale of zero is the only pause signal checked.
		if(Time.timeScale==0) return true;
		else return false;
	}
	
	public virtual void HideTimerText()
	{
		if(timerText) timerText.gameObject.SetActive(false);
	}
	
	public virtual void ShowTimerText()
	{
		if(timerText)
		{
			timerText.gameObject.SetActive(true);
			if(gameType==GAMETYPE_METRO) timerText.text=maxGameTime.ToString("F0");
			else timerText.text="--";
		}
	}
	
	public virtual void UpdateTimerText()
	{
		
		if(timerText)
		{
			float newTime=statusLife;
			if(gameType==GAMETYPE_METRO)
			{
				newTime=maxGameTime-statusLife;
				timerText.text=newTime.ToString("F0");
				// Pads single digits with a leading zero: maxGameTime 60 and statusLife 52.6 give
				// 7.4, which is shown as "07". Zero and below are left unpadded.
				if(!(newTime>=9.5f) && !(newTime<=0)) timerText.text="0"+newTime.ToString("F0");
			}
			else timerText.text="--";
			
		}
	}
	
	public virtual void LoadLevel(int leveltoLoad)
	{
		(GameObject.Find("SceneFade").GetComponent(typeof(sceneFade)) as sceneFade).FadeOut();
		tempLevelToLoad=leveltoLoad;
		// Stores the index and defers the actual load by one second so that the fade-out started
		// above can play.
		Invoke("RealLoadLevel",1);
		
	}
	
	private void RealLoadLevel()
	{
		// A negative stored index, which is the initial value, skips the load.
		if(tempLevelToLoad>=0) Application.LoadLevel(tempLevelToLoad);
	}
}
