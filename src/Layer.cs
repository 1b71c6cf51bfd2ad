namespace PeldeLio.AREffect.Theme.Unity
{
	/// <summary>
	/// The Unity layers that an effector switches its objects between.
	/// </summary>
	public enum Layer
	{
		/// <summary>
		/// Drawn by the camera.
		/// </summary>
		DISPLAY = 8,

		/// <summary>
		/// Not drawn.
		/// </summary>
		HIDDEN = 9
	}
}
