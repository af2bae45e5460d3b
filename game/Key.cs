/*
 * Tracks one tap lane: SetPulsation stores a sample position and stamps the time, and Update
 * treats the key as pressed for 0.1 seconds afterward, shown by a black button.
 */
using UnityEngine;

[System.Serializable]
public class Key : MonoBehaviour {
	
	public Vector3 entrance;
	
	public Vector3 input;
	
	public Vector3 output;
	
	public Vector3 exit;
	
	public bool isPressed;

	public float pressTime;

	public GameObject button;
	
	public Color color;
	
	float changeInterval;
	
	float pulsationTime;
	
	int pulsation;
	
	// Use this for initialization
	public virtual void Start () {
		
		pulsation = 0;
		
		isPressed = false;
		
		changeInterval = 0.1f;
		
		pulsationTime = Time.time;
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		isPressed = (pulsationTime + changeInterval) > Time.time;
		
		button.renderer.material.color = isPressed ? Color.black : Color.white;
		
	}
	
	public virtual void SetPulsation(int p)
	{
		// While the key is pressed, later calls are ignored, so the first recorded sample stands.
		if (!isPressed)
		{
			pulsation = p;
			pulsationTime = Time.time;
		}
	}
	
	public virtual int GetPulsation()
	{
		return pulsation;
	}
}
