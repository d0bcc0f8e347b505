/*
 * Fallback handler used when no platform handler exists: each call logs an error and returns the
 * text unchanged.
 */
using Prinelix;
using UnityEngine;

namespace Prinelix.Language
{
	/// <summary>
	/// Default null implementation.
	/// </summary>
	public class NullPlatformLocalizationHandler : NullObject<NullPlatformLocalizationHandler>, IPlatformLocalizationHandler
	{
		public NullPlatformLocalizationHandler()
		{
		}
 
		public string SubstituteControllerGlyphs(string text, int playerId, params int[] actions)
		{
			Debug.LogError("NullPlatformLocalizationHandler:: No localization.");

			return text;
		}
	}
}
