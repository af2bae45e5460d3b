/*
 * Runs a whack-a-mole round. Once MissionController allows play, Update spawns pooled MoleBeh
 * objects at tagged spawn points and turns mouse clicks into raycast hits that score or cost life.
 * changeWantedMole picks a target mole id and shows it through ImgController. The target is
 * replaced only after the target was hit and its countdown has run out. Each frame, two
 * DifficultyManager instances, one fed by hit results and one by elapsed seconds, are combined per
 * game type into the spawn interval and the target-change time.
 */
using UnityEngine;

[System.Serializable]
public class Mission_1 : MonoBehaviour {

	//variables
	public float moleAppRatio = 1.0f;
	/// <summary>
	/// Copy of the inspector moleAppRatio, taken in Start before difficulty changes it, so Restart
	/// can put it back.
	/// </summary>
	float defaultMoleAppRatio;
	public int perLevelModifier = 2; // in percentage  every level is 2% faster
	
	public int molesPerLevel = 1;

	public int innocentMoleRatio = 5;
	public int wantedMoleId;
	int moleCount = 6;
    
	/// <summary>
	/// Seconds since the target last changed or was last forced into a spawn; ShowMole compares it
	/// with helpTime.
	/// </summary>
	float lastMoleTime=0;
	public float helpTime = 2;
    
	int level=0;
	int points=0;

	/// <summary>
	/// Seconds since the last spawn; a mole appears when this exceeds moleAppRatio, so a smaller
	/// ratio means faster spawning.
	/// </summary>
	float spawnLife = 0;

    public bool isRunning = false;
    
	public int maxMolePool = 10;

	//public
	public GameObject moleObject;
	public MoleBeh[] molePool;

	Vector4[] spawnPoints;
	int spawnPointAmount;

	ScorerManager scorerManager;
	int missionType;
	SpamPool spamPool;

	int pointsPerMole = 400;

	int pointsPerFail = 10;

	public Vector2 diffMoleAppRatio = new Vector2(1.0f, 0.2f);
	public Vector2 diffChangeTimeRatio = new Vector2(8.0f,3.0f); //min y max

	public AudioClip okClick;
	public AudioClip badClick;


	// dificultad por habilidad
	DifficultyManager skillDiff = new DifficultyManager();
	DifficultyManager timeDiff = new DifficultyManager();


	/// <summary>
	/// Seconds a target stays before it may change, recomputed by AdjustDifficulty;
	/// changeTimeCountDown is reloaded from it on every change.
	/// </summary>
	float changeTime;
	float changeTimeCountDown;

	FlashThing flashThing;

	/// <summary>
	/// The target changes only once this is true and the countdown has run out.
	/// </summary>
	bool moleFound = false;
	int numberOfTrys = 5;

	int usedSpawnPoints;

	public virtual void Start () {

		// Each lookup needs a scene object carrying that tag and component.
		scorerManager = (ScorerManager)GameObject.FindGameObjectWithTag("MissionController").GetComponent(typeof(ScorerManager));
		flashThing = (FlashThing)GameObject.FindGameObjectWithTag("Flash").GetComponent(typeof(FlashThing));
		spamPool = (SpamPool)GameObject.FindGameObjectWithTag("SpamPool").GetComponent(typeof(SpamPool));

		isRunning = false;
		InitMoleSpawnPoints();
		level = 0;
		spawnLife = 0;
        InitMolePool ();
		points = 0;
		lastMoleTime = 0;
		defaultMoleAppRatio = moleAppRatio;

		// Hands changeWantedMole to FlashThing.Flash, the same route Update uses for every later
		// target change.
		flashThing.Flash(changeWantedMole);
		// A value in PlayerPrefs GameType matching none of the three cases leaves the inspector
		// ranges in place and makes AdjustDifficulty change nothing.
		missionType = PlayerPrefs.GetInt("GameType");
		
		Debug.Log("missionType :" + missionType);
		Debug.Log("MissionController.GAMETYPE_STORY :" + MissionController.GAMETYPE_STORY);
		Debug.Log("MissionController.GAMETYPE_METRO :" + MissionController.GAMETYPE_METRO);
		Debug.Log("MissionController.GAMETYPE_SURVIVAL :" + MissionController.GAMETYPE_SURVIVAL);

		// Story blends both managers, metro uses only skill, survival only time.
		switch(missionType){

			case MissionController.GAMETYPE_STORY :
				diffMoleAppRatio = new Vector2(1.4f,0.6f);
				diffChangeTimeRatio = new Vector2(12.0f,6.0f);
				skillDiff.max = 30.0f;
				timeDiff.max = 90.0f;

				skillDiff.SetDifficultyCurve(LeanTweenType.easeInQuad);
				timeDiff.SetDifficultyCurve(LeanTweenType.easeInQuad);
			break;
			case MissionController.GAMETYPE_METRO :
				diffMoleAppRatio = new Vector2(0.8f,0.4f);
				diffChangeTimeRatio = new Vector2(8.0f,3.0f);
				skillDiff.max = 10.0f;
				skillDiff.SetDifficultyCurve(LeanTweenType.easeOutCirc);
			break;
			case MissionController.GAMETYPE_SURVIVAL :
				diffMoleAppRatio = new Vector2(1.2f,0.5f);
				diffChangeTimeRatio = new Vector2(10.0f,4.0f);
				timeDiff.max = 180.0f;
				timeDiff.SetDifficultyCurve(LeanTweenType.easeOutQuad);
			break;
		}
		

		AdjustDifficulty();

	}
	
