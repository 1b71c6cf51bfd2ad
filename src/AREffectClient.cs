using System.Runtime.InteropServices;
using UnityEngine;

namespace PeldeLio.AREffect.Theme.Unity
{
	/// <summary>
	/// AREffect client. Put it on the main camera: it links the theme to the platform and holds what the camera app recognises.
	/// </summary>
	public class AREffectClient : MonoBehaviour, AREffectPlatformListner
	{
		/// <summary>
		/// The camera in use; the platform sets it.
		/// </summary>
		public int CameraId;

		private AREffectPlatform platform;
		private bool ready;

		/// <summary>
		/// Gets the last recognition result. Never null.
		/// </summary>
		public Result RecognitionResult { get; } = new Result ();

		/// <summary>
		/// Gets the last AREffect status that the platform reported.
		/// </summary>
		public AREffectEvent.Type Status { get; private set; }

		/// <summary>
		/// Gets whether a capture runs.
		/// </summary>
		public bool IsCapturing { get; private set; }

		/// <summary>
		/// Gets whether a video runs.
		/// </summary>
		public bool IsVideoRunning { get; private set; }

		void Start ()
		{
			platform = new CameraAppPlatform ();
			platform.SetClient (this);
			platform.SetListner (this);
			platform.OnCreate ();
			platform.OnSurfaceCreated ();
			platform.OnSurfaceChanged (Screen.width, Screen.height);
		}

		void Update ()
		{
			platform.OnPreUpdate ();
			platform.OnUpdate ();
			// The status is read only once the platform has initialised.
			if (ready) {
				GCHandle handle = GCHandle.Alloc (RecognitionResult);
				platform.GetStatus (GCHandle.ToIntPtr (handle));
				handle.Free ();
			}
			platform.OnSync ();
			platform.HandleEvent ();
		}

		void OnPreRender ()
		{
			platform.OnStartDraw ();
		}

		void OnPostRender ()
		{
			platform.OnEndDraw ();
		}

		void OnDisable ()
		{
			platform.OnDisable ();
		}

		void OnDestroy ()
		{
			platform.OnDestroySurface ();
			platform.OnDestroy ();
		}

		void AREffectPlatformListner.OnInit ()
		{
			ready = true;
		}

		void AREffectPlatformListner.OnCaptureStart (int width, int height)
		{
			IsCapturing = true;
		}

		void AREffectPlatformListner.OnCaptureFrame ()
		{
		}

		void AREffectPlatformListner.OnCaptureEnd ()
		{
			IsCapturing = false;
		}

		int AREffectPlatformListner.OnVideoStart ()
		{
			if (!ready || IsVideoRunning) {
				return -1;
			}
			IsVideoRunning = true;
			return 0;
		}

		void AREffectPlatformListner.OnVideoEnd ()
		{
			IsVideoRunning = false;
		}

		void AREffectPlatformListner.OnEvent (AREffectEvent.Type type)
		{
			Status = type;
		}

		/// <summary>
		/// What the camera app recognises.
		/// </summary>
		public class Result
		{
			/// <summary>
			/// Whether the AR target is recognised.
			/// </summary>
			public bool IsRecognized;

			/// <summary>
			/// The faces found.
			/// </summary>
			public Face[] Faces = new Face[0];

			/// <summary>
			/// Gets the number of faces found.
			/// </summary>
			public int FaceCount { get { return Faces.Length; } }
		}

		/// <summary>
		/// A face found by the camera app.
		/// </summary>
		public class Face
		{
			/// <summary>
			/// Position and size on the screen.
			/// </summary>
			public Vector2 Position, Size;

			/// <summary>
			/// Roll in radians.
			/// </summary>
			public float Roll;

			/// <summary>
			/// The points of each face part.
			/// </summary>
			public RegionPoint[] LeftEyebrowRegion, RightEyebrowRegion, LeftEyeRegion, RightEyeRegion, NoseRegion, MouthRegion;

			/// <summary>
			/// A point of a face part.
			/// </summary>
			public class RegionPoint
			{
				/// <summary>
				/// Position on the screen.
				/// </summary>
				public Vector2 Position;
			}
		}

		/// <summary>
		/// AREffect event.
		/// </summary>
		public class AREffectEvent
		{
			/// <summary>
			/// AREffect status.
			/// </summary>
			public enum Type
			{
				/// <summary>
				/// The effect runs.
				/// </summary>
				START,

				/// <summary>
				/// The camera app reset the effect.
				/// </summary>
				RESET
			}
		}
	}
}
