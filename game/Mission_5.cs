/*
 * Runs a rhythm mission whose pacing and end rules depend on the GameType saved in PlayerPrefs.
 * LoadAll parses a text tab resource into comma-split rows. It takes the first row's first cell as
 * the song resource, reduces rows that IsEmptyChord accepts to a single note, and hands the song
 * and tabs to the MediaPlayer. Update starts the mission on countdown and sends taps to keys and
 * the power button. It copies MediaPlayer's score and the damage from MediaPlayer and PowerBar
 * into ScorerManager, and ends the mission by type. While the mission runs, AdjustDifficulty sets
 * MediaPlayer's timeToOutput and handicap from time and skill difficulty each second.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public partial class Mission_5 : MonoBehaviour {
  public MediaPlayer mediaPlayer;
  public string tabResource;
  public PowerBar powerBar;

  private ScorerManager scorerManager;
  private MissionController missionController;
  private bool isRunning;
  private int missionType;
  // GameType
  private DifficultyManager timeDiff = new DifficultyManager();
  private DifficultyManager skillDiff = new DifficultyManager();
  /// <summary>
  /// LoadAll replaces these by game type; an unknown type keeps these values.
  /// </summary>
  private Vector2 diffTimeToOutput = new Vector2 (6, 3);
  private Vector2 diffHandicap = new Vector2 (5000, 3000);

  public virtual void Start() { 
    // ScorerManager comes from the object tagged MissionController, and MissionController from
    // this object.
    scorerManager = (ScorerManager)GameObject.FindGameObjectWithTag ("MissionController").GetComponent(typeof(ScorerManager));
    missionController = (MissionController)gameObject.GetComponent (typeof (MissionController));
    StartCoroutine ("LoadAll");
  }

  public virtual void  OnDestroy() {
    Resources.UnloadUnusedAssets();
  }

  private IEnumerator LoadAll() {
    Array tabs = null;
    string songSource = null;
    AudioClip song = null;
    Array fileParse = null;

    fileParse = ParseTabFile( (TextAsset)Resources.Load(tabResource, typeof( TextAsset)));
    
    while (null == fileParse)
      yield return new WaitForEndOfFrame();
    
    // Shift removes the song row, so RandomizeTab sees only tab rows.
    songSource = GetFirst (fileParse);
    
    while (null == songSource)
      yield return new WaitForEndOfFrame();
    
    tabs = RandomizeTab (fileParse);
    
    while (null == tabs)
      yield return new WaitForEndOfFrame();
    
    song = (AudioClip)Resources.Load(songSource, typeof(AudioClip) );
    
    while ( null == song)
      yield return new WaitForEndOfFrame();
    
    mediaPlayer.SetSong (song);
    mediaPlayer.SetTabs (tabs);
    // Story uses both difficulties, Metro only skill, and Survival only time.
    missionType = PlayerPrefs.GetInt ("GameType");
    switch (missionType) {
      case MissionController.GAMETYPE_STORY:
        diffTimeToOutput = new Vector2(6, 3);
        diffHandicap = new Vector2(5000, 4000);
        timeDiff.max = 90;
        skillDiff.max = 30 * 60;
        skillDiff.SetDifficultyCurve(LeanTweenType.easeInQuad);
        timeDiff.SetDifficultyCurve(LeanTweenType.easeInQuad);
        
        break;
      case MissionController.GAMETYPE_METRO:
        diffTimeToOutput = new Vector2(5, 2);
        diffHandicap = new Vector2(5000, 3000);
        skillDiff.max = 1600;
        skillDiff.SetDifficultyCurve(LeanTweenType.easeOutCirc);
        break;
      case MissionController.GAMETYPE_SURVIVAL:
        diffTimeToOutput = new Vector2(5.5f, 2.5f);
        diffHandicap = new Vector2(5000, 3500);
        timeDiff.max = 3 * 60;
        timeDiff.SetDifficultyCurve(LeanTweenType.easeOutQuad);
        break;
    }
    // isRunning is still false here, so the do-while runs once and sets the starting values;
    // StartMission starts it again to keep running.
    StartCoroutine (AdjustDifficulty ());
  }

  public virtual IEnumerator AdjustDifficulty() {
    do {
      switch (missionType) {
        case MissionController.GAMETYPE_STORY:
	      // Story averages the two levels; levels of 4 and 6 give a timeToOutput of 5.
	      mediaPlayer.timeToOutput = skillDiff.GetDiffLevel(diffTimeToOutput) * 0.5f + timeDiff.GetDiffLevel(diffTimeToOutput) * 0.5f;
	      // Handicap is truncated to an int.
	      mediaPlayer.handicap = (int)(skillDiff.GetDiffLevel (diffHandicap)* 0.5f + timeDiff.GetDiffLevel(diffHandicap) * 0.5f);
	      break;
        case MissionController.GAMETYPE_METRO:
	      mediaPlayer.timeToOutput = skillDiff.GetDiffLevel(diffTimeToOutput);
	      mediaPlayer.handicap = (int)skillDiff.GetDiffLevel (diffHandicap);
	      break;
      case MissionController.GAMETYPE_SURVIVAL:
	      mediaPlayer.timeToOutput = timeDiff.GetDiffLevel(diffTimeToOutput);
	      mediaPlayer.handicap = (int)timeDiff.GetDiffLevel(diffHandicap);
	      break;
      }
       yield return new WaitForSeconds(1);
    } while(isRunning);
  }

  /// <summary>
  /// The first matching branch wins. Metro ends on timeout, Story and Survival end in game over
  /// when the scorer is dead, and Story also ends on max points.
  /// </summary>
  public virtual void Update() { 
    if (!isRunning && missionController.CanPlay())
      return;
    
    if (!isRunning && missionController.IsCountDown()) 
      StartMission(); 
    else if (isRunning && missionController.TimeOut() && missionType == MissionController.GAMETYPE_METRO) 
      End(); 
    else if (isRunning && !scorerManager.IsAlive() && missionType != MissionController.GAMETYPE_METRO) { 
      End(); 
      missionController.ChangeStatus(MissionController.STATUS_GAMEOVER); 
    } else if (isRunning && scorerManager.MaxPointsReached() && missionType == MissionController.GAMETYPE_STORY) {
      gameObject.SendMessage("LeaderboardUtilsReportProgress","ACHIEVEMENT_ID_PLACEHOLDER");
      End(); 
      missionController.ChangeStatus(MissionController.STATUS_GAMEOVER); 
    } else if (missionController.IsResultScreen()) 
      End(); 
    else if (isRunning) {

      // Music follows Time.timeScale, pausing at 0 and resuming otherwise.
      if (0 == Time.timeScale && mediaPlayer.IsPlaying()) 
	mediaPlayer.Pause(); 
      else if (0 != Time.timeScale && !mediaPlayer.IsPlaying()) 
	mediaPlayer.Resume(); 
    
      if (0 != Time.timeScale) {
	MultiTouch();
	float scorer = mediaPlayer.GetScorer();
	// Score is four times the player's scorer, truncated: 312.7 gives 1250.
	scorerManager.SetPoints((int)(scorer * 4));
	scorerManager.DoDamage(mediaPlayer.PeekDamage());
	// While the bar is active, PowerBar returns minus deltaTime here.
	scorerManager.DoDamage(powerBar.GetDamage());
	mediaPlayer.SetKeysPulsations();
	mediaPlayer.MoveNoteInstances();
	timeDiff.AddDifficulty(Time.deltaTime);
	// The clamped skill is written back into mediaPlayer before it drives skillDiff.
	mediaPlayer.skill = Mathf.Clamp(mediaPlayer.skill, 0, skillDiff.max);
	skillDiff.SetDifficulty(mediaPlayer.skill);
      }
    }
  }

  /// <summary>
  /// Handles every touch, or a left click on the frame it is pressed when there is no touch, so a
  /// tap that a device also reports as a click reaches ItemAction once.
  /// </summary>
  void MultiTouch() {
    Touch touch = new Touch();
    RaycastHit hit = new RaycastHit();
    Ray ray;
 
    for (int i = 0; i < Input.touchCount; i++) {
      touch = Input.GetTouch(i);
      ray = Camera.main.ScreenPointToRay(touch.position);
      // A 3D raycast up to 300 units, so keys and the power button need 3D colliders.
      if (Physics.Raycast(ray, out hit, 300))
        ItemAction(hit);
    }
      
    if (Input.touchCount == 0 && Input.GetMouseButtonDown(0)) {
      ray = Camera.main.ScreenPointToRay(Input.mousePosition);
      if (Physics.Raycast(ray, out hit, 300))
        ItemAction(hit);
    }
  }
 
  void ItemAction(RaycastHit hit) {
    foreach (Key key in mediaPlayer.keys) {
      // Only the first key with the hit collider is pulsed, stamped with the song's current sample
      // time.
      if (key.collider == hit.collider) {
	key.SetPulsation(mediaPlayer.GetTimeSamples());
	break;
      }
    }
  
    // Checked apart from keys, so a collider tagged PowerButton activates the bar.
    if ("PowerButton" == hit.collider.tag) 
      powerBar.Activate();
  }

  private string GetFirst(Array _tabs) {
    string keyTabs;
    Array line;

    keyTabs = null; 	       
    line = (Array) _tabs.Shift();
    // Trim drops a trailing carriage return left by ParseTabFile's split.
    keyTabs = (line[0] as string).Trim();
    return keyTabs;
  }

  private void StartMission() {
    isRunning = true;
    mediaPlayer.Play();
    StartCoroutine ("AdjustDifficulty");
  }

  private void End() {
    isRunning = false;
    mediaPlayer.FadeEnd();
    // Also stops LoadAll if it is still running.
    StopAllCoroutines ();
  }

  private Array RandomizeTab(Array lines) {
    Array rLines = new Array();
    string[] line = null; 
    float rNote = 0;
    
    foreach (object entry in lines) {
      // ParseTabFile stores rows as UnityScript Arrays, so they are coerced to string[].
      string[] _line = entry as string[] ?? (string[])Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(string[]));
      if (IsEmptyChord (_line)) {
	// The int overload excludes the maximum, so rNote is 1 to Length-1. A 5-cell row with rNote 3
	// becomes cell0,"0","0","1","0".
	rNote = Mathf.RoundToInt (Random.Range (1, _line.Length));
	line = new string[_line.Length];
	line [0] = _line [0];
	print ("rNote: " + rNote);
	for (int i = 1; i < _line.Length; i++)
	  // El acorde solo va a constar de una nota de manera que la
	  // máquina solo va a simular el pulso de una tecla y en consecuencia
	  // al jugador solo se le instará a acertar a una única tecla, lo cual
	  // significa que el acorde va a ser más sencillo.
	  line [i] = i != rNote ? "0" : "1";
      } else {
	// Other rows pass through unchanged, as the same array.
	line = _line;
      }
      rLines.push(line);
    }

    return rLines;
  }

  private Array ParseTabFile(TextAsset file) {
    Array tabs;
    Array lines;
    
    // Splits only on newline, so a CRLF file leaves '\r' in each row's last cell; a trailing
    // newline adds a final row holding one empty cell.
    lines = (Array)file.text.Split("\n" [0]);
    tabs = new Array();
    foreach (string line in lines)
      tabs.push(new Array((IEnumerable)line.Split("," [0])));
    
    return tabs;
  }

  
  /// <summary>
  /// Reads a file path line by line. On a read error it logs and returns the rows read so far, and
  /// the finally block closes the reader.
  /// </summary>
  private Array LoadTabFile(string file) {
    Array tabs;
    tabs = new Array();
    StreamReader theReader = null;
    string line = null;
    
    try {
      theReader = new StreamReader(file);
      line = theReader.ReadLine();

      while(line != null) {
	tabs.push(new Array((IEnumerable)line.Split("," [0])));
	line = theReader.ReadLine();
      }
    }
    catch (Exception e) {
      Debug.Log("The file could not be read:");
      Debug.Log(e.Message);
    }
    finally {
      if(null != theReader)
	theReader.Close();
    }
    return tabs;
  }
}
