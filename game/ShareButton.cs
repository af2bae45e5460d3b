/*
 * Opens a link when the object is clicked. It plays the optional click sound through
 * AudioSingleton, then, by the social field, sends url to the Facebook, Twitter or Google+ share
 * page or opens it as is.
 */
using UnityEngine;

public class ShareButton : MonoBehaviour {

	private string FACEBOOK_ADDRESS = "https://www.facebook.com/sharer/sharer.php";
	private string TWITTER_ADDRESS = "https://twitter.com/home";
	private string PLUS_ADDRESS = "https://plus.google.com/share";

	public Social social;
	public string url;
	public AudioClip clickSound;

	public enum Social {None, Facebook, Twitter, Plus};
	
	public virtual void OnMouseDown () {
		
		if (clickSound)
			AudioSingleton.Instance.SetEffect(clickSound);
		
		switch (social) {
			case Social.Facebook :
				ShareToFacebook (url);
			break;
			case Social.Twitter :
				ShareToTwitter (url);
			break;
			case Social.Plus :
				ShareToPlus (url);
			break;
			case Social.None :
				GoTo (url);
			break;
			
		}
	}
	
	private void ShareToPlus (string url) {
		
		// Escaping keeps any ? or & inside url within the single query parameter.
		Application.OpenURL(PLUS_ADDRESS + 
			"?url=" +
			WWW.EscapeURL(url));
	}

	private void ShareToFacebook (string url) {

		Application.OpenURL(FACEBOOK_ADDRESS +
			"?u=" +
			WWW.EscapeURL(url));
	}
	
	/// <summary>
	/// For Twitter the given text becomes the status, not a shared link.
	/// </summary>
	private void ShareToTwitter (string textToDisplay) {

		Application.OpenURL(TWITTER_ADDRESS +
			"?status=" +
		    WWW.EscapeURL(textToDisplay));
	}

	private void GoTo (string url) {
		Application.OpenURL(url);
	}
}
