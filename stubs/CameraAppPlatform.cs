// A plain stand-in for the camera app that hosts the theme on the phone, and its recognition
// engine, which can't run here. Compiled into src's assembly, since AREffectPlatform is internal.
// Whoever plays the camera app (the example, a test) says what the camera sees and what happens
// through the instance that the client made; it reaches the client as the app's would.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PeldeLio.AREffect.Theme.Unity
{
	public class CameraAppPlatform : AREffectPlatform
	{
		// Whether the camera sees the AR target, and the faces that it sees.
		public bool TargetRecognized;
		public AREffectClient.Face[] Faces = new AREffectClient.Face[0];

		private AREffectClient client;
		private AREffectPlatformListner listner;
		// The app's calls to the listener, delivered on the next HandleEvent.
		private readonly Queue<Action> events = new Queue<Action> ();
		private bool standardUIEnabled;

		public CameraAppPlatform ()
		{
			Current = this;
		}

		// The platform that the client made last.
		public static CameraAppPlatform Current { get; private set; }

		public string TermsOfUse { get; private set; }
		public string Eula { get; private set; }
		public string HashTag { get; private set; }

		public void SwitchCamera (int cameraId)
		{
			client.CameraId = cameraId;
		}

		public void ReportEvent (AREffectClient.AREffectEvent.Type type)
		{
			events.Enqueue (() => listner.OnEvent (type));
		}

		public void StartCapture (int width, int height)
		{
			listner.OnCaptureStart (width, height);
			listner.OnCaptureFrame ();
		}

		public void EndCapture ()
		{
			listner.OnCaptureEnd ();
		}

		public int StartVideo ()
		{
			return listner.OnVideoStart ();
		}

		public void EndVideo ()
		{
			listner.OnVideoEnd ();
		}

		public void SetClient (AREffectClient client)
		{
			this.client = client;
		}

		void AREffectPlatform.SetListner (AREffectPlatformListner listner)
		{
			this.listner = listner;
		}

		public void SetTermsOfUse (string termsOfUse)
		{
			TermsOfUse = termsOfUse;
		}

		public void SetEula (string eula)
		{
			Eula = eula;
		}

		public void OnCreate ()
		{
			events.Enqueue (listner.OnInit);
			ReportEvent (AREffectClient.AREffectEvent.Type.START);
		}

		public void OnDisable () { }
		public void OnDestroy () { }
		public void OnSurfaceCreated () { }
		public void OnSurfaceChanged (int width, int height) { }
		public void OnDestroySurface () { }
		public void OnPreUpdate () { }
		public void OnUpdate () { }
		public void OnSync () { }
		public void OnStartDraw () { }
		public void OnEndDraw () { }

		// Writes what the camera sees into the client's result.
		public void GetStatus (IntPtr ptr)
		{
			AREffectClient.Result result = (AREffectClient.Result)GCHandle.FromIntPtr (ptr).Target;
			result.IsRecognized = TargetRecognized;
			result.Faces = Faces;
		}

		public bool IsStandardUIEnabled ()
		{
			return standardUIEnabled;
		}

		public void SetStandardUIEnabled (bool value)
		{
			standardUIEnabled = value;
		}

		public void SetHashTag (string hashTag)
		{
			HashTag = hashTag;
		}

		public void HandleEvent ()
		{
			while (events.Count > 0) {
				events.Dequeue () ();
			}
		}
	}
}
