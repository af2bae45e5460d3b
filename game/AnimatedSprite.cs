using UnityEngine;

[System.Serializable]
public class AnimatedSprite : MonoBehaviour 
{
	public int colCount =  4;
	public int rowCount =  4;

	public int rowNumber =  0;
	public int colNumber =  0;
	
	public int totalCells = 4;
	public int fps = 10;
	public Vector2 offset;

	// Update is called once per frame
	public virtual void Update () 
	{
		SetSpriteAnimation(colCount,rowCount,rowNumber,colNumber,totalCells,fps);
	}

	// animation
	 public virtual  void SetSpriteAnimation (int colCount , int rowCount ,int rowNumber ,int colNumber ,int totalCells,int  fps )
	{
		
		// The frame index comes from Time.time, so every instance with the same fps shows the same
		// frame at once.
		int index = (int)(Time.time * fps);
		// Repeat when exhausting  all cells
		index %= totalCells;
		// Size  of  every  cell 
		Vector2  size = new  Vector2(1.0f/colCount,1.0f/rowCount);
		// split into  horizontal and vertical index 
		int uIndex = index % colCount;
		// Cells run left to right, then top to bottom: with 4 columns, index 5 is column 1, row 1.
		int vIndex = index / colCount;
		// build offset 
		//v coordinate is the bottom of  the image in opengl so  we  need  to  invert.
		offset = new  Vector2((uIndex + colNumber) * size.x  ,1.0f - size.y - (vIndex + rowNumber) * size.y	);
		
		// Reading renderer.material gives this object its own material instance, so other users of
		// the material are unaffected.
		renderer.material.SetTextureOffset("_MainTex",offset);
		renderer.material.SetTextureScale("_MainTex",size);
	}
}
