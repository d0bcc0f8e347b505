using UnityEngine.UI;

namespace Prinelix.UI
{
	/// <summary>
	/// Adapter over a slider on the same GameObject with a name label and a value label. A change
	/// of the slider's value goes out through ValueChanged once the subclass wires OnValueChanged.
	/// </summary>
	public abstract class SliderViewAdapterBase<TSlider, TLabel> : SelectableViewAdapterBase<TSlider>, ISliderViewAdapter
		where TSlider : Slider
		where TLabel : ILabelViewAdapter
	{
		public event FloatEventHandler ValueChanged;

		protected TSlider Slider
		{
			get { return Selectable; }
		}

		protected abstract TLabel Label { get; }
		protected abstract TLabel ValueLabel { get; }

		public abstract string Text { get; set; }
		public abstract string ValueText { get; set; }
		public abstract float Value { get; set; }
		/// <summary>
		/// The value mapped to 0..1 over the slider's range.
		/// </summary>
		public abstract float NormalizedValue { get; set; }

		public override bool Interactable
		{
			get { return Slider.interactable; }
			set { Slider.interactable = value; }
		}

		public override TSlider GetUnderlyingElement()
		{
			return Slider;
		}

		protected virtual void OnValueChanged(float value)
		{
			if (ValueChanged == null) { return; }

			ValueChanged(value);
		}

		/// <summary>
		/// Drops the ValueChanged subscribers along with the selection ones.
		/// </summary>
		public override void ClearEventSubscribers()
		{
			ValueChanged = null;

			base.ClearEventSubscribers();
		}
	}
}
