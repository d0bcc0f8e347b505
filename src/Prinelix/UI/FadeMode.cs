namespace Prinelix.UI
{
	/// <summary>
	/// Solid is fully faded. Custom allows partial control.
	/// </summary>
	public enum FadeMode
	{
		/// <summary>
		/// Screen is fully faded.
		/// </summary>
		Solid,
		/// <summary>
		/// Solid fading can be controlled.
		/// </summary>
		Custom,
	}
}
