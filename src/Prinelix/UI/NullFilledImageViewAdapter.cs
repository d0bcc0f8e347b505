/*
 * Null filled image adapter whose colour, sprite and fill are plain stored values.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public class NullFilledImageViewAdapter : NullViewAdapter<NullFilledImageViewAdapter>, IFilledImageViewAdapter
	{
		public Color  Color  { get; set; }
		public Sprite Sprite { get; set; }
		
		public float Fill { get; set; }
		/// <summary>
		/// Does nothing, so Fill keeps its current value.
		/// </summary>
		public void SmoothFill(float fill, float speed) { }
	}
}
