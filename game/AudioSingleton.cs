/*
 * Keeps one persistent set of the AudioSource components found on its own object. The first
 * MUSIC_CHANNELS sources are music channels, which fade in and out through coroutines. Any later
 * sources play effects right away. The isChannelOn flags are polled by those coroutines, so a
 * newer SetClip or StopChannel on a channel ends a fade running the other way.
 */
using UnityEngine;
using System.Collections;

public class AudioSingleton : MonoBehaviour {
	public const int MUSIC_CHANNELS = 4;
	private AudioSource[] aSources;
	private float[] aVolumes;
	private bool[] isChannelOn;
	public bool isSound = true;

	private static AudioSingleton instance = null;
	public static AudioSingleton Instance
	{
		get { return instance;}
	}

	public AudioClip this[int i]
	{
		get
		{
			return aSources[i].clip;
		}
	}

	public void SetClip(int index, AudioClip clip, float volume)
	{
		// Indices from MUSIC_CHANNELS upward are effect sources: they get their volume at once and
		// play with no fade.
		if(index < MUSIC_CHANNELS)
		{
			aVolumes[index] = volume;
			aSources[index].clip = clip;
			aSources[index].volume = 0;
			isChannelOn[index] = true;
			StartCoroutine("FadeInChannel", index);
		}
		else
		{
			aSources[index].volume = volume;
			aSources[index].clip = clip;
			aSources[index].Play ();
		}
	}
	
	public void SetClip(int index, AudioClip clip)
	{
		SetClip (index, clip, 1);
	}
	
	public void StopChannel(int index)
	{
		if(index < MUSIC_CHANNELS)
		{
			isChannelOn[index] = false;
			StartCoroutine("FadeOutChannel", index);
		}
		else
		{
			aSources[index].clip = null;
			aSources[index].volume = 0;
			aSources[index].Stop ();
		}
	}
	
	public IEnumerator FadeInChannel(int index)
	{
		aSources[index].Play ();
		// Volume rises by deltaTime each frame, so a target of 0.5 is reached in about half a
		// second. It is then set to the exact target, which covers any overshoot.
		while(isChannelOn[index] && aSources[index].volume < aVolumes[index])
		{
			aSources[index].volume += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		aSources[index].volume = aVolumes[index];
	}
	
	public IEnumerator FadeOutChannel(int index)
	{
		// This stops early if SetClip switches the channel back on during the fade.
		while(!isChannelOn[index] && aSources[index].volume > 0)
		{
			aSources[index].volume -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		// A clip set during the fade keeps playing.
		if(!isChannelOn[index])
		{
			aSources[index].clip = null;
			aSources[index].Stop ();
		}
	}
	
	public void PauseChannel(int index)
	{
		aSources[index].Pause ();
	}
	
	public void ResumeChannel(int index)
	{
		aSources[index].Play ();
	}
	
	public void SetVolume(int index, float volume)
	{
		aSources[index].volume = volume;
	}

	public void SetEffect(AudioClip clip)
	{
		SetEffect (clip, 1);
	}

	public void SetEffect(AudioClip clip, float volum)
	{
		// The first idle effect source gets the clip; if every effect source is busy, the clip
		// does not play.
		for(int i = MUSIC_CHANNELS; i < aSources.Length; i++)
			if(!aSources[i].isPlaying)
		{
			SetClip(i, clip, volum);
			break;
		}
	}

	public void SetEffectForced(AudioClip clip)
	{
		SetClip(MUSIC_CHANNELS, clip, 1);
	}

	void Awake()
	{
		// A duplicate from a newly loaded scene applies its own isSound to the kept sources before
		// destroying itself.
		if(instance != null && instance != this)
		{
			foreach(AudioSource a in instance.aSources)
				a.enabled = isSound;
			
			Destroy (gameObject);
		}
		else
		{
			aSources = GetComponents<AudioSource>();
			aVolumes = new float[MUSIC_CHANNELS];
			isChannelOn = new bool[MUSIC_CHANNELS];
			
			instance = this;
			
			DontDestroyOnLoad (instance);
		}
	}

	void LateUpdate()
	{
		if (null != instance)
		{
			instance.transform.position = Camera.main.transform.position;
		}
	}
}
