/*
 * Option button whose IOptionElementData entries come from Initialize. The selection can be read
 * as an element and can be set by index or by text. SelectionChanged passes the button itself to
 * its handlers.
 */
using System;
using System.Collections.Generic;

namespace Prinelix.UI
{
	public interface IOptionButtonViewAdapter : IOptionWidgetViewAdapter, IButtonViewAdapter
	{
		IReadOnlyList< IOptionElementData > Elements { get; }

		IOptionElementData SelectedElement { get; }

		Int32 SelectedIndex { get; set; }

		String SelectedText { get; set; }

		void Initialize( IEnumerable< IOptionElementData > items );

		event Action< IOptionButtonViewAdapter > SelectionChanged;
	}
}
