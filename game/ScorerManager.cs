/*
 * Keeps the mission score and player life and animates their displays each frame, by the GameType
 * stored in PlayerPrefs. The TextMesh shows scorerMissionTempPoints, which chases missionPoints,
 * while in survival the score grows with play time. DoDamage lowers actLife, and tempLifePoints
 * eases toward it to set the life bar's x scale, which then picks the eyes sprite. Start must run
 * first, since it finds the LifeBar and Eyes objects by tag.
 */
using UnityEngine;

public class ScorerManager : MonoBehaviour {
		
	public int missionPoints = 0;

	public float maxMissionPoints = 1000;						// maximo da barra de missao
	private float scorerMissionTempPoints;				// temp (para animar)
	public float pointsGrowSpeed = 50.0F;
	
	private float startLifeBarXPos;
	
	public TextMesh textMesh;
	
	private SpriteRenderer eyesLife;

	public float maxLife = 100;
	private float actLife;

  	private GameObject lifeBar;						// barra de vida
	public float tempLifePoints;					// temp (para animar)
	public float lifeGrowSpeed;

	private float startLifeScale = 1;
	
	public float tempLifeOffsetX;	// posicao onde comeca a propaecer vida
	
	private float survivalPoints = 0;
	
	private bool lifeActive = true;

	// Use this for initialization
	public virtual void Start () {
		missionPoints = 0;
		survivalPoints = 0;
		actLife = maxLife;
		lifeBar = GameObject.FindGameObjectWithTag("LifeBar");
		
		GameObject eyes = GameObject.FindGameObjectWithTag("Eyes");
		eyesLife = (SpriteRenderer)eyes.GetComponent(typeof(SpriteRenderer));
		
		tempLifePoints = maxLife;
		
		startLifeBarXPos = lifeBar.transform.localPosition.x;
		
		// Metro has no life bar.
		if (PlayerPrefs.GetInt("GameType") == MissionController.GAMETYPE_METRO)
			HideLife();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Any other game type updates nothing.
		switch ( PlayerPrefs.GetInt("GameType") ) {
			
			case MissionController.GAMETYPE_STORY :
				UpdateText();
				UpdateLife();
				UpdateEyes();
			break;
		
			case MissionController.GAMETYPE_METRO :
				UpdateText();
			break;
		
			case MissionController.GAMETYPE_SURVIVAL :
				UpdateSurvivalText();
				UpdateLife();
				UpdateEyes();
			break;
		}
	}
	
	public virtual void UpdateSurvivalText () {
		
		// Survival score grows by 1000 per second while the MissionController on this same object
		// allows play; e.g. 2.5 s of play gives 2500.
		if ( ((MissionController)GetComponent(typeof(MissionController))).CanPlay() ) 
			survivalPoints += Time.deltaTime * 1000;

		textMesh.text = survivalPoints.ToString("F0");
		missionPoints = (int) survivalPoints;
			
	}
	
	public virtual void UpdateText () {
		
		// add test vcontrols
		if ( Input.GetKeyDown( KeyCode.P ) )
			missionPoints = (int)maxMissionPoints;
	
		// conta mais
		if ( missionPoints > scorerMissionTempPoints ) {
			scorerMissionTempPoints += pointsGrowSpeed * Time.deltaTime;
		}
		// Conta menos
		else if (missionPoints < scorerMissionTempPoints) {
			scorerMissionTempPoints -= 2 * pointsGrowSpeed * Time.deltaTime;
		}
		
		// The clamp stops the count at missionPoints, so a lower target snaps the display down at
		// once.
		scorerMissionTempPoints = Mathf.Clamp(scorerMissionTempPoints, 0, missionPoints);
		textMesh.text = scorerMissionTempPoints.ToString("F0");
	}
	
	public virtual void AddPoints (int points) {
		
		missionPoints += points;
		if (missionPoints < 0)
			missionPoints = 0;
		
		// Speed becomes the gap left to count, so UpdateText closes it in about one second; e.g.
		// target 500 with 200 shown gives 300 per second.
		this.pointsGrowSpeed = missionPoints - scorerMissionTempPoints;
	}	

