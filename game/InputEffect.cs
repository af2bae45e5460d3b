/*
 * A left mouse click makes a GUITexture grow from zero size, centred on the click, until it
 * exceeds its scene size and then snaps back to zero. Start records that size and collapses the
 * texture; Update grows it and watches for clicks.
 */
using System;
using UnityEngine;

[Serializable]
public class InputEffect : MonoBehaviour
{
	public GUITexture texture;
	private Vector2 endSize;
	private float scaleTime;
	private bool isGrowing;
	private Vector2 clickedPos;

	public InputEffect()
	{
		scaleTime = 4f;
	}

	public virtual void Start()
	{
		endSize.x = texture.pixelInset.width;
		endSize.y = texture.pixelInset.height;
		Rect inset = texture.pixelInset;
		inset.width = 0f;
		texture.pixelInset = inset;
		inset = texture.pixelInset;
		inset.height = 0f;
		texture.pixelInset = inset;
	}

	public virtual void Update()
	{
		if (isGrowing)
		{
			Rect inset = texture.pixelInset;
			// Each frame adds scaleTime × deltaTime of the full size. A width of 100 at 60 fps
			// gains about 6.7 per frame, so growth lasts about a quarter second.
			inset.width = texture.pixelInset.width + scaleTime * Time.deltaTime * endSize.x;
			texture.pixelInset = inset;

			inset = texture.pixelInset;
			inset.height = texture.pixelInset.height + scaleTime * Time.deltaTime * endSize.y;
			texture.pixelInset = inset;

			inset = texture.pixelInset;
			inset.x = clickedPos.x - texture.pixelInset.width / 2f;
			texture.pixelInset = inset;

			inset = texture.pixelInset;
			inset.y = clickedPos.y - texture.pixelInset.height / 2f;
			texture.pixelInset = inset;

			if (!(texture.pixelInset.height <= endSize.y))
			{
				isGrowing = false;
				inset = texture.pixelInset;
				inset.height = 0f;
				texture.pixelInset = inset;
				inset = texture.pixelInset;
				inset.width = 0f;
				texture.pixelInset = inset;
			}
			if (!(texture.pixelInset.width <= endSize.x))
			{
				isGrowing = false;
				inset = texture.pixelInset;
				inset.width = 0f;
				texture.pixelInset = inset;
				inset = texture.pixelInset;
				inset.height = 0f;
				texture.pixelInset = inset;
			}
		}
		if (Input.GetMouseButtonDown(0))
		{
			// A click during growth recentres on the new point and keeps growing from the current
			// size.
			clickedPos = Input.mousePosition;
			isGrowing = true;
		}
	}
}
