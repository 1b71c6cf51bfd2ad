using UnityEngine;

namespace PeldeLio.AREffect.Theme.Unity.SDKSample
{
	/// <summary>
	/// IReceiver interface.
	/// </summary>
	public interface IReceiver
	{
		/// <summary>
		/// Method called when receive a message from AREffect SSSE.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="message">Message ID.</param>
		/// <param name="param">Additional parameter.</param>
		void OnReceiveMessage(GameObject sender, string message, float[] param);
	}
}