	public virtual void SubPoints (int points) {
		
		missionPoints -= points;
		if (missionPoints < 0)
			missionPoints = 0;
		
		// Subtracting skips the animation, and the display jumps straight to the new total.
		scorerMissionTempPoints = missionPoints;
	}
	
	public virtual void SetPoints (int points) {
		
		// Speed is taken from the gap before missionPoints changes, then held to 300..1000 per
		// second; e.g. a gap of 50 still counts at 300.
		this.pointsGrowSpeed = missionPoints - scorerMissionTempPoints;
		this.pointsGrowSpeed = Mathf.Clamp (pointsGrowSpeed, 300, 1000);
		missionPoints = points;
		if (missionPoints < 0)
			missionPoints = 0;
	}
	
	public virtual int GetPoints () {
		Debug.Log("MISSION POINTS : " + missionPoints);
		
		return missionPoints;
	}

	public virtual bool MaxPointsReached () {
		
		return missionPoints >= maxMissionPoints;
	}




	public virtual void UpdateLife () {
		// Does nothing once HideLife has cleared lifeActive; otherwise tempLifePoints moves toward
		// actLife at lifeGrowSpeed per second.
		if (lifeActive) {

			// conta mais
			if ( tempLifePoints > actLife ) {
				tempLifePoints -= lifeGrowSpeed * Time.deltaTime;
			}
			// Conta menos
			if (tempLifePoints < actLife) {
				tempLifePoints += lifeGrowSpeed * Time.deltaTime;
			}

			tempLifePoints = Mathf.Clamp (tempLifePoints, 0, maxLife);

			Vector3 thisScale = lifeBar.transform.localScale;
			// Scale is the fraction of life lost: with maxLife 100 and 75 shown, x is 1 - 0.75 =
			// 0.25.
			thisScale.x = 1 - Mathf.Lerp (0, 1, tempLifePoints/maxLife * startLifeScale);
			lifeBar.transform.localScale = thisScale;
		}
	}
	
	public virtual void UpdateEyes () {
		
		// Eyes follow life lost: under 0.25 they stay idle. Beyond that, worry and then scare
		// alternate with idle, switching every 2 s, 1 s and then 0.25 s as more is lost.
		if (lifeBar.transform.localScale.x < 0.25F)
			eyesLife.sprite = (Sprite)Resources.Load("lifebar_idle", typeof(Sprite));
		else if (lifeBar.transform.localScale.x < 0.5F) {
			
			int index = (int)(Time.time / 2F % 2);
			eyesLife.sprite = ( index != 0 ) ? (Sprite)Resources.Load("lifebar_worry", typeof(Sprite)) : (Sprite)Resources.Load("lifebar_idle", typeof(Sprite));
		
		} else if (lifeBar.transform.localScale.x < 0.75F) {
			
			int index = (int)(Time.time / 1F % 2);
			eyesLife.sprite = ( index == 0 ) ? (Sprite)Resources.Load("lifebar_scare", typeof(Sprite)) : (Sprite)Resources.Load("lifebar_idle", typeof(Sprite));
		
		} else 	{
			
			int index = (int)(Time.time / 0.25F % 2);
			eyesLife.sprite = ( index == 0 ) ? (Sprite)Resources.Load("lifebar_scare", typeof(Sprite)) : (Sprite)Resources.Load("lifebar_idle", typeof(Sprite));
		
		}
		
	}
	
	public virtual void RestoreLife () {
		actLife = maxLife;
	}

	public virtual bool IsAlive () {
		return actLife > 0;
	}
	
	public virtual void HideLife () {
		// With lifeActive false, DoDamage no longer changes actLife, so IsAlive keeps its last
		// answer.
		lifeActive = false;
		
		GameObject[] _list = GameObject.FindGameObjectsWithTag("LifeBarHide");
		
		for ( int i = 0; i < _list.Length; i++ )
			_list[i].active = false;
		
		lifeBar.active = false;
	}

	public virtual void DoDamage (float damage) {
		
		if ( !lifeActive )
			return;
		
		actLife -= damage;
		actLife = Mathf.Clamp (actLife, 0, maxLife);
	}
}
