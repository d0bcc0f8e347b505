/*
 * Takes text, a player id and action ids, and returns the text with controller glyphs substituted.
 */
using System;

namespace Prinelix.Language
{
	public interface IPlatformLocalizationHandler
	{
		String SubstituteControllerGlyphs( String text, Int32 playerId, params Int32[] actions );
	}
}
