using UnityEngine;

namespace PeldeLio.AREffect.Theme.Unity.SDKSample
{
	public class ResetScene : MonoBehaviour, IReceiver {
		public SceneController Controller;
	
		// Use this for initialization
		void Start () {

		}
	
		// Update is called once per frame
		void Update () {
	
		}

		// Touch Action
		public void OnReceiveMessage(GameObject sender, string message, float[] param) {

			// Generate Reset of mode, if not shown a TAP
			if (!Util.IsResetted() && message == "TouchHit") {
				// Only a "TouchHit" message resets the mode, and only while Util.IsResetted
				// returns false.
				Controller.Reset();
			}
		}

	}
}
