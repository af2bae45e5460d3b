/*
 * One reusable popup made of a background object and a text object. Start leaves both invisible,
 * and SetBackgroundTexture and SetText fill them and make them opaque. LateUpdate hides both
 * renderers while time is paused.
 */
using UnityEngine;

public class Spam : MonoBehaviour
{
	public GameObject background;
	public GameObject text;

	// Use this for initialization
	public virtual void Start ()
	{
		// estado inicial
		Color tempColor = background.renderer.material.color;
		tempColor.a = 0;
		background.renderer.material.color = tempColor;
		
		TextMesh spamTextMesh = (TextMesh)text.GetComponent(typeof(TextMesh));
		spamTextMesh.text = string.Empty;
	}
	
	public virtual void SetBackgroundTexture (Texture texture) {
		
		background.renderer.material.mainTexture = texture;
		
		if ( null != texture ) {
			// Width follows the texture's aspect ratio; e.g. a 256×128 texture gives x scale 2,
			// with y 0.01 and z 1.
			background.transform.localScale = new Vector3( (float)texture.width / texture.height , 0.01F, 1F);
		
			// Set material alpha to 1
			Color tempColor = background.renderer.material.color;
			tempColor.a = 1;
			background.renderer.material.color = tempColor;
			
		} else {
			
			// Set material alpha to 0
			Color tempColor = background.renderer.material.color;
			// With a null texture, only the text can be seen.
			tempColor.a = 0;
			background.renderer.material.color = tempColor;
			
		}
		
	}
	
	public virtual void SetText (string points) {
		
		TextMesh spamTextMesh = (TextMesh)text.GetComponent(typeof(TextMesh));
		spamTextMesh.text = points;
		
		// Set material alpha to 1
		Color tempColor = text.renderer.material.color;
		tempColor.a = 1;
		text.renderer.material.color = tempColor;
	}
	
	public virtual void LateUpdate () {
		
		// Update mesh ofuscation
		background.renderer.enabled = !Mathf.Approximately(Time.timeScale, 0);
		text.renderer.enabled = !Mathf.Approximately(Time.timeScale, 0);
	}
}
