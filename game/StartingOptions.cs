/*
 * On start, stores sound as on and English as the language in PlayerPrefs.
 */
using UnityEngine;

public class StartingOptions : MonoBehaviour {
		
	// Use this for initialization
	public virtual void Start () {
		PlayerPrefs.SetInt("SOUNDON", 1);
		PlayerPrefs.SetString("LANGID",  SystemLanguage.English.ToString());
	}
}
