/*
 * Plays a song against a tab, which is a list of string arrays, each holding a target sample
 * position and then one note type per key. Play starts the audio and two coroutines over the tab.
 * ShowNotes spawns each line's notes ahead of its target and finally restarts the pass. CheckPress
 * waits near each target for taps and scores a hit or a miss. SetSong and SetTabs must be called
 * before Play, since ShowNotes reads the clip frequency and both coroutines iterate the tabs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class MediaPlayer : MonoBehaviour {

	public string tabFile = "tab.txt";
	
	/// <summary>
	/// Half-width, in audio samples, of the window around a target in which a tap counts; it also
	/// scales accuracy.
	/// </summary>
	public int handicap = 2500;

	float TIME_TO_OUTPUT;
	
	/// <summary>
	/// Lead time in seconds between a note's spawn and its target; ShowNotes converts it to samples
	/// using the clip frequency.
	/// </summary>
	public float timeToOutput = 4f;
	
	// Teclas
	public Key[] keys;
	
	// Notas
	public Note[] note;
	
	public PowerBar powerBar;

	public Animator blueRay;

	public Animator explosion;
	
	public float skill;
	
	float scorer;
	
	float damage;
	
	UnityScript.Lang.Array tabs;
	
	AudioClip song;
	
	AudioSource media;
	
	/// <summary>
	/// Notes on screen; MoveNoteInstances and CheckPress both remove entries while walking it, so
	/// each walks a copy.
	/// </summary>
	List<Note> noteInstances;
	
	bool isPeeked;
	
	// Use this for initialization
	public virtual void Start () {
		
		media = (AudioSource) this.GetComponent(typeof(AudioSource));
		
		// Instancias de notas activas
		noteInstances = new List<Note>();
		
		TIME_TO_OUTPUT = timeToOutput;
	}
	
	public virtual bool IsPlaying()
	{
		return media.isPlaying;
	}
	
	public virtual int GetTimeSamples()
	{
		return this.audio.timeSamples;
	}
	
	public virtual void SetSong( AudioClip _song){
		song = _song;
		media.clip = _song;
	}
	
	public virtual void SetTabs(UnityScript.Lang.Array _tabs){
		tabs = _tabs;
	}
	
	public virtual float GetScorer()
	{
		return scorer;
	}
	
	public virtual float GetDamage()	
	{
		return this.damage;
	}
	
	public virtual void MoveNoteInstances()
	{	
		float k;
		new List<Note>(noteInstances).ForEach((Note note) => {

			k = ( this.audio.timeSamples - note.initialSample)/(note.endSample - note.initialSample);
			
			
			// Past 1.1 the note is removed; between 1 and 1.1 it runs from output toward exit by k
			// - 1; between 0 and 1 it runs from input toward output; at or below 0 it is not
			// moved.
			if(1.1f < k){
			// La nota se sale por la derecha
				noteInstances.Remove(note);
				Destroy(note.gameObject);
				
			} else if(1f < k)
			// Se realiza la segunda curva 
				note.transform.position = Vector3.Lerp(note.output, note.exit , k - 1f);
				
			else if(0 < k) {
			// Se mueve una vez iniciada
				Debug.Log("position:" + k);				
				note.transform.position = Vector3.Lerp(note.input, note.output, k);	
				
			}
		});	
	}
	
	public virtual void SetKeysPulsations()
	{
		 for(int i = 0; i < keys.Length; i++)
		 	if(keys[i].isPressed) keys[i].SetPulsation(this.audio.timeSamples); 
	}
	
	public virtual void Play(){
		// Each pass of the song begins with no recorded taps.
		foreach(Key k in keys) k.Start();
		media.Play();

		StartCoroutine("ShowNotes", tabs);
		
		StartCoroutine("CheckPress", tabs);
	}
	
	public virtual void Resume(){
		media.Play();
	}
	
	public virtual void Pause(){
		media.Pause();
	}

	public virtual void FadeEnd()
	{
		StopAllCoroutines();
		StartCoroutine("FadeOutMusic");
	}

	private IEnumerator FadeOutMusic()
	{
		// Lowering volume by the frame time each frame makes a fade from volume 1 last about one
		// second before Stop.
		while(media.volume > 0){
			media.volume -= Time.deltaTime;
			yield return null;
		}

		media.Stop();
	}
	
	public virtual void End(){
		
		media.Stop();
		
		StopAllCoroutines();
	}
	
	IEnumerator ShowNotes(UnityScript.Lang.Array _tabs)
	{
		float diff = 0;
		float initialSample;
		
		string[] tab;
		foreach(var line in _tabs)
		{
			diff = 0;
			initialSample = 0;
			
			// Column 0 is the target sample; column i holds the note type for keys[i - 1], with 0
			// meaning no note.
			tab = (string[]) line;
			
			diff = int.Parse(tab[0]);

			// Example: a target of 200000 with 4 seconds at 44100 Hz spawns at 200000 - 176400 =
			// 23600.
			initialSample = diff - (timeToOutput * song.frequency);
			
			// Waits frame by frame for playback to reach the spawn point; a line whose spawn point
			// has already passed spawns at once.
			while(this.audio.timeSamples < initialSample){
				yield return null;
			}
					
			for(var i = 1; i < tab.Length; i++)
				ShowNote(i, int.Parse(tab[i]), keys[i - 1].entrance, keys[i - 1].input, keys[i - 1].output, keys[i - 1].exit, keys[i - 1].color, (int)initialSample, (int)diff);
			
		}
		
		// The last line's notes travel to their target, and CheckPress scores them, first.
		while(this.audio.timeSamples < diff + handicap)
			yield return null;
		
		End();
		
		Play();
		
		yield return null;
	}
	
	// Instancia una nota
	void ShowNote(int key, int type, Vector3 entrance, Vector3 input, Vector3 output, Vector3 exit, Color color, int initialSample, int endSample)
	{
		if(type != 0){
			Note tempNote = Instantiate(note[type - 1] , entrance, Quaternion.identity) as Note;
	
			tempNote.key = key;
			
			// Pasar las posiciones de inicio
			tempNote.entrance = entrance;
			tempNote.input = input;
			tempNote.output = output;
			tempNote.exit = exit;
	
			tempNote.initialSample = initialSample;
			tempNote.endSample = endSample;
			
			tempNote.gameObject.renderer.material.color = color;
			
			// Keeps the key's hue but forces full opacity.
			Color opaqueColor = tempNote.gameObject.renderer.material.color;
			opaqueColor.a = 1;
			tempNote.gameObject.renderer.material.color = opaqueColor;
			
			// Añadirlo a la lista de instancias de notas activas (si tiene algún sonido)
			noteInstances.Add(tempNote); 
		}

	}
	
	IEnumerator CheckPress(UnityScript.Lang.Array _tabs){
		
		int initialSample;
		
		int buttonActual;
		
		float diff;
		
		float accuracy;
		
		bool isSample;
		
		bool isClick = false;

		float hitTimes = 0;

		string[] tab;
		
		foreach(var line in _tabs)
		{
			tab = (string[]) line;
			initialSample = int.Parse(tab[0]);
			
			isClick = false;

			// Polls each fixed update until the window closes or a press is seen, counting presses
			// only once the window has opened.
			while(this.audio.timeSamples < initialSample + handicap && !(isClick)){
				
				if(this.audio.timeSamples > initialSample - handicap){
					foreach(Key k in this.keys)
					{
						isClick = isClick || k.isPressed;
						k.isPressed = false;
					}
				}
				yield return new WaitForFixedUpdate();
			}
		
			Debug.Log ("isClick: " + isClick);

			diff = 0;
			hitTimes = 0;
				
			isSample = false;
			
			// The poll result only ends the wait early; a hit needs every lane with a note tapped
			// inside the window and every empty lane not tapped there.
			isClick = true;
			
			for(int i = 1; i < tab.Length; i++){
				
				buttonActual = int.Parse(tab[i]);
				
				if(buttonActual == 0){
					
					isClick = isClick ? !IsSampleOnTime(initialSample, keys[i - 1].GetPulsation()) : false;
					
				} else if(buttonActual != 0) {
					
					diff += keys[i - 1].GetPulsation();
					
					hitTimes ++;
					
					isSample = IsSampleOnTime(initialSample, keys[i - 1].GetPulsation());
					
					if(isSample)
						new List<Note>(noteInstances).ForEach((Note note) => {
						
						if(note.endSample == initialSample && note.key == i){
							noteInstances.Remove(note);
							Destroy(note.gameObject);
						}
					});
						
					isClick = isClick ? isSample : false;
				}	
			}
			
			damage = 0;
			
			if(isClick){
				
				accuracy = 0;
						
				// Calculamos la media de diferencia entre los handicaps
				
				diff = diff/hitTimes;
				
				
				// Get accuracy
				accuracy = (handicap - Mathf.Abs(initialSample - diff))/handicap * 100 ;
				
				// Activamos la barra de poder
				powerBar.Hit();
				
				// Duplicamos el accuracy conforme el score obtenido si la barra está activa
				if(powerBar.IsActivated()) accuracy *= 2;
				
				blueRay.SetTrigger("Ray");
				
				scorer += accuracy;
				skill += accuracy;
			} else {
				Handheld.Vibrate();
				powerBar.Miss();
				
				skill += -200;
				
				isPeeked = false;
				
				damage = 20;
				
				explosion.SetTrigger("Boom");
			}
		}

		yield return null;
	}
	
	public virtual float PeekDamage(){
		
		// Returns the pending damage on the first call after a miss and 0 on later calls.
		damage = !isPeeked ? damage : 0;
		isPeeked = true;
		
		return damage;
	}
	
	bool IsSampleOnTime(int nSample, int sample){
		
		// Both bounds are strict: a target of 10000 with handicap 2500 accepts 7501 through 12499.
		return nSample - handicap < sample && nSample + handicap > sample;
	}
	
}
