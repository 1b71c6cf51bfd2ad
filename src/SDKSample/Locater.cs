/*
 * Each frame, reads the target face from the effector found above this object at Start and moves
 * each assigned part object to the mean of its face region points. The x of that mean is stretched
 * by the screen aspect ratio, and z is 10 over the face height. While no face is found, the
 * objects keep their last positions. Unassigned objects are skipped.
 */
using UnityEngine;

namespace PeldeLio.AREffect.Theme.Unity.SDKSample
{
	public class Locater : MonoBehaviour {
		public GameObject AllBrow;
		public GameObject LBrow;
		public GameObject RBrow;
		public GameObject AllEye;
		public GameObject LEye;
		public GameObject REye;
		public GameObject Nose;
		public GameObject Mouth;
		/// <summary>
		/// Looked up once in Start; if none is found, Update never moves anything.
		/// </summary>
		private AREffectEffector effector;
		/// <summary>
		/// Recomputed on each frame that has a face, before any part is placed.
		/// </summary>
		private float aspect;
	
		// Use this for initialization
		void Start () {
			effector = Util.SearchParentEffector (transform);
		}
	
		// Running on the background
		void Update () {
		
			AREffectClient.Face targetFace = null;
			if (effector != null) {
				targetFace = effector.TargetFace; 
			}

			// In case detecting a face
			if (targetFace != null) {

				// Screen aspect ratio
				aspect = (float)Screen.width / Screen.height;

				// In case External camera
				bool isExternalCamera = Camera.main.GetComponent<AREffectClient> ().CameraId == 0;

				// Whole Parts
				if (AllBrow != null) {
					// When AllBrow is set, LBrow and RBrow are ignored, and the one object goes to
					// the mean over both eyebrow regions.
					setMakeObjectPosition (targetFace.LeftEyebrowRegion, targetFace.RightEyebrowRegion, AllBrow, targetFace);
				} else {
					if (LBrow != null) {
						// With CameraId 0, LBrow follows the left region; for any other camera the
						// sides swap.
						if(isExternalCamera){
							setMakeObjectPosition (targetFace.LeftEyebrowRegion, LBrow, targetFace);
						}else{
							setMakeObjectPosition (targetFace.RightEyebrowRegion, LBrow, targetFace);
						}
					}
					if (RBrow != null) {
						if(isExternalCamera){
							setMakeObjectPosition (targetFace.RightEyebrowRegion, RBrow, targetFace);
						}else{
							setMakeObjectPosition (targetFace.LeftEyebrowRegion, RBrow, targetFace);
						}
					}
				}

				// Whole Parts
				if (AllEye != null) {
					// The eyes follow the same rules as the brows: the combined object wins, and
					// the sides swap unless CameraId is 0.
					setMakeObjectPosition (targetFace.LeftEyeRegion, targetFace.RightEyeRegion, AllEye, targetFace);
				} else {
					if (LEye != null) {
						if(isExternalCamera){
							setMakeObjectPosition (targetFace.LeftEyeRegion, LEye, targetFace);
						}else{
							setMakeObjectPosition (targetFace.RightEyeRegion, LEye, targetFace);
						}
					}
					if (REye != null) {
						if(isExternalCamera){
							setMakeObjectPosition (targetFace.RightEyeRegion, REye, targetFace);
						}else{
							setMakeObjectPosition (targetFace.LeftEyeRegion, REye, targetFace);
						}
					}
				}
				if (Nose != null) {
					setMakeObjectPosition (targetFace.NoseRegion, Nose, targetFace);
				}
				if (Mouth != null) {
					setMakeObjectPosition (targetFace.MouthRegion, Mouth, targetFace);
				}
			}
		}

		// Set Object's position
		private void setMakeObjectPosition (AREffectClient.Face.RegionPoint[] regionPoint, GameObject targetObject, AREffectClient.Face targetFace)
		{
			Vector2 total = getTotalPosition (regionPoint);

			Vector2 average = Vector2.zero;
			// An empty region leaves x and y at 0 instead of dividing by zero.
			if (regionPoint.Length > 0) {
				average = total / regionPoint.Length;
			}

			// E.g. on a 1920×1080 screen the aspect is about 1.78, so a mean x of 0.5 becomes
			// about 0.89.
			average.x = average.x * aspect;

			targetObject.transform.position = new Vector3 (average.x, average.y, targetFace.Size.y != 0f ? 10f / targetFace.Size.y : 0f);
		}

		// Calculate average position of two regions
		private void setMakeObjectPosition (AREffectClient.Face.RegionPoint[] regionPoint1, AREffectClient.Face.RegionPoint[] regionPoint2, GameObject targetObject, AREffectClient.Face targetFace)
		{
			Vector2 total = getTotalPosition (regionPoint1);
			Vector2 total2 = getTotalPosition (regionPoint2);

			Vector2 average = Vector2.zero;
			if (regionPoint1.Length > 0 || regionPoint2.Length > 0) {
				// This is the mean over all points, not the mean of the two means. For example,
				// totals (3,0) from 3 points and (5,0) from 5 points give (8,0)/8 = (1,0).
				average = (total + total2) / (regionPoint1.Length + regionPoint2.Length);
			}

			average.x = average.x * aspect;
			targetObject.transform.position = new Vector3 (average.x, average.y, targetFace.Size.y != 0f ? 10f / targetFace.Size.y : 0f);
		}
	
		// Calculate total
		private Vector2 getTotalPosition(AREffectClient.Face.RegionPoint[] regionPoint)
		{
			Vector2 total = Vector2.zero;
			foreach (AREffectClient.Face.RegionPoint rp in regionPoint) {
				total += rp.Position;
			}
			return total;
		}
	
	}
}
