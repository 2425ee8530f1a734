using UnityEngine;
using System.Collections.Generic;


public class SoundManager : MonoBehaviour {
	private static SoundManager instance;	//pattern singleton

	public List<AudioClip> listSound;		//list of sound
	public bool noSound = false;			//mute sound
	
	public AudioSource[] listAudio = new AudioSource[2];	//music buffer maximum two audio source
	public AudioSource effect;	//an audio source dedicate to the sound effect, will not be stopped when switching between musics
	
	private bool fade2Music = false;	//if true cross between two musics
	private bool fadeStop = false;		//if true fade out the current music
	private bool fadePlay = false;		//if true fade in the current music
	private float timeCur = 0;			//time current from the beginning of fade
	private float timeFade = 0;			//duration of the fade


	private SoundManager () { }		//Rule singleton

	public static SoundManager Instance {  //property Instance using singleton rules
		get { 
			return instance; 
		}
	}

	/// <summary>
	/// Duplicates created by reloading a scene destroy themselves, so the first instance survives
	/// and keeps playing.
	/// </summary>
	void Awake() {		//at the beginning of the game
		if (instance != null && instance != this) {
			Destroy (this);
			Destroy (gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad(instance);	//always instancied
	}

	//play a sound
	public void playSound(SoundType clip) {
		if (!ConfigManager.Instance.Sound || noSound)// if mute, do not execute this call
			return;
		effect.PlayOneShot(listSound[(int)clip]);	//play a sound
	}

	//play a music the current will be stopped
	//fade in fade > 0
	public void playMusic(SoundType clip, float fade = 0) {
		if (!ConfigManager.Instance.Sound || noSound)	// if mute, do not execute this call
			return;
		// Exact zero means start at full volume; any other value starts silent and fades in
		// through FixedUpdate. A fade-out still running is dropped, so it does not stop this music.
		fadeStop = false;
		if (fade == 0){	//no fade
			listAudio [0].volume = 1;
			listAudio [0].clip = listSound[(int)clip];
			listAudio [0].Play ();
		} else {
			timeCur = 0;
			timeFade = fade;
			fadePlay = true;
			listAudio [0].volume = 0;
			listAudio [0].clip = listSound[(int)clip];
			listAudio [0].Play ();
		}
	}

	/// <summary>
	/// Unlike the other methods this ignores the mute settings, and a fade of 0 completes on the
	/// next step.
	/// </summary>
	public void playFade2Music(SoundType clip, float fade = 0) {
		timeCur = 0;
		timeFade = fade;
		fade2Music = true;
		listAudio [1].volume = 0;
		listAudio [1].clip = listSound[(int)clip];
		listAudio [1].Play ();
	}

	//stop the music
	//fade out if fade > 0
	public void stopMusic(float fade = 0) {
		if (!ConfigManager.Instance.Sound || noSound)	// if mute, do not execute this call
			return;
		if (fade > 0) {
			timeCur = 0;
			fadePlay = false;
			fadeStop = true;
			timeFade = fade;
		} else if (listAudio [0].clip != null) {
			listAudio[0].Stop();
		}
	}

	//pause/resume music
	public void pauseMusic() {
		if (!ConfigManager.Instance.Sound || noSound)	// if mute, do not execute this call
			return;
		if (listAudio [0].clip != null) {
			listAudio[0].Pause();
		}
	}

	public void resumeMusic() {
		if (!ConfigManager.Instance.Sound || noSound)	// if mute, do not execute this call
			return;
		if (listAudio [0].clip != null) {
			listAudio[0].Play();
		}
	}

	//phone vibrate telephone
	public void vibrate() {
		if (ConfigManager.Instance.Vibration) {
			Handheld.Vibrate ();
		}
	}

	public void FixedUpdate () {
		// All three fades share timeCur and timeFade, so starting a new fade restarts the timing
		// of any fade already running.
		if (fade2Music) {
			timeCur += Time.fixedDeltaTime;
			float coefVol;
			if(timeCur > timeFade) {
				coefVol = 1;
			} else {
				coefVol = timeCur / timeFade;
			}
			listAudio[0].volume = 1 - coefVol;
			listAudio[1].volume = coefVol;
			// After the crossfade the sources are swapped so listAudio[0] is always the one
			// currently playing, which the other calls rely on.
			if(coefVol == 1) {
				listAudio[0].Stop();
				AudioSource temp = listAudio[0];
				listAudio[0] = listAudio[1];
				listAudio[1] = temp;
				fade2Music = false;
			}
		}
		if (fadeStop) {
			timeCur += Time.fixedDeltaTime;
			float coefVol;
			if(timeCur > timeFade) {
				coefVol = 0;
			} else {
				coefVol = 1 - timeCur / timeFade;
			}
			listAudio[0].volume = coefVol;
			if(coefVol == 0) {
				listAudio[0].Stop();
				fadeStop = false;
			}
		}
		if (fadePlay) {
			timeCur += Time.fixedDeltaTime;
			float coefVol;
			if(timeCur > timeFade) {
				coefVol = 1;
			} else {
				coefVol = timeCur / timeFade;
			}
			listAudio[0].volume = coefVol;
			if(coefVol == 1) {
				fadePlay = false;
			}
		}
	}
}
