/*
 * Finds a child tagged WantedItem at start; each UpdateChildSprite call gives it this object's row
 * and column and moves it to a per-id offset.
 */
using UnityEngine;

[System.Serializable]
public class ImgController : MonoBehaviour {
	
	private GameObject wantedItem;
	
	public int colNumber;
	
	public int rowNumber;
	
	public Vector3[] imageIdOffset = new Vector3[6];
	
	private Vector3 initialPos = new Vector3(0,0,0);

	// Use this for initialization
	public virtual void Start () {
		foreach(Transform child in transform) 
		{
			// If several children carry the tag, the last one visited is kept.
			if(child.gameObject.tag == "WantedItem")
			{
				this.wantedItem = child.gameObject;
				initialPos = child.transform.position;
			}
		}
	}
	
	public virtual void UpdateChildSprite (int wantedMoleId) 
	{
		
		Debug.Log ("CAMBIO EL MOLE AL DE ID : " + wantedMoleId);
		
		// Without a tagged child, the call does nothing.
		if ( wantedItem )
		{
			((AnimatedSprite)wantedItem.GetComponent(typeof(AnimatedSprite))).rowNumber = rowNumber;
			((AnimatedSprite)wantedItem.GetComponent(typeof(AnimatedSprite))).colNumber = colNumber;
			// The id indexes imageIdOffset, so with the default six entries it must be 0 to 5 or
			// this throws.
			wantedItem.transform.localPosition = imageIdOffset[wantedMoleId];
			
		}
	}
	
	public virtual void changeMaterialColor (Color col)
	{
		gameObject.renderer.material.color = col;	
	}

}
