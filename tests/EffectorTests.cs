/*
 * Tests the effector, the client and the Locater by building a Scene, adding objects, running or
 * starting it, then setting what the platform sees and calling Frame. The tests cover four things.
 * The terms of use decide whether anything shows. The effect follows the first face in position,
 * roll and scale. The client reads recognition only after init and keeps the last reported status.
 * The Locater puts each part at the mean of its region points, with the brows swapped on camera 1.
 */
using PeldeLio.AREffect.Theme.Unity.SDKSample;
using UnityEngine;
using Xunit;

namespace PeldeLio.AREffect.Theme.Unity.Tests
{
	public class EffectorTests
	{
		/// <summary>
		/// Screen width over height for the default 1080 by 1920 Screen, the same xScale that
		/// AREffectEffector passes on, so expected x values are multiplied by it.
		/// </summary>
		private const float Aspect = 1080f / 1920f;

		[Fact]
		public void FaceEffectFollowsTheFaceOnceTheTermsAreAccepted ()
		{
			Scene scene = new Scene ();
			TermsDialog terms = scene.Add ("Terms").AddComponent<TermsDialog> ();
			GameObject effect = scene.Add ("Effect");
			CustomAREffectEffector effector = effect.AddComponent<CustomAREffectEffector> ();
			GameObject model = scene.Add ("Model", effect);
			scene.Run ();
			AREffectClient.Face face = Scene.Face (0.2f, 0.3f, 100f, 2f);
			// About pi/2 radians, which the rotation check below expects as a 90 degree turn about
			// z.
			face.Roll = 1.5707964f;
			scene.Platform.Faces = new[] { face };
			scene.Frame ();
			Assert.Equal ((int)Layer.HIDDEN, model.layer);

			terms.OnAcceptButton ();
			scene.Frame ();
			Assert.Equal ((int)Layer.DISPLAY, model.layer);
			// For example, 0.2 times the aspect 0.5625 gives an expected x of 0.1125.
			Scene.Near (0.2f * Aspect, 0.3f, 5f, effect.transform.position);
			Scene.Near (0f, 0f, 90f, effect.transform.rotation.eulerAngles);
			// Face size times 0.05 times 0.125, with x also times the aspect: 100 by 2 gives about
			// (0.352, 0.0125, 0.0125), z following the height.
			Scene.Near (100f * Aspect * 0.05f * 0.125f, 2f * 0.05f * 0.125f, 2f * 0.05f * 0.125f, effect.transform.localScale);

			// hide keeps it hidden until the face is lost.
			effector.hide = true;
			scene.Frame ();
			Assert.Equal ((int)Layer.HIDDEN, model.layer);
			scene.Platform.Faces = new AREffectClient.Face[0];
			scene.Frame ();
			Assert.Equal ((int)Layer.HIDDEN, effect.layer);
			Assert.False (effector.hide);
		}

		[Fact]
		public void ArModeShowsTheEffectOnceTheTermsAreAccepted ()
		{
			Scene scene = new Scene ();
			TermsDialog terms = scene.Add ("Terms").AddComponent<TermsDialog> ();
			GameObject effect = scene.Add ("Effect");
			effect.AddComponent<CustomAREffectEffector> ();
			scene.Run ();
			scene.Platform.TargetRecognized = true;
			scene.Frame ();
			Assert.Equal ((int)Layer.HIDDEN, effect.layer);
			terms.OnAcceptButton ();
			scene.Frame ();
			Assert.Equal ((int)Layer.DISPLAY, effect.layer);
		}

