/*
 * Menu button that pulses. A click plays a sound, stores the game type, swaps the sprite and,
 * after 0.5 s, launches the scene: SceneFade fades out and the level loads one second later.
 */
using UnityEngine;

[System.Serializable]
public class RunScene : MonoBehaviour {
	private Vector3 endScale;

	public bool doBoing = true;
	public float boingTime = 0.5f;
	public int nextScene = -1;
	public int gameType = -1;
	public float scalePerc = 0.95f;

	private Sprite normalSprite;
	public Sprite onClickTexture;
	private bool pressable = true;

	public AudioClip clickSound; // Sound to be played when the button is pressed.
	
	private int tempLevelToLoad = -1; // Level currently being loaded -- for fade
	
	// Use this for initialization
	public virtual void Start () {
		
		// Captured before the first Boing so the pulse returns to the original scale.
		endScale = transform.localScale;
		
		if(doBoing)
		 	Boing();

		normalSprite = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite;

	}
	
	public virtual void Boing () {
		LeanTween.scale(gameObject, scalePerc*endScale, boingTime, new object[]{"ease", LeanTweenType.linear});
		// Boing and BoingBack reschedule each other, looping with one boingTime per half-cycle.
		Invoke("BoingBack", boingTime);
		
	}
	
	public virtual void BoingBack () {
	 	LeanTween.scale(gameObject, endScale, boingTime, new object[]{"ease", LeanTweenType.linear});
		Invoke("Boing", boingTime);
	}
	
	public virtual void LaunchScene () {
		if (nextScene >= 0){
			LoadLevel(nextScene);

			// Tutorial levels manage music by themselves.
			if ((nextScene > 0) && (nextScene < 7)){
				PlayerPrefs.SetInt("ActualScene", nextScene - 1);
				
				// Fade out current music
				AudioManager am = (AudioManager) FindObjectOfType(typeof(AudioManager));
				am.FadeOutAll();
			}
			else
				PlayerPrefs.SetInt("ActualScene", -1);
		}
	}

	public virtual void OnMouseDown() {
		// Added here, because clicking on menus should not enable playing.
		if (pressable) {
			// Choose sound
			if (clickSound) {
				AudioSingleton.Instance.SetEffect(clickSound);
			}

			if(gameType >= 0) {
				PlayerPrefs.SetInt("GameType", gameType);
				Debug.Log("SETTING GAMETYPE TO : " + gameType);
			}

			Invoke("LaunchScene", 0.5f);

			((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = onClickTexture;
			// Blocks further clicks so only one launch gets queued.
			pressable = false;
		}
	}

	public virtual void LoadLevel (int leveltoLoad) {
		GameObject.Find("SceneFade").GetComponent<sceneFade>().FadeOut();
		
		tempLevelToLoad = leveltoLoad;
		Invoke("RealLoadLevel",  1);
	}
	
	void RealLoadLevel() {
		if (tempLevelToLoad >= 0)
			Application.LoadLevel(tempLevelToLoad);			
	}
}
