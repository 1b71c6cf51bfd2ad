using UnityEngine;

namespace PeldeLio.AREffect.Theme.Unity
{
	/// <summary>
	/// Terms of use dialog. The effect shows nothing until the user accepts the terms.
	/// </summary>
	public class TermsDialog : MonoBehaviour
	{
		/// <summary>
		/// Gets whether the user accepted the terms of use.
		/// </summary>
		public static bool Accepted { get; private set; }

		// A dialog that opens asks anew.
		void Awake ()
		{
			Accepted = false;
		}

		/// <summary>
		/// Method called by the dialog's accept button.
		/// </summary>
		public void OnAcceptButton ()
		{
			Accepted = true;
		}
	}
}
