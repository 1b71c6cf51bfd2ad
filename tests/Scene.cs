using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine's statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace PeldeLio.AREffect.Theme.Unity.Tests
{
	// Plays the engine's part: a main camera with the client, the objects a test adds, and frames.
	class Scene
	{
		private readonly List<GameObject> objects = new List<GameObject> ();
		public readonly AREffectClient Client;

		public Scene ()
		{
			Time.time = 0f;
			Input.acceleration = Vector3.zero;
			GameObject camera = Add ("Main Camera");
			camera.AddComponent<Camera> ();
			Client = camera.AddComponent<AREffectClient> ();
		}

		public CameraAppPlatform Platform { get { return CameraAppPlatform.Current; } }

		public GameObject Add (string name, GameObject parent = null)
		{
			GameObject obj = new GameObject (name);
			if (parent != null) {
				obj.transform.SetParent (parent.transform);
			}
			objects.Add (obj);
			return obj;
		}

		public void Start ()
		{
			objects.ForEach (obj => obj.SendMessage ("Awake"));
			objects.ForEach (obj => obj.SendMessage ("Start"));
		}

		public void Frame (float seconds = 0.1f)
		{
			Time.time += seconds;
			objects.ForEach (obj => obj.SendMessage ("Update"));
		}

		// Start, and the first frame, in which the platform initialises.
		public void Run ()
		{
			Start ();
			Frame ();
		}

		public static AREffectClient.Face Face (float x, float y, float width, float height)
		{
			return new AREffectClient.Face { Position = new Vector2 (x, y), Size = new Vector2 (width, height) };
		}

		// With turns, 359.9999 is near 0.
		public static void Near (float x, float y, float z, Vector3 actual, float turn = 0f)
		{
			Assert.InRange (Distance (x, actual.x, turn), 0f, 0.001f);
			Assert.InRange (Distance (y, actual.y, turn), 0f, 0.001f);
			Assert.InRange (Distance (z, actual.z, turn), 0f, 0.001f);
		}

		private static float Distance (float expected, float actual, float turn)
		{
			float distance = System.Math.Abs (expected - actual);
			return turn > 0f ? System.Math.Min (distance % turn, turn - distance % turn) : distance;
		}
	}
}