	void AdjustDifficulty (){
		switch(missionType){

			case MissionController.GAMETYPE_STORY :
				// Equal weights: if time gives 1.2 and skill gives 0.8, the interval becomes 1.0
				// seconds.
				moleAppRatio = (timeDiff.GetDiffLevel(diffMoleAppRatio)*0.5f) + (skillDiff.GetDiffLevel(diffMoleAppRatio)*0.5f);
				changeTime = (timeDiff.GetDiffLevel(diffChangeTimeRatio)*0.5f) + (skillDiff.GetDiffLevel(diffChangeTimeRatio)*0.5f);
			break;
			case MissionController.GAMETYPE_METRO :
				moleAppRatio = skillDiff.GetDiffLevel(diffMoleAppRatio);
				changeTime = skillDiff.GetDiffLevel(diffChangeTimeRatio);
			break;
			case MissionController.GAMETYPE_SURVIVAL :
				moleAppRatio = timeDiff.GetDiffLevel(diffMoleAppRatio);
				changeTime = timeDiff.GetDiffLevel(diffChangeTimeRatio);
			break;
		}

	}

	/// <summary>
	/// The pool is every MoleBeh in the scene, and maxMolePool is overwritten with its size.
	/// </summary>
	public virtual void InitMolePool(){
		molePool = (MoleBeh[])FindObjectsOfType(typeof(MoleBeh));
		maxMolePool = molePool.Length;
	} 
	public virtual void StartMission (){
		LevelUp ();

		isRunning = true;
	}


