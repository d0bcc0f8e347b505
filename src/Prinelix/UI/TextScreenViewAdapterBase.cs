namespace Prinelix.UI
{
	/// <summary>
	/// A full screen of text, such as the loading screen shown before a scene loads.
	/// </summary>
	public abstract class TextScreenViewAdapterBase : ViewAdapterBase
	{
		/// <summary>
		/// The header is a localization term.
		/// </summary>
		public abstract void SetHeaderText(string text);
	}
}
