namespace Prinelix.Utilities.UGUI
{
	/// <summary>
	/// Color is hex without '#', e.g. "FF0000" gives &lt;color=#FF0000&gt;text&lt;/color&gt;.
	/// </summary>
	public static class UGUITools
	{
		/// <summary> Format the string with a color </summary>
		public static string FormatColor( this string text, string color )
			=> string.Format( "<color=#{0}>{1}</color>", color, text );
	}
}
