/*
 * Text label adapter with settable text and colour.
 */
using System;
using UnityEngine;

namespace Prinelix.UI
{
	public interface ILabelViewAdapter : IViewAdapter
	{
		String Text { get; set; }
		Color Color { get; set; }
	}
}
