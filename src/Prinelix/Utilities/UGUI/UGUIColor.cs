/*
 * Shared opaque text colours (alpha 255) for UI text.
 */
using UnityEngine;

namespace Prinelix.Utilities.UGUI
{
	public static class UGUIColor
	{
		public static readonly Color32
			TEXT_RED = new Color32(149, 48, 25, 255),
			TEXT_NORMAL = new Color32(190, 190, 180, 255)
		;

	}
}
