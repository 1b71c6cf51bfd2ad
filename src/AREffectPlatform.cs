using System;

namespace PeldeLio.AREffect.Theme.Unity
{
	/// <summary>
	/// AREffectPlatform interface.
	/// </summary>
	interface AREffectPlatform
	{
		/// <summary>
		/// Sets the client.
		/// </summary>
		/// <param name="client">The AREffectClient instance.</param>
		void SetClient(AREffectClient client);

		/// <summary>
		/// Sets the listner.
		/// </summary>
		/// <param name="listner">The AREffectPlatformListner instance.</param>
		void SetListner(AREffectPlatformListner listner);

		/// <summary>
		/// Sets the terms of Use.
		/// </summary>
		/// <param name="termsOfUse">Terms of Use Text.</param>
		[Obsolete]
		void SetTermsOfUse(string termsOfUse);

		/// <summary>
		/// Sets the Eula.
		/// </summary>
		/// <param name="eula">Eula Text.</param>
		[Obsolete]
		void SetEula(string eula);

		/// <summary>
		/// Method called when the application is started.
		/// </summary>
		void OnCreate();

		/// <summary>
		/// Method called right before your AREffectPlatform component is disabled.
		/// </summary>
		void OnDisable();

		/// <summary>
		/// Method called right before the application is terminated.
		/// </summary>
		void OnDestroy();

		/// <summary>
		/// Method called when the Unity surface is created.
		/// </summary>
		void OnSurfaceCreated();

		/// <summary>
		/// Method called when the Unity surface is modified.
		/// </summary>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		void OnSurfaceChanged(int width, int height);

		/// <summary>
		/// Method called when the Unity surface is destroyed.
		/// </summary>
		void OnDestroySurface();

		/// <summary>
		/// Method called periodically right before the AREffectUnity.OnPreUpdate().
		/// </summary>
		void OnPreUpdate();

		/// <summary>
		/// Method called periodically right before the AREffectUnity.OnUpdate().
		/// </summary>
		void OnUpdate();

		/// <summary>
		/// Method called periodically right after the AREffectUnity.OnUpdate().
		/// </summary>
		void OnSync();

		/// <summary>
		/// Method called periodically. Use this method to set up Unity rendering pipeline.
		/// With the effect, called before OnSurfaceStartDraw on the next frame.
		/// </summary>
		void OnStartDraw();

		/// <summary>
		/// Method called periodically. Use this method to set up Unity rendering pipeline.
		/// With the effect, called before OnSurfaceEndDraw on the next frame.
		/// </summary>
		void OnEndDraw();

		/// <summary>
		/// Gets the status of the AREffect process.
		/// </summary>
		/// <param name="ptr">Pointer to receive the status information.</param>
		void GetStatus(IntPtr ptr);

		/// <summary>
		/// Determines whether standard UI is enabled.
		/// </summary>
		/// <returns><c>true</c> if standard UI is enabled; otherwise, <c>false</c>.</returns>
		bool IsStandardUIEnabled();

		/// <summary>
		/// Sets whether standard UI to be enabled.
		/// </summary>
		/// <param name="value">If set to <c>true</c> value.</param>
		void SetStandardUIEnabled(bool value);

		/// <summary>
		/// Sets the hash tag.
		/// </summary>
		/// <param name="hashTag">Hash tag.</param>
		void SetHashTag(string hashTag);

		/// <summary>
		/// Handles the event.
		/// </summary>
		void HandleEvent();

	}
}
