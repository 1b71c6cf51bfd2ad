namespace PeldeLio.AREffect.Theme.Unity
{
	/// <summary>
	/// AREffectPlatform listner interface.
	/// </summary>
	interface AREffectPlatformListner
	{
		/// <summary>
		/// Method called when the Unity initialization.
		/// </summary>
		void OnInit();

		/// <summary>
		/// Method called when the capture start.
		/// </summary>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		void OnCaptureStart(int width, int height);

		/// <summary>
		/// Method called when the capture frame.
		/// </summary>
		void OnCaptureFrame();

		/// <summary>
		/// Method called when the capture end.
		/// </summary>
		void OnCaptureEnd();

		/// <summary>
		/// Method called when the video start.
		/// </summary>
		/// <returns>0 if no error; otherwise, any other value.</returns>
		int OnVideoStart();

		/// <summary>
		/// Method called when the video end.
		/// </summary>
		void OnVideoEnd();

		/// <summary>
		/// Method called when the AREffect status updated.
		/// </summary>
		/// <param name="type">AREffect Event.</param>
		void OnEvent(AREffectClient.AREffectEvent.Type type);
	}
}
