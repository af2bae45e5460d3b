/*
 * Chooses a sprite-sheet cell from elapsed time and points the material's texture offset and scale
 * at it. A caller drives each frame through ControlledUpdate. ChangeAnimation switches the row,
 * column and length and restarts at the first cell.
 */
using UnityEngine;

[System.Serializable()]
public class CharAnimController : MonoBehaviour {
	
	public int colCount = 4;
	public int rowCount = 4;
	
	public int rowNumber;
	public int colNumber;
	public int totalCells = 4;
	public int fps = 10;
	public Vector2 offset;
	public bool loop = true;
	float life;
	
	// Use this for initialization
	public virtual void Start () {
		life = 0;
	}
	
	
	public virtual bool ControlledUpdate () {
	
		return SetSpriteAnimation(colCount,rowCount,rowNumber,colNumber,totalCells,fps);
	}

	public virtual void ResetLife(){
		life = 0;
	}
	
	public virtual bool SetSpriteAnimation(int colCount ,int rowCount ,int rowNumber ,int colNumber ,int totalCells ,int fps) {
		
		life += Time.deltaTime;
		int index  = (int)(life * fps);

		index = index % totalCells;

		
		Vector2 size = new Vector2 (1.0f / colCount, 1.0f / rowCount);
		
		
		var col = index % colCount;
		
		var row = index / colCount;
		// Rows count down from the top of the texture. With a 4 by 4 sheet, 10 fps and life 0.25,
		// index is 2, so col 2, row 0, and the offset is ((2+colNumber)*0.25,
		// 0.75-rowNumber*0.25).
		offset = new Vector2 ((col+colNumber) * size.x,
		                      (1.0f - size.y )- (row+rowNumber) * size.y);
		
		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);
		
		// Returns false only on the last cell of a non-looping animation, telling the caller it
		// has finished.
		return (!((index+1) == totalCells && !loop));
		

		

	}
	
	public virtual void ChangeAnimation (int _row ,int _col ,int _totCells ,bool _loop){
		rowNumber = _row; //Sets the animation row - Anim to play
		colNumber = _col; //Sets the animation column
		totalCells = _totCells; //Number of cells in the anim
		loop = _loop; //For if loop
		ResetLife();
	}
	

}
