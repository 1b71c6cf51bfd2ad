using PeldeLio.AREffect.Theme.Unity.SDKSample;
using UnityEngine;
using Xunit;

namespace PeldeLio.AREffect.Theme.Unity.Tests
{
	public class EffectorTests
	{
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
			face.Roll = 1.5707964f;
			scene.Platform.Faces = new[] { face };
			scene.Frame ();
			Assert.Equal ((int)Layer.HIDDEN, model.layer);

			terms.OnAcceptButton ();
			scene.Frame ();
			Assert.Equal ((int)Layer.DISPLAY, model.layer);
			Scene.Near (0.2f * Aspect, 0.3f, 5f, effect.transform.position);
			Scene.Near (0f, 0f, 90f, effect.transform.rotation.eulerAngles);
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
			Assert.Equal (-1, scene.Platform.StartVideo ());
			scene.Frame ();
			Assert.Equal (0, scene.Client.RecognitionResult.FaceCount);
			scene.Frame ();
			Assert.Equal (1, scene.Client.RecognitionResult.FaceCount);

			Assert.Equal (0, scene.Platform.StartVideo ());
			Assert.Equal (-1, scene.Platform.StartVideo ());
			scene.Platform.EndVideo ();
			Assert.Equal (0, scene.Platform.StartVideo ());

			scene.Platform.ReportEvent (AREffectClient.AREffectEvent.Type.RESET);
			Assert.False (Util.IsResetted ());
			scene.Frame ();
			scene.Frame ();
			Assert.True (Util.IsResetted ());
			scene.Platform.ReportEvent (AREffectClient.AREffectEvent.Type.START);
			scene.Frame ();
			Assert.False (Util.IsResetted ());
		}
	}
}
