/*
 * Wraps a canvas group's transform, interactable flag and alpha for UI code.
 */
using System;
using UnityEngine;

namespace Prinelix.UI
{
	public interface ICanvasGroupViewAdapter
	{
		Transform transform { get; }

		Boolean Interactable { get; set; }

		Single Alpha { get; set; }
	}
}
