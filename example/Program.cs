// Plays the Unity engine's part: builds the scene that the theme's scripts expect, runs it frame by
// frame while the camera app (the platform stand-in) and the user act, and prints what the scripts
// made of each step.
using System;
using System.Collections.Generic;
using PeldeLio.AREffect.Theme.Unity.SDKSample;
using UnityEngine;

namespace PeldeLio.AREffect.Theme.Unity.Example
{
	class Program
	{
		/// <summary>
		/// Every object the example makes, children included, in creation order; Send walks this
		/// list because GameObject.SendMessage reaches only an object's own components, never its
		/// children.
		/// </summary>
		static readonly List<GameObject> scene = new List<GameObject> ();
		static GameObject mainCamera, effect, snowMaker;
		static GameObject[] parts;
		static AudioSource[] speakers;

		static void Main ()
		{
			// The camera comes first, so in each frame its client copies the camera app's
			// recognition into RecognitionResult before the later objects update and read it.
			mainCamera = Add ("Main Camera");
			// Camera's constructor makes it Camera.main, which AREffectEffector and Util use to
			// find the client on this same object.
			mainCamera.AddComponent<Camera> ();
			AREffectClient client = mainCamera.AddComponent<AREffectClient> ();
			effect = Add ("Effect");
			effect.AddComponent<CustomAREffectEffector> ();
			Add ("Effect model", effect);
			Locater locater = Add ("Locater", effect).AddComponent<Locater> ();
			parts = new[] {
				locater.AllBrow = Add ("Brows", locater.gameObject),
				locater.LEye = Add ("Left eye", locater.gameObject),
				locater.REye = Add ("Right eye", locater.gameObject),
				locater.Mouth = Add ("Mouth", locater.gameObject)
			};
			snowMaker = Add ("Snow maker");
			// The snow starts off; Step reads it as the maker's first child, so no other child may
			// be added to the maker before it.
			Add ("Snow", snowMaker).SetActive (false);
			snowMaker.AddComponent<AudioSource> ();
			snowMaker.AddComponent<MakeSnow> ().client = client;
			snowMaker.transform.rotation = Quaternion.Euler (0f, 180f, 0f);
			SceneController controller = Add ("Scene controller").AddComponent<SceneController> ();
			GameObject background = Add ("Background");
			background.AddComponent<ResetScene> ().Controller = controller;
			GameObject sound = Add ("Sound");
			speakers = new[] { sound.AddComponent<AudioSource> (), sound.AddComponent<AudioSource> () };
			sound.AddComponent<SoundManager> ().SoundEffects = new[] { new AudioClip { length = 3f }, new AudioClip { length = 2f } };
			TermsDialog terms = Add ("Terms dialog").AddComponent<TermsDialog> ();

			// All Awakes run before any Start; TermsDialog's Awake clears the static Accepted, so
			// the effect starts out waiting for the terms.
			Send ("Awake");
			Send ("Start");
			// The client's Start made this platform, so Current can be read only after the Start
			// message.
			CameraAppPlatform app = CameraAppPlatform.Current;
			// Two frames: OnInit and START, queued in OnCreate, are handled at the end of the
			// first frame after the ready check, so faces are first read in the second.
			Step ("The camera app starts and sees no face", 2);
			app.Faces = new[] { Face (0.1f, 0.2f, 0f) };
			Step ("A face, before the terms are accepted", 1);
			terms.OnAcceptButton ();
			Step ("The user accepts the terms", 1);
			app.Faces = new[] { Face (-0.2f, 0.1f, 0.3f) };
			Step ("The face moves and the head tilts", 1);
			Input.acceleration = new Vector3 (0.5f, -0.8f, 0f);
			Step ("The phone is tilted", 2);
			app.SwitchCamera (1);
			Step ("The camera app switches the camera", 2);
			Tap (background);
			Step ("The user taps", 1);
			SoundManager.PlaySound (0);
			SoundManager.PlaySound (1);
			Step ("Two sounds are played", 1);
			SoundManager.StopAllSound ();
			// Five frames of 0.1 s; with the next step the fade gets a full second, by which
			// SoundsPlayOnIdleSourcesAndFadeOutTogether expects both sources to have stopped.
			Step ("All sounds are stopped: halfway through the fade", 5);
			Step ("The fade ends", 5);
			// StartCapture reaches the client at once, not through the queue, so IsCapturing is
			// already true when the next label is built, before its frames run.
			app.StartCapture (Screen.width, Screen.height);
			Step ("A photo is being taken: capturing " + client.IsCapturing, 1);
			app.EndCapture ();
			// RESET is queued and reaches Status in the next frame's HandleEvent, so the one-frame
			// step lets the following tap find the effect reset.
			app.ReportEvent (AREffectClient.AREffectEvent.Type.RESET);
			Step ("The camera app resets the effect", 1);
			Tap (background);
			Step ("The user taps while it is reset", 1);
			app.ReportEvent (AREffectClient.AREffectEvent.Type.START);
			Step ("The camera app restarts the effect", 1);
			// An empty array, not null: GetStatus hands this array to the client as it is, and
			// FaceCount reads its Length.
			app.Faces = new AREffectClient.Face[0];
			app.TargetRecognized = true;
			Step ("The face is lost and the AR target is seen", 1);
			app.TargetRecognized = false;
			Step ("The AR target is lost", 1);
		}

