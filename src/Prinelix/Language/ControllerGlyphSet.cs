using System;
using System.Collections.Generic;
using UnityEngine;

/** They define the characteristics of a a group of controller glyphs
 *  eg: PlayStation style glyphs, Xbox style glyphs, Keyboard glyphs etc
 */
namespace Prinelix.Language
{
	/// <summary>
	/// Serialized so that glyph sets can be edited and saved as data.
	/// </summary>
	[Serializable]
	public class ControllerGlyphSet
	{
		public string Name;
		public Guid Guid;
		/// <summary>
		/// One entry for each controller element this set can show.
		/// </summary>
		public List<ElementGlyphMap> ElementGlyphMaps = new List<ElementGlyphMap>();
	}

	/** This class associates an element ID to a UI.Text sprite string
	*/
	[Serializable]
	public class ElementGlyphMap
	{
		public string ElementName;
		public int ElementId;
		/// <summary>
		/// Text inserted into UI text to show the sprite for ElementId.
		/// </summary>
		public string SpriteText;
	}
}
