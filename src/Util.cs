using UnityEngine;

namespace PeldeLio.AREffect.Theme.Unity
{
	/// <summary>
	/// Helpers for the theme's scripts.
	/// </summary>
	public static class Util
	{
		/// <summary>
		/// Searches the nearest AREffectEffector on the transform or above it.
		/// </summary>
		/// <returns>The effector, or null.</returns>
		/// <param name="transform">Where the search starts.</param>
		public static AREffectEffector SearchParentEffector (Transform transform)
		{
			for (Transform t = transform; t != null; t = t.parent) {
				AREffectEffector effector = t.GetComponent<AREffectEffector> ();
				if (effector != null) {
					return effector;
				}
			}
			return null;
		}

		/// <summary>
		/// Determines whether the camera app reset the effect.
		/// </summary>
		/// <returns><c>true</c> while the last status is RESET; otherwise, <c>false</c>.</returns>
		public static bool IsResetted ()
		{
			return Camera.main.GetComponent<AREffectClient> ().Status == AREffectClient.AREffectEvent.Type.RESET;
		}
	}
}