	/// <summary>
	/// Until CanPlay returns true Update returns early; the first frame it does calls StartMission.
	/// </summary>
	public virtual void Update () {
		if (!isRunning )
			if((((MissionController)gameObject.GetComponent(typeof(MissionController))).CanPlay ())) StartMission ();
			else	return;
		// Metro ends on MissionController's timer, story and survival when the scorer reports no
		// life, and story also on maximum points.
		if (isRunning && ((MissionController)gameObject.GetComponent(typeof(MissionController))).TimeOut () && missionType == MissionController.GAMETYPE_METRO) { //METRO MODE
			End ();
			Debug.Log ("END BY TIME");
		}
		if (isRunning && !scorerManager.IsAlive() && missionType != MissionController.GAMETYPE_METRO){  //STORY and SURVIVAL MODE
			Debug.Log ("END BY LIFE");
			
			End ();
			((MissionController)gameObject.GetComponent(typeof(MissionController))).ChangeStatus (MissionController.STATUS_GAMEOVER);
		}
	
		if (isRunning && scorerManager.MaxPointsReached () && missionType == MissionController.GAMETYPE_STORY){  //STORY MODE
			Debug.Log ("END BY POINTs");
			
			gameObject.SendMessage("LeaderboardUtilsReportProgress", "ACHIEVEMENT_ID_PLACEHOLDER");
			End();
			((MissionController)gameObject.GetComponent(typeof(MissionController))).ChangeStatus (MissionController.STATUS_GAMEOVER);
		}
		if (isRunning){
			
			lastMoleTime+= Time.deltaTime;
			spawnLife += Time.deltaTime;
			changeTimeCountDown -= Time.deltaTime ;
			if (changeTimeCountDown < 0 && moleFound) flashThing.Flash(changeWantedMole);
			if (spawnLife > moleAppRatio)  ShowMole();
			
			if(Input.GetMouseButtonDown(0)){
				RaycastHit hit;
				Ray ray =  Camera.main.ScreenPointToRay(Input.mousePosition);
				// Only colliders tagged Mole within 1000 units count; other clicks do nothing.
				if(Physics.Raycast (ray,out hit, 1000.0f)){
				if (hit.collider.tag == "Mole"){
					//hit
					if (((MoleBeh)hit.collider.gameObject.GetComponent(typeof(MoleBeh))).Hit(wantedMoleId)){ // check for victory
						points += pointsPerMole;
						skillDiff.AddDifficulty(1.0f);
						
						moleFound = true;
						
						spamPool.ShowAndHide(SpamPool.Graphic.Spam,pointsPerMole,new Vector3(hit.collider.gameObject.transform.parent.position.x, 20.0f ,hit.collider.gameObject.transform.parent.position.z), Quaternion.Euler(90.0f,0,0),1.0f,1.0f);
						AudioSingleton.Instance.SetEffect(okClick);

					}else{
						scorerManager.DoDamage(pointsPerFail);
						skillDiff.AddDifficulty(-3.0f);
						((CamShake)Camera.main.GetComponent(typeof(CamShake))).Shake();
						AudioSingleton.Instance.SetEffect(badClick);
					}
                    if (points <= 0) points = 0;
                }
			}
        }
			scorerManager.SetPoints(points);
			// Time difficulty grows by each frame's seconds, so it tracks running play time.
			timeDiff.AddDifficulty(Time.deltaTime);
			
			// Runs every running frame, so moleAppRatio and changeTime always follow the managers'
			// current levels.
			AdjustDifficulty();
		}
		
	}

	public virtual void DeactivateMoles(){
		MoleBeh[] moles = (MoleBeh[])FindObjectsOfType(typeof(MoleBeh));
					for(int c=0;c<moles.Length;c++)
						{
						moles[c].Disappear ();
						}
	}
	public virtual void RestoreMoleWantedVar(){
		MoleBeh[] moles = (MoleBeh[])FindObjectsOfType(typeof(MoleBeh));
					for(int c=0;c<moles.Length;c++)
						{
						moles[c].ResetWanted ();
						}
	}

	/// <summary>
	/// Stops Update's spawning and click handling and hides every mole in the scene.
	/// </summary>
	public virtual void End(){ //endMission
		isRunning = false;
		DeactivateMoles();
	}

	/// <summary>
	/// Leaves both difficulty managers and the current target as they are.
	/// </summary>
	public virtual void Restart(){
		isRunning = true;
		level = 0;
		spawnLife = 0;
        InitMolePool();
		points = 0;
		moleAppRatio = defaultMoleAppRatio;
	}

	public virtual void AddDifficulty(float dif){
		skillDiff.AddDifficulty(dif);
	}
	
	public virtual void LevelUp(){
		// Shortens the interval by perLevelModifier percent: 1.0 with 2 becomes 1.0 - 2/100 =
		// 0.98; for the three handled game types AdjustDifficulty replaces it on the next running
		// frame.
		moleAppRatio = moleAppRatio - ( (moleAppRatio * perLevelModifier) / 100);
		level ++;
		Debug.Log ("LEVEL UP!!");
	}

