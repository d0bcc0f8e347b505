/*
 * Text input adapter with settable text, Select, and ValueChanged and KeyDown events that share
 * the InputFieldEventHandler delegate.
 */
using System;
using UnityEngine.UI;

namespace Prinelix.UI
{
	public interface IInputFieldViewAdapter : IViewAdapter
	{
		String Text { get; set; }

		void Select();

		event InputFieldEventHandler ValueChanged;
		event InputFieldEventHandler KeyDown;
	}
}
