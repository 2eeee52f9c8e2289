using UnityEngine;


/**
 * class SoundObject
 * */
[System.Serializable]
public class SoundObject {

	[SerializeField]private AudioClip soundfile = null;
	private AudioSource audioSource = null;
	[HideInInspector]
	public GameObject gameObject = null;
	[SerializeField]private float soundVolume = 1.0f;
	
	
	/*
	 * void Play()
	 * 
	 * Plays the sound assigned to the unit.	
	 * 
	 * */	
	public void Play() {
		if (soundfile != null)
			audioSource.Play();
	}
	

	/*
	 * void Init()
	 * 
	 * Initialize sound object. Copies sound settings to a audioSource.
	 * */
	public void Init() {
		// Without a clip no AudioSource is added and Play does nothing.
		if (soundfile != null) {
			audioSource = gameObject.AddComponent("AudioSource") as AudioSource;
			audioSource.clip = soundfile;
			audioSource.loop = false;
			audioSource.volume = soundVolume;
			audioSource.playOnAwake = false;
			audioSource.rolloffMode = AudioRolloffMode.Linear;
		}
	}
}
