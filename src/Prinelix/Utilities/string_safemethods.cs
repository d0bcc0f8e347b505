/*
 * Wraps string.Format so that a bad format string is logged as an error and returned unformatted,
 * without throwing.
 */
using System;
using UnityEngine;

namespace Prinelix.Utilities
{
	public static class string_safemethods
	{
		/// <summary> Format a string </summary>
		public static string Format( this string str, params object[] args )
		{
			try
			{
				return string.Format( str, args );
			}
			catch( FormatException e )
			{
				Debug.LogError( string.Format( "Invalid string format '{0}'\n\n{1}", str, e.Message) );
				return str;
			}
		}
	}
}
