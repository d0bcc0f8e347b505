using UnityEngine;

namespace Prinelix.UI
{
	/// <summary>
	/// A slider option: the value label follows the value, and the tooltip is set in the inspector.
	/// </summary>
	public class TMPOptionSliderViewAdapter : TMPSliderViewAdapter, IOptionSliderViewAdapter
	{
		[SerializeField]
		private string _tooltip = string.Empty;

		public string GetTooltip()
		{
			return _tooltip;
		}

		/// <summary>
		/// Shows the current value in the value label, e.g. 0.5 as "0.5".
		/// </summary>
		public void Refresh()
		{
			ValueText = string.Format("{0:f1}", Value);
		}

		protected override void OnValueChanged(float value)
		{
			Refresh();

			base.OnValueChanged(value);
		}
	}
}