		[Fact]
		public void ClientReadsAfterInitAndKeepsTheLastStatus ()
		{
			Scene scene = new Scene ();
			scene.Start ();
			scene.Platform.Faces = new[] { Scene.Face (0f, 0f, 1f, 1f) };
			// Before any frame the client has not had OnInit, so StartVideo is refused with -1.
			Assert.Equal (-1, scene.Platform.StartVideo ());
			scene.Frame ();
			// OnInit is handled in HandleEvent at the end of the first frame, after the ready
			// check, so faces are first copied a frame later.
			Assert.Equal (0, scene.Client.RecognitionResult.FaceCount);
			scene.Frame ();
			Assert.Equal (1, scene.Client.RecognitionResult.FaceCount);

			Assert.Equal (0, scene.Platform.StartVideo ());
			// A second start while a video runs is refused until EndVideo clears it.
			Assert.Equal (-1, scene.Platform.StartVideo ());
			scene.Platform.EndVideo ();
			Assert.Equal (0, scene.Platform.StartVideo ());

			scene.Platform.ReportEvent (AREffectClient.AREffectEvent.Type.RESET);
			// ReportEvent only queues the event, so Status changes in a later frame's HandleEvent.
			Assert.False (Util.IsResetted ());
			scene.Frame ();
			scene.Frame ();
			Assert.True (Util.IsResetted ());
			scene.Platform.ReportEvent (AREffectClient.AREffectEvent.Type.START);
			scene.Frame ();
			Assert.False (Util.IsResetted ());
		}

		[Fact]
		public void LocaterPutsEachPartAtTheMeanOfItsRegion ()
		{
			Scene scene = new Scene ();
			GameObject effect = scene.Add ("Effect");
			effect.AddComponent<CustomAREffectEffector> ();
			Locater locater = scene.Add ("Locater", effect).AddComponent<Locater> ();
			locater.LBrow = scene.Add ("Left brow", locater.gameObject);
			locater.RBrow = scene.Add ("Right brow", locater.gameObject);
			locater.AllEye = scene.Add ("Eyes", locater.gameObject);
			locater.Nose = scene.Add ("Nose", locater.gameObject);
			locater.Mouth = scene.Add ("Mouth", locater.gameObject);
			scene.Run ();
			AREffectClient.Face face = Scene.Face (0f, 0f, 4f, 4f);
			face.LeftEyebrowRegion = Region (1f, 2f, 3f, 4f);
			face.RightEyebrowRegion = Region (5f, 6f);
			face.LeftEyeRegion = Region (0f, 0f, 2f, 2f);
			face.RightEyeRegion = Region (8f, 8f);
			face.NoseRegion = Region (1f, 1f, 3f, 5f);
			face.MouthRegion = Region ();
			scene.Platform.Faces = new[] { face };
			scene.Frame ();
			// The left brow is the mean of (1, 2) and (3, 4), which is (2, 3), with x scaled by
			// the aspect.
			Scene.Near (2f * Aspect, 3f, 2.5f, locater.LBrow.transform.position);
			Scene.Near (5f * Aspect, 6f, 2.5f, locater.RBrow.transform.position);
			// Eyes take all three eye points together, (0, 0), (2, 2) and (8, 8), which gives 10/3
			// on each axis.
			Scene.Near (10f / 3f * Aspect, 10f / 3f, 2.5f, locater.AllEye.transform.position);
			Scene.Near (2f * Aspect, 3f, 2.5f, locater.Nose.transform.position);
			// The mouth region is empty, yet its x and y are expected at 0.
			Scene.Near (0f, 0f, 2.5f, locater.Mouth.transform.position);

			scene.Platform.SwitchCamera (1);
			scene.Frame ();
			// On camera 1 the brows swap, so LBrow takes the right eyebrow's mean of (5, 6).
			Scene.Near (5f * Aspect, 6f, 2.5f, locater.LBrow.transform.position);
			Scene.Near (2f * Aspect, 3f, 2.5f, locater.RBrow.transform.position);
		}

		// Points given as x, y pairs.
		private static AREffectClient.Face.RegionPoint[] Region (params float[] xy)
		{
			// xy.Length / 2 rounds down, so an odd trailing value is dropped and no arguments give
			// an empty region.
			AREffectClient.Face.RegionPoint[] points = new AREffectClient.Face.RegionPoint[xy.Length / 2];
			for (int i = 0; i < points.Length; i++) {
				points [i] = new AREffectClient.Face.RegionPoint { Position = new Vector2 (xy [2 * i], xy [2 * i + 1]) };
			}
			return points;
		}
	}
}
