/*
 * Null label adapter that stores text and colour as plain values.
 */
namespace Prinelix.UI
{
	using UnityEngine;

	public class NullLabelViewAdapter : NullViewAdapter<NullLabelViewAdapter>, ILabelViewAdapter
	{
		public string Text  { get; set; }
		public Color  Color { get; set; }
	}
}
