/*
 * Per-scene component that hands its clips and volumes to the shared AudioSingleton music channels
 * when the scene starts, fading out any channel it has no clip for.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public AudioClip[] audioClips;
	public float[] volumes;
	// Use this for initialization
	void Start () {
		if (audioClips.Length != volumes.Length)
			throw new UnityException ("Set same volumes as audioclips");
		
		for(int i = audioClips.Length; i < AudioSingleton.MUSIC_CHANNELS; i++)
			AudioSingleton.Instance.StopChannel (i);
		
		// Only the first MUSIC_CHANNELS clips are used, so six clips fill four channels and the
		// last two are ignored.
		int toEvaluate = ((AudioSingleton.MUSIC_CHANNELS > audioClips.Length) ? audioClips.Length : AudioSingleton.MUSIC_CHANNELS);
		
		for(int i = 0; i < toEvaluate; i++)
		{
			// A channel is reloaded only when it is empty or holds a different clip, so music
			// shared across scenes keeps playing without restarting.
			if(!AudioSingleton.Instance[i] || !AudioSingleton.Instance[i].Equals(audioClips[i]))
				AudioSingleton.Instance.SetClip(i, audioClips[i], volumes[i]);
		}
	}
	public void FadeOutAll()
	{
		Debug.Log ("FadeOutAll");
		
		for(int i = 0; i < AudioSingleton.MUSIC_CHANNELS; i++)
		{
			Debug.Log ("FadeOutAll_" + i);
			AudioSingleton.Instance.StopChannel(i);
		}
	}
}
