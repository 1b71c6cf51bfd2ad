/*
 * Tests the sample scripts MakeSnow, SceneController with ResetScene, and SoundManager through the
 * shared Scene helper. The snow tests build a maker with an inactive Snow child and feed it faces,
 * the AR target, a camera id and Input.acceleration. They then read the snow's activeSelf and the
 * maker's Euler angles. The tap test sends IReceiver messages after a set number of frames and
 * watches the static NowMode. The sound test plays clips onto two sources and times their fade-out
 * with Frame's time step.
 */
using PeldeLio.AREffect.Theme.Unity.SDKSample;
using UnityEngine;
using Xunit;

namespace PeldeLio.AREffect.Theme.Unity.Tests
{
	public class SampleTests
	{
		private static GameObject MakeSnowScene (Scene scene)
		{
			GameObject maker = scene.Add ("Snow maker");
			maker.AddComponent<AudioSource> ();
			maker.AddComponent<MakeSnow> ().client = scene.Client;
			// The same starting turn as the example, 180 degrees about y, which the AR target case
			// expects the maker to come back to.
			maker.transform.rotation = Quaternion.Euler (0f, 180f, 0f);
			// Snow is the maker's first child, which SnowFallsWhileAFaceOrTheTargetIsSeen relies
			// on when it reads GetChild (0).
			scene.Add ("Snow", maker).SetActive (false);
			scene.Run ();
			return maker;
		}

		// Three frames with a face and the phone tilted to the right: the snow starts, turns, and stays.
		private static Transform TiltedSnowOnAFace (Scene scene, int cameraId)
		{
			Transform maker = MakeSnowScene (scene).transform;
			scene.Platform.SwitchCamera (cameraId);
			scene.Platform.Faces = new[] { Scene.Face (0f, 0f, 1f, 1f) };
			// Input.acceleration is static, so this tilt outlives the test unless another test
			// sets it.
			Input.acceleration = new Vector3 (1f, 0f, 0f);
			scene.Frame ();
			scene.Frame ();
			scene.Frame ();
			return maker;
		}

		[Fact]
		public void SnowFallsWhileAFaceOrTheTargetIsSeen ()
		{
			Scene scene = new Scene ();
			GameObject snow = MakeSnowScene (scene).transform.GetChild (0).gameObject;
			scene.Frame ();
			Assert.False (snow.activeSelf);
			scene.Platform.TargetRecognized = true;
			scene.Frame ();
			Assert.True (snow.activeSelf);
			scene.Platform.TargetRecognized = false;
			scene.Platform.Faces = new[] { Scene.Face (0f, 0f, 1f, 1f) };
			scene.Frame ();
			Assert.True (snow.activeSelf);
			scene.Platform.Faces = new AREffectClient.Face[0];
			scene.Frame ();
			Assert.False (snow.activeSelf);
		}

		[Fact]
		public void SnowTurnsWithTheTiltAtMostEvery80Milliseconds ()
		{
			Scene scene = new Scene ();
			Transform maker = TiltedSnowOnAFace (scene, 1);
			Scene.Near (0f, 180f, 270f, maker.rotation.eulerAngles, 360f);

			Input.acceleration = new Vector3 (-1f, -1f, 0f);
			// Two 0.05 s frames: the angle keeps 270 after the first and follows the new tilt to
			// 45 only after the second, 100 ms on.
			scene.Frame (0.05f);
			Scene.Near (0f, 180f, 270f, maker.rotation.eulerAngles, 360f);
			scene.Frame (0.05f);
			Scene.Near (0f, 180f, 45f, maker.rotation.eulerAngles, 360f);
		}

		[Fact]
		public void SnowTakesTheFacePoseOnCamera0WithoutTheTarget ()
		{
			Scene scene = new Scene ();
			Transform maker = TiltedSnowOnAFace (scene, 0);
			Scene.Near (270f, 90f, 0f, maker.rotation.eulerAngles, 360f);

			scene.Platform.TargetRecognized = true;
			scene.Frame ();
			scene.Frame ();
			Scene.Near (0f, 180f, 0f, maker.rotation.eulerAngles, 360f);
		}

