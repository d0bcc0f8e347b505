using System;

namespace Prinelix.UI
{
	/// <summary>
	/// A button with a settable label text.
	/// </summary>
	public interface ILabelButtonViewAdapter : IButtonViewAdapter
	{
		String Text { get; set; }
	}
}
