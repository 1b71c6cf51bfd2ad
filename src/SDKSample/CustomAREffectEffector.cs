/*
 * Keeps a face-tracking effect object over the target face on each face update, and hides it by
 * layer until the terms dialog is accepted. OnUpdateAR only adds that terms check before the base
 * behaviour. OnUpdateFace also keeps the object hidden while hide is set, and clears hide once no
 * face is recognized.
 */
using UnityEngine;

namespace PeldeLio.AREffect.Theme.Unity.SDKSample
{
	public class CustomAREffectEffector : AREffectEffector {
		public bool hide = false;
		public float speed = 0.05f;
	
		public void Start ()
		{
		}
		
		protected override void OnUpdateAR(float xScale, float yScale)
		{
			//Not show when terms are not accepted
			if (!TermsDialog.Accepted) {
				SetChildLayer (gameObject, (int)Layer.HIDDEN);
				return;
			}

			base.OnUpdateAR (xScale, yScale);
		}

		protected override void OnUpdateFace(float xScale, float yScale)
		{
	
			//Not show when terms are not accepted
			if (!TermsDialog.Accepted) {
				SetChildLayer (gameObject, (int)Layer.HIDDEN);
				return;
			}

			AREffectClient.Face targetFace = TargetFace;
			bool recognized = targetFace != null;

			//Release the state of suspended
			if (hide && !recognized) {
				hide = false;
			}
			
			//Content display
			if (recognized && !hide) {
			
				// Set to visible
				SetChildLayer (gameObject, targetFace != null ? (int)Layer.DISPLAY : (int)Layer.HIDDEN);
			
				// Align the object to the face
				if (targetFace != null) {
					transform.position = new Vector3 (
					targetFace.Position.x * xScale,
					targetFace.Position.y * yScale,
					targetFace.Size.y != 0f ? 10f / targetFace.Size.y : 0f
					);
					transform.rotation =
					Quaternion.AngleAxis (targetFace.Roll * Mathf.Rad2Deg, Vector3.forward) *
					Quaternion.AngleAxis (0f, Vector3.right) *
					Quaternion.AngleAxis (0f, Vector3.up);
					// Each size is multiplied by speed × 0.125, e.g. 0.00625 at the default speed.
					transform.localScale =
					new Vector3 (
						targetFace.Size.x * xScale * speed * 0.125f,
						targetFace.Size.y * yScale * speed * 0.125f,
						targetFace.Size.y * speed * 0.125f
					);
				}
			} else {
				SetChildLayer (gameObject, (int)Layer.HIDDEN);
			}
		}
	}
}
