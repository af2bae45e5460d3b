using UnityEngine;

[System.Serializable]
public class WaitScreen : MonoBehaviour {

	public float timeToAwake = 2.0f; // Wait¡...
	
	float life = 0;
	public bool autoChange; // Auto change to nextScene is enabled (no clicking is required)
	public int nextScene; // NextScene to load.
	
	private int tempLevelToLoad = -1; // Level currently being loaded -- for fade
	
	// Use this for initialization
	public virtual void Start () {
		life = 0;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Count simulation time.
		life += Time.deltaTime;
		
		// Clicks before timeToAwake are ignored; after it, a click or autoChange starts the load.
		if(life >= timeToAwake)
		{
			if (autoChange || Input.GetMouseButtonDown(0)){
				// Nothing stops this from running again on later frames while the fade is pending.
				LoadLevel(nextScene);
			}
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
