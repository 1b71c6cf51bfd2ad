using UnityEngine;
using System.Collections.Generic;

namespace PeldeLio.AREffect.Theme.Unity.SDKSample
{
	/// <summary>
	/// Plays clips on this object's AudioSources and fades out the tracked ones together.
	/// </summary>
	public class SoundManager : MonoBehaviour {
		public AudioClip[] SoundEffects ;
	
		private AudioSource[] speaker ;
		private List<AudioSource> playingAudioList;
		private List<AudioSource> fadeAudioList;
	
		public float SoundFadeOutTime = 1.0f;
		private bool fadeFlag;
		private float fadeStartTime;
	
		// SoundManager class instance
		private static SoundManager instance = null;

		// Use this for initialization
		void Start () {
			// The instance is set in Start, so static calls do nothing before Start or after
			// destroy.
			speaker = this.GetComponents<AudioSource>() ;
			instance = this; //value this-pointer
			playingAudioList = new List<AudioSource>();
			fadeAudioList = new List<AudioSource>();
			fadeFlag = false;
		}

		// Use when destroyed
		void OnDestroy () {
			instance = null; //Remove instance
		}
	
		// Update is called once per frame
		void Update () {
		
			// Fade out sound during fading-flag
			if (fadeFlag) {
				float subTime = Time.time - fadeStartTime;
				// The fade is linear: with SoundFadeOutTime 1, a quarter second in gives volume
				// 0.75.
				float volume = Mathf.Max(0, 1.0f - (subTime/SoundFadeOutTime));
				
				foreach (AudioSource audio in fadeAudioList) {
					audio.volume = volume;
					if (subTime >= SoundFadeOutTime) {
						audio.Stop();
						fadeFlag = false;
					}
				}
			}
		
			// List of the reflection that are currently fade
			for (int i=fadeAudioList.Count-1; i>=0; i--)
			{
				// Walking backwards keeps RemoveAt from skipping entries. Stopped sources leave
				// both lists.
				if (!fadeAudioList[i].isPlaying)
				{
					fadeAudioList.RemoveAt (i);
				}
			}
		
			// List of the reflection that are currently playing
			for (int i=playingAudioList.Count-1; i>=0; i--)
			{
				if (!playingAudioList[i].isPlaying)
				{
					playingAudioList.RemoveAt(i);
				}
			}
		}
		
		// Play sound
		public static void PlaySound(int index) {
			if (instance != null) {
				instance.Play(index);
			}
		}

		// Play sound of OneShot
		public static void PlayOneShotSound(int index) {
			if (instance != null) {
				instance.PlayOneShot(index);
			}
		}
	
		//Stop all sounds
		public static void StopAllSound() {
			if (instance != null) {
				instance.StopAll();
			}
		}
		
		// Entity of PlaySound
		public void Play(int index) {
			if (SoundEffects[index] != null) {
				foreach (AudioSource audio in this.speaker) {
					// The first idle source takes the clip. If every source is busy, the sound is
					// dropped.
					if (!audio.isPlaying) {
						playingAudioList.Add (audio);
						// Volume is restored because an earlier fade may have left it at 0.
						audio.volume = 1.0f;
						audio.clip = SoundEffects [index];
						audio.Play ();
						break;
					}
				}
			}
		}
	
		// Entity of PlayOneShot
		public void PlayOneShot(int index) {
			// One-shots use speaker[0] and are not tracked, so StopAll does not fade them.
			speaker[0].volume = 1.0f;
			speaker[0].PlayOneShot(SoundEffects[index]) ;
		}
	
		// Entity of Stop All
		public void StopAll() {
			fadeFlag = true;
			fadeStartTime = Time.time;
		
			foreach (AudioSource audio in playingAudioList)
			{
				fadeAudioList.Add (audio);
			}
		}
		
	}
	
}
