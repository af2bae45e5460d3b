/*
 * Scrolls one material's texture by adding uvAnimationRate times frame time each frame; the offset
 * keeps growing even while the renderer is disabled.
 */
using UnityEngine;

[System.Serializable]
public class BackgroundScroll : MonoBehaviour 
{
	public int materialIndex;
	public Vector2 uvAnimationRate = new Vector2(0.0f, 1.0f);
	public string textureName = "_MainTex";
	private Vector2 uvOffset = Vector2.zero;

	public virtual void LateUpdate()
	{
		uvOffset += (uvAnimationRate * Time.deltaTime);
		if(renderer.enabled)
		{
			renderer.materials[materialIndex].SetTextureOffset(textureName, uvOffset);
		}
	}
}
