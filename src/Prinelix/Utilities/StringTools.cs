using System.Globalization;
using UnityEngine;

namespace Prinelix.Utilities
{
	public static class StringTools
	{
		/// <summary>   Sets the truncate length. </summary>
		/// <param name="length">   The length. </param>
		public static void SetTruncateLength(int length)
		{
			// Static and shared, so this changes truncation for every later caller.
			StringTools.MAX_LENGTH = length;
		}
		public static int MAX_LENGTH = 500;

		/// <summary> Truncate the string if it is too long. </summary>
		public static string Truncate(this string input)
		{
			if (string.IsNullOrEmpty(input))
				return string.Empty;

			// Longer input keeps MAX_LENGTH characters plus "\n...": 600 characters at 500 give
			// 504.
			if (input.Length > MAX_LENGTH)
				return input.Substring(0, MAX_LENGTH) + "\n...";

			return input;
		}

		/// <summary>   String extension method that converts this object to a title. </summary>
		/// <param name="s">   The string to act on. </param>
		/// <returns>   The given data converted to a string. </returns>
		public static string ToTitleCase( this string s )
		{
			// Lowering first matters because ToTitleCase leaves all-caps words unchanged; "HELLO
			// WORLD" becomes "Hello World".
			return CultureInfo.InvariantCulture.TextInfo.ToTitleCase( s.ToLower() );
		}

		/// <summary>   A string extension method that replaces the first. </summary>
		/// <param name="str">   The string to act on. </param>
		/// <param name="oldValue">   The old string to replace. </param>
		/// <param name="newValue">   The new string value. </param>
		/// <returns>   A string. </returns>
		public static string ReplaceFirst(this string str, string oldValue, string newValue)
		{
			if (string.IsNullOrEmpty(str))
				return string.Empty;

			if (string.IsNullOrEmpty(oldValue))
				return str;

			// A null newValue behaves as empty, so the first match is deleted.
			if (string.IsNullOrEmpty(newValue))
				newValue = string.Empty;

			// Case-sensitive; "a-b-c" with "-" replaced by "+" gives "a+b-c".
			int index = str.IndexOf(oldValue, System.StringComparison.InvariantCulture);
			if (index < 0)
				return str;
			return str.Remove(index, oldValue.Length).Insert(index, newValue);
		}
	}
}
