using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.Language
{
	/// <summary>
	/// Asset holding the glyph sets of the known controllers, looked up by hardware guid.
	/// </summary>
	public class ControllerGlyphs : ScriptableObject
	{
		[SerializeField]
		private List<ControllerGlyphSet> _glyphSets = new List<ControllerGlyphSet>();

		/// <summary>
		/// The sprite text for an element of the controller with the given hardware guid, or null
		/// when that controller or element has no glyph.
		/// </summary>
		public string GetGlyph_RichText(Guid hardwareGuid, int elementId)
		{
			ControllerGlyphSet glyphSet = _glyphSets.Find(s => s.Guid == hardwareGuid);
			if(glyphSet == null)
			{
				return null;
			}

			ElementGlyphMap glyphMap = glyphSet.ElementGlyphMaps.Find(m => m.ElementId == elementId);
			if(glyphMap == null)
			{
				return null;
			}

			return glyphMap.SpriteText;
		}
	}
}
