/*
 * A do-nothing image adapter whose colour and sprite are plain stored values.
 */
using UnityEngine;

public class NullImageViewAdapter : Prinelix.UI.NullViewAdapter<NullImageViewAdapter>, Prinelix.UI.IImageViewAdapter
{
	public UnityEngine.Color  Color  { get; set; }
	public UnityEngine.Sprite Sprite { get; set; }
}