		static GameObject Add (string name, GameObject parent = null)
		{
			GameObject obj = new GameObject (name);
			if (parent != null) {
				obj.transform.SetParent (parent.transform);
			}
			scene.Add (obj);
			return obj;
		}

		static void Send (string message)
		{
			scene.ForEach (obj => obj.SendMessage (message));
		}

		// A tap, as the engine delivers it to the tapped object's receivers.
		static void Tap (GameObject tapped)
		{
			// The background's only receiver is its ResetScene, which gets the tap as a TouchHit
			// message.
			foreach (IReceiver receiver in tapped.GetComponents<IReceiver> ()) {
				receiver.OnReceiveMessage (tapped, "TouchHit", null);
			}
		}

		/// <summary>
		/// A face with a fixed 40 by 50 size and one point per region around (x, y). For example,
		/// Face (0.1f, 0.2f, 0f) puts the left eye at (0.05, 0.25) and the mouth at (0.1, 0.1).
		/// </summary>
		static AREffectClient.Face Face (float x, float y, float roll)
		{
			return new AREffectClient.Face {
				Position = new Vector2 (x, y), Size = new Vector2 (40f, 50f), Roll = roll,
				LeftEyebrowRegion = Point (x - 0.06f, y + 0.1f), RightEyebrowRegion = Point (x + 0.06f, y + 0.1f),
				LeftEyeRegion = Point (x - 0.05f, y + 0.05f), RightEyeRegion = Point (x + 0.05f, y + 0.05f),
				NoseRegion = Point (x, y), MouthRegion = Point (x, y - 0.1f)
			};
		}

		static AREffectClient.Face.RegionPoint[] Point (float x, float y)
		{
			return new[] { new AREffectClient.Face.RegionPoint { Position = new Vector2 (x, y) } };
		}

		// Ten frames a second, as Unity runs them, then what the scripts made of the step.
		static void Step (string what, int frames)
		{
			// Time moves before the Update so the scripts see each frame's time; only the camera
			// gets the render messages, which its client passes to the platform's draw hooks.
			for (int i = 0; i < frames; i++) {
				Time.time += 0.1f;
				Send ("Update");
				mainCamera.SendMessage ("OnPreRender");
				mainCamera.SendMessage ("OnPostRender");
			}
			Transform e = effect.transform;
			Console.WriteLine ("{0:F1} s: {1}", Time.time, what);
			// The layer prints as a Layer name only for 8 or 9; an object no effector has touched
			// yet keeps layer 0 and prints as 0.
			Console.WriteLine ("  effect {0} at {1}, turned {2}, scaled {3}", (Layer)effect.layer, e.position, e.rotation.eulerAngles, e.localScale);
			Console.WriteLine ("  parts: {0}", string.Join (", ", Array.ConvertAll (parts, p => p.name + " " + p.transform.position)));
			Console.WriteLine ("  snow {0}, angle {1}; scene mode {2}{3}", snowMaker.transform.GetChild (0).gameObject.activeSelf ? "falling" : "off", snowMaker.transform.rotation.eulerAngles, SceneController.NowMode, Util.IsResetted () ? " (reset)" : "");
			Console.WriteLine ("  sound: {0}", string.Join (", ", Array.ConvertAll (speakers, s => s.isPlaying ? string.Format ("playing at {0:F2}", s.volume) : "idle")));
		}
	}
}
