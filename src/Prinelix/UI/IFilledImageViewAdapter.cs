/*
 * Image adapter with a settable fill amount, and SmoothFill, which takes a target fill and a
 * speed.
 */
using System;
using UnityEngine;

namespace Prinelix.UI
{
	public interface IFilledImageViewAdapter : IImageViewAdapter
	{
		Single Fill { get; set; }

		void SmoothFill(Single fill, Single speed);
	}
}
