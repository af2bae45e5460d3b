/*
 * Plots a growing bar chart with Debug.DrawLine: each Draw call adds a bar of height
 * Mathf.Lerp(min, max, input) 0.1 units right of the last and redraws every stored bar.
 */
using UnityEngine;

[System.Serializable]
public class Drawer
{
	public float min = 0f;
	public float max = 100f;
	private int maxLines = 10000;
	private Vector3[] initPointList;
	private Vector3[] endPointList;
	private float tempVar;
	private float drawTime = 10.0f;
	private int _i = 1;

	public Drawer()
	{
		initPointList = new Vector3[maxLines];
		endPointList = new Vector3[maxLines];
	}

	public virtual void Draw(float input, Color color) 
	{
		Draw(input,color,0);
	}

	public virtual void Draw(float input, Color color, float z) 
	{
		// Slot 0 is reused on each call as a full-height marker at the newest bar's x.
		initPointList[0] = new Vector3(_i*0.1f,min,z);
		endPointList[0] = new Vector3(_i*0.1f,max, z);
		
		initPointList[_i] = new Vector3(_i*0.1f,min,z);
		endPointList[_i] = new Vector3(_i*0.1f,Mathf.Lerp(min,max,input),z);
		Debug.DrawLine(new Vector3(0, min,z),new Vector3( 0,max,z ),color);
	
		for(int i =0;i<_i;i++){
			Debug.DrawLine(initPointList[i],endPointList[i],color);
		}

		_i++;

		if(_i >= maxLines)
		{
			for(int i =0;i<_i;i++){
				initPointList[i] = Vector3.zero;
				endPointList[i] = Vector3.zero;
			}
			// Restarts at 1 because slot 0 holds the marker.
			_i = 1;
		}
	}
}