		[Fact]
		public void TapMovesTheSceneModeOn ()
		{
			Scene scene = new Scene ();
			SceneController controller = scene.Add ("Controller").AddComponent<SceneController> ();
			GameObject button = scene.Add ("Reset");
			button.AddComponent<ResetScene> ().Controller = controller;
			scene.Run ();
			// The start mode is only known to be 0 to 3, so the loop checks relative steps, where
			// 3 wraps to 0.
			Assert.InRange (SceneController.NowMode, 0, 3);

			for (int i = 0; i < 4; i++) {
				int mode = SceneController.NowMode;
				Tap (scene, button, "TouchHit", 5);
				Assert.Equal ((mode + 1) % 4, SceneController.NowMode);
			}

			// A quicker tap, another message, or a tap while reset: no change. A fixed mode is taken.
			int kept = SceneController.NowMode;
			// One frame before the tap is too few for it to count, while the five used in the loop
			// are enough.
			Tap (scene, button, "TouchHit", 1);
			Tap (scene, button, "Other", 5);
			// The queued RESET is handled in the five frames that Tap runs before delivering, so
			// that tap already finds the effect reset.
			scene.Platform.ReportEvent (AREffectClient.AREffectEvent.Type.RESET);
			Tap (scene, button, "TouchHit", 5);
			Assert.Equal (kept, SceneController.NowMode);
			scene.Platform.ReportEvent (AREffectClient.AREffectEvent.Type.START);
			// With FixMode set, the tap goes to that mode rather than one further.
			controller.FixMode = (kept + 2) % 4;
			Tap (scene, button, "TouchHit", 5);
			Assert.Equal ((kept + 2) % 4, SceneController.NowMode);
		}

		/// <summary>
		/// The frames run before the message, so queued platform events are handled and time passes
		/// before the tap.
		/// </summary>
		private static void Tap (Scene scene, GameObject tapped, string message, int framesBefore)
		{
			for (int i = 0; i < framesBefore; i++) {
				scene.Frame ();
			}
			foreach (IReceiver receiver in tapped.GetComponents<IReceiver> ()) {
				receiver.OnReceiveMessage (tapped, message, null);
			}
		}

		[Fact]
		public void SoundsPlayOnIdleSourcesAndFadeOutTogether ()
		{
			Scene scene = new Scene ();
			GameObject obj = scene.Add ("Sound");
			AudioSource first = obj.AddComponent<AudioSource> ();
			AudioSource second = obj.AddComponent<AudioSource> ();
			AudioClip[] clips = { new AudioClip { length = 5f }, new AudioClip { length = 5f } };
			obj.AddComponent<SoundManager> ().SoundEffects = clips;
			scene.Run ();

			SoundManager.PlaySound (1);
			SoundManager.PlaySound (0);
			// Both sources are busy by now, so this call leaves the clips as the asserts below
			// show.
			SoundManager.PlaySound (0);
			Assert.Same (clips [1], first.clip);
			Assert.Same (clips [0], second.clip);

			SoundManager.StopAllSound ();
			// The fade is driven by time, not by the clips: 0.25 s in, both volumes are at 0.75,
			// and after 1 s in all both sources have stopped although the 5 s clips would still
			// run.
			scene.Frame (0.25f);
			Assert.Equal (0.75f, first.volume, 3);
			Assert.Equal (0.75f, second.volume, 3);
			scene.Frame (0.75f);
			Assert.False (first.isPlaying || second.isPlaying);

			// After the fade the first source is idle again and plays at full volume, so the
			// lowered volume does not carry over.
			SoundManager.PlayOneShotSound (1);
			Assert.True (first.isPlaying);
			Assert.Equal (1f, first.volume);
			Assert.False (second.isPlaying);
		}
	}
}
