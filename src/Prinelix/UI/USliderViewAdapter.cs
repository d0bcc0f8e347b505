/*
 * Adapts a Unity Slider to the slider view base. Value and normalized value go straight to the
 * slider, text goes to two labels set in the inspector, and Enabled maps to the slider
 * GameObject's active state. Awake wires the slider's change event to OnValueChanged, and
 * OnDestroy removes it.
 */
using Prinelix.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
	[RequireComponent(typeof(Slider))]
	[DisallowMultipleComponent]
	public class USliderViewAdapter : SliderViewAdapterBase<Slider, ULabelViewAdapter>
	{
		[SerializeField]
		private ULabelViewAdapter _label;

		protected override ULabelViewAdapter Label
		{
			get { return _label; }
		}

		[SerializeField]
		private ULabelViewAdapter _valueLabel;

		protected override ULabelViewAdapter ValueLabel
		{
			get { return _valueLabel; }
		}

		public override string Text
		{
			get { return _label.Text; }
			set { _label.Text = value; }
		}

		public override string ValueText
		{
			get { return _valueLabel.Text; }
			set { _valueLabel.Text = value; }
		}

		public override float Value
		{
			get { return Slider.value; }
			set { Slider.value = value; }
		}

		public override float NormalizedValue
		{
			get { return Slider.normalizedValue; }
			set { Slider.normalizedValue = value; }
		}

		public override bool Enabled
		{
			get { return Slider.gameObject.activeSelf; }
			// Disabling deactivates the slider's whole GameObject, not just the component.
			set { Slider.gameObject.SetActive(value); }
		}

		private void Awake()
		{
			// Existing listeners are removed first so OnValueChanged ends up as the only one.
			Slider.onValueChanged.RemoveAllListeners();
			Slider.onValueChanged.AddListener(OnValueChanged);
		}

		protected override void OnDestroy()
		{
			Slider.onValueChanged.RemoveAllListeners();
			Slider.onValueChanged = null;

			base.OnDestroy();
		}
	}
}
