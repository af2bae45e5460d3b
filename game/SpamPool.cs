/*
 * Recycles a fixed ring of Spam popups instead of creating new ones. Start caches a texture for
 * each Graphic and instantiates maxPool copies under this object. Each Get takes the next copy in
 * turn, stops its tweens, places it and fills its texture and text. The ShowAndHide overloads also
 * fade both parts to alpha 0 over duration, and one of them reparents the popup. With more than
 * maxPool popups shown, the oldest is reused.
 */
using UnityEngine;
using System;
using System.Collections;

public class SpamPool : MonoBehaviour
{
	public enum Graphic { None, Spam };
	
	public Spam spamObject;
	public int maxPool = 10;
	private int next;
	
	private Hashtable spamTextures = new Hashtable();
	private Spam[] spamObjects;
	
	public virtual Spam Get (SpamPool.Graphic type, string points, Vector3 position, Quaternion rotation, float scale) {
		
		Spam obj = null;
		
		// Get the next spam
		obj = GetNext();
		
		// Cancel any previous actions
		LeanTween.cancel(obj.background);
		LeanTween.cancel(obj.text);
		
		// Update spam
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		obj.transform.localScale = Vector3.one*scale;
		obj.SetBackgroundTexture(GetTexture(type));
		obj.SetText(points);
		
		return obj;
	}
	
	public virtual Spam ShowAndHide (SpamPool.Graphic type, float points, Vector3 position, Quaternion rotation, float scale, float duration, GameObject parent) {
		
		Spam obj = null;

		obj = ShowAndHide(type, "+" + points.ToString("F0"), position, rotation, scale, duration);
		// Changing the parent keeps the world position, and localRotation then sets rotation
		// relative to the new parent.
		obj.transform.parent = parent.transform;
		obj.transform.localRotation = rotation;
		
		return obj;
		
	}
	
	public virtual Spam ShowAndHide (SpamPool.Graphic type, string points, Vector3 position, Quaternion rotation, float scale, float duration) {
		
		Spam obj = null;

		obj = Get(type, points, position, rotation, scale);
		LeanTween.alpha (obj.background, 0, duration);
		LeanTween.alpha (obj.text, 0, duration);

		return obj;
	}
	
	public virtual Spam ShowAndHide (SpamPool.Graphic type, float points, Vector3 position, Quaternion rotation, float scale, float duration) {
		return ShowAndHide(type, "+" + points.ToString("F0"), position, rotation, scale, duration);
	}

	private void Start () {
		spamTextures.Add (Graphic.None, null);
		spamTextures.Add (Graphic.Spam, Resources.Load ("Images/Spams/Spam", typeof(Texture)));

		InitObjects ();
	}

	private void InitObjects () {
		
		spamObjects = new Spam[ maxPool ];
		
		for (int i = 0; i < spamObjects.Length; i ++ ) {
			spamObjects[i] = (Spam)Instantiate( spamObject );
			Destroy( spamObjects[i].collider );
			spamObjects[i].transform.parent = transform;
		}
	}
	
	/// <summary>
	/// Gets the texture of specified type.
	/// </summary>
	/// <returns>
	/// The texture.
	/// </returns>
	/// <param name='type'>
	/// Type.
	/// </param>
	private Texture GetTexture (Graphic type) {
		return (Texture) spamTextures[type];
	}

	private Spam GetNext () {
		
		Spam obj = null;
		
		// The index advances before the read, so the first Get returns slot 1; with maxPool 10,
		// next runs 1..9 and then wraps to 0.
		next = (next + 1 != maxPool) ? next + 1 : 0;
		
		obj = spamObjects[next];
		
		return obj;
	}
}
