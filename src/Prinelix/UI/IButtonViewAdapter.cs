/*
 * Selectable button adapter with a read-only colour, a programmatic click and select, a Click
 * event passing an object, and a ClearEventSubscribers call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
	public interface IButtonViewAdapter : ISelectableViewAdapter
	{
		Color Color { get; }

		void PerformClick();

		void Select();

		void ClearEventSubscribers();

		event Action< object > Click;
	}
}
