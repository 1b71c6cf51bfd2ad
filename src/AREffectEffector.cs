using UnityEngine;

namespace PeldeLio.AREffect.Theme.Unity
{
	/// <summary>
	/// Base of the effectors: every frame it updates its object for AR mode or for the first face.
	/// </summary>
	public class AREffectEffector : MonoBehaviour
	{
		/// <summary>
		/// Gets the first face that the client reports, or null.
		/// </summary>
		public AREffectClient.Face TargetFace {
			get {
				AREffectClient.Result result = Client.RecognitionResult;
				return result.FaceCount > 0 ? result.Faces [0] : null;
			}
		}

		private AREffectClient Client {
			get { return Camera.main.GetComponent<AREffectClient> (); }
		}

		void Update ()
		{
			float xScale = (float)Screen.width / Screen.height;
			if (Client.RecognitionResult.IsRecognized) {
				OnUpdateAR (xScale, 1f);
			} else {
				OnUpdateFace (xScale, 1f);
			}
		}

		/// <summary>
		/// Method called every frame while the AR target is recognised. Shows the object.
		/// </summary>
		/// <param name="xScale">Screen width over height.</param>
		/// <param name="yScale">Y scale.</param>
		protected virtual void OnUpdateAR (float xScale, float yScale)
		{
			SetChildLayer (gameObject, (int)Layer.DISPLAY);
		}

		/// <summary>
		/// Method called every frame in face mode. Shows the object while there is a target face.
		/// </summary>
		/// <param name="xScale">Screen width over height.</param>
		/// <param name="yScale">Y scale.</param>
		protected virtual void OnUpdateFace (float xScale, float yScale)
		{
			SetChildLayer (gameObject, TargetFace != null ? (int)Layer.DISPLAY : (int)Layer.HIDDEN);
		}

		/// <summary>
		/// Sets the layer of the object and of all under it.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <param name="layer">The layer.</param>
		protected void SetChildLayer (GameObject obj, int layer)
		{
			obj.layer = layer;
			for (int i = 0; i < obj.transform.childCount; i++) {
				SetChildLayer (obj.transform.GetChild (i).gameObject, layer);
			}
		}
	}
}
