/*
 * Button adapter extended with a settable button type, info value and text.
 */
using System;

namespace Prinelix.UI
{
	public interface IInputFieldButtonViewAdapter : IButtonViewAdapter
	{
		InputFieldButtonType Type { get; set; }
		InputFieldButtonInfo Info { get; set; }
		String Text { get; set; }
	}
}
