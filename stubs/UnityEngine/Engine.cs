// Stand-in for the Unity engine's device, time, settings and sound. The screen, the tilt and the
// time are set by whoever plays the engine (the example, a test); settings stay in memory; sound
// is only timed, not heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}

	public static class Input
	{
		public static Vector3 acceleration { get; set; }
	}

	public static class Time
	{
		public static float time { get; set; }
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key)
		{
			int value;
			return ints.TryGetValue (key, out value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random ();

		// max is exclusive.
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public class AudioClip
	{
		public float length;
	}

	// Plays from Play or PlayOneShot until Stop, or until the clip's length has passed on Time.time.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		private bool playing;
		private float endTime;

		public bool isPlaying { get { return playing && Time.time < endTime; } }

		public void Play () { Sound (clip); }

		public void PlayOneShot (AudioClip oneShot) { Sound (oneShot); }

		public void Stop () { playing = false; }

		private void Sound (AudioClip played)
		{
			playing = true;
			endTime = Time.time + played.length;
		}
	}
}
