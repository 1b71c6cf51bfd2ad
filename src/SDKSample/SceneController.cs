/*
 * Picks the mode index published in static NowMode, on Start and on every Reset. A FixMode other
 * than -1 pins it. Otherwise, a stored "prevMode" value is advanced only if at least
 * ResetEnableIntraval frames have passed since the last advance, and the mode is the stored value
 * minus one.
 */
using UnityEngine;

namespace PeldeLio.AREffect.Theme.Unity.SDKSample
{
	public class SceneController : MonoBehaviour {
		private int mMode = 0;
		public int FixMode = -1;
		public int ResetEnableIntraval = 5;
		public static int NowMode = 0;

		private int MAX_MODE = 4;

		/// <summary>
		/// Starts at 100, so the first Reset usually advances.
		/// </summary>
		private static int frameCount = 100;
		private static bool isApplicationStartFirst = true;

		// Use this for initialization
		void Start () {
			Reset ();
		}
		
		// Update is called once per frame
		void Update () {
			frameCount++;
		}

		// Mode Reset
		public void Reset()
		{
		
			if (FixMode != -1) {

					mMode = FixMode;

			} else {
			
				mMode = PlayerPrefs.GetInt ("prevMode");
			
				if (isApplicationStartFirst) {
					mMode = Random.Range (0, MAX_MODE);
				}
			
				if (frameCount >= ResetEnableIntraval) {
				
					mMode = mMode + 1;

					// E.g. stored 4 becomes 5, wraps to 1 and is saved, and the mode becomes 0.
					if (mMode > MAX_MODE) {
						mMode = mMode - MAX_MODE;
					}
				
					PlayerPrefs.SetInt ("prevMode", mMode);
				
					mMode = mMode - 1;

					frameCount = 0;
			
				} else {
					PlayerPrefs.SetInt ("prevMode", mMode);
				
					mMode = mMode + MAX_MODE - 1;

					if (mMode >= MAX_MODE) {
						mMode = mMode - MAX_MODE;
					}
				}
				isApplicationStartFirst = false;
			}
			NowMode = mMode;
		}
	}
}