	public virtual void changeWantedMole(){
		
		moleFound = false;
		// Also clears the wanted flag on every mole before the new target is chosen.
		changeTimeCountDown = changeTime;
		lastMoleTime = 0;
		
		RestoreMoleWantedVar();
		
		// Random.Range with int bounds picks 0 to moleCount-1, which may repeat the previous
		// target.
		if (wantedMoleId < 0){
			wantedMoleId = 0; //first option
			
		}else{
			wantedMoleId = UnityEngine.Random.Range(0,moleCount);
		}
		
		GameObject img = GameObject.FindGameObjectWithTag ("MoleIdentificatorImg") ;
		
		// Ids map onto a two-row, three-column sprite grid: row is id / 3 and column id % 3, so id
		// 4 gives row 1, column 1.
		if (wantedMoleId == 0){
			((ImgController)img.GetComponent(typeof(ImgController))).rowNumber = 0;
			((ImgController)img.GetComponent(typeof(ImgController))).colNumber = 0;
		}else if(wantedMoleId == 1){
			((ImgController)img.GetComponent(typeof(ImgController))).rowNumber = 0;
			((ImgController)img.GetComponent(typeof(ImgController))).colNumber = 1;
		}else if(wantedMoleId == 2){
			((ImgController)img.GetComponent(typeof(ImgController))).rowNumber = 0;
			((ImgController)img.GetComponent(typeof(ImgController))).colNumber = 2;
		}else if(wantedMoleId == 3){
			((ImgController)img.GetComponent(typeof(ImgController))).rowNumber = 1;
			((ImgController)img.GetComponent(typeof(ImgController))).colNumber = 0;
		}else if(wantedMoleId == 4){
			((ImgController)img.GetComponent(typeof(ImgController))).rowNumber = 1;
			((ImgController)img.GetComponent(typeof(ImgController))).colNumber = 1;
		}else if(wantedMoleId == 5){
			((ImgController)img.GetComponent(typeof(ImgController))).rowNumber = 1;
			((ImgController)img.GetComponent(typeof(ImgController))).colNumber = 2;
		}
			((ImgController)img.GetComponent(typeof(ImgController))).UpdateChildSprite(wantedMoleId);
	}

	public virtual void ShowMole (){ // spawn a mole

		// With no free mole spawnLife is not reset, so the next frame tries again.
		int sleepingMole = GetSleepingMole();
		if (sleepingMole ==-1 )Debug.Log ("NO MOLES LEFT");
		if (sleepingMole >= 0) {
			spawnLife = 0; // reset spawn life
			Vector3 spawnPos = GetRandomSpawnPointPosition();						

			// With helpTime 2, a spawn 2.5 seconds after the last forced one carries the target id
			// and restarts the timer.
			if (lastMoleTime > helpTime ){ // if no wanted mole was shown for helpTime seconds, activate the wanted one
				molePool[sleepingMole].ActivateMole (spawnPos.x, spawnPos.y, spawnPos.z, wantedMoleId, wantedMoleId);
				lastMoleTime = 0;				
			}
			else {
				molePool[sleepingMole].ActivateMole (spawnPos.x, spawnPos.y, spawnPos.z, -1, wantedMoleId); 
			}

		}
	}

	public virtual int GetSleepingMole (){
		// Random picks spread spawns over the pool; after numberOfTrys misses, the scan from index
		// 0 finds a free mole if any exists.
		for (int c = 0; c < numberOfTrys; c++){
			int rndSelector = UnityEngine.Random.Range(0,maxMolePool);
			if (!molePool[rndSelector].isRunning()) {
				return rndSelector;
			}
		}

		//search for a selected one nonactivated mole
		for (int c = 0; c< maxMolePool; c++){
			if ( !molePool[c].isRunning()){
				return c;
			}
		}
		return -1; // non sleeping mole found    
	}

	/// <summary>
	/// Each point is stored as x, z, y, with w as a taken flag where 0 means free.
	/// </summary>
	public virtual void InitMoleSpawnPoints (){
		 GameObject[] spawnPointObjects = GameObject.FindGameObjectsWithTag ("SpawnPoint");
		spawnPointAmount = spawnPointObjects.Length;
		spawnPoints = new Vector4[spawnPointAmount];

		for(int c=0;c< spawnPointAmount;c++){
			spawnPoints[c].x = spawnPointObjects[c].transform.position.x;
			spawnPoints[c].y = spawnPointObjects[c].transform.position.z;
			spawnPoints[c].z = spawnPointObjects[c].transform.position.y;
			spawnPoints[c].w = 0; //no es

		}
	}

	public virtual Vector3 GetRandomSpawnPointPosition(){
		// Flags clear once more than half are taken: with 6 points, four picks set the count to 4
		// and the fifth call resets, so the retry loop below always has free points.
		if (usedSpawnPoints > spawnPointAmount/2){
			usedSpawnPoints = 0;
			for(int c=0;c< spawnPointAmount;c++) spawnPoints[c].w = 0; //no es
		}
		
		int randomVar = UnityEngine.Random.Range(0,spawnPointAmount);
		while (spawnPoints[randomVar].w == 1 ) randomVar = UnityEngine.Random.Range(0,spawnPointAmount); //check for selected return		 

		spawnPoints[randomVar].w = 1; //is !!!
		usedSpawnPoints ++;
		return spawnPoints[randomVar];
	}

    
}
