/*
 * Forwards the value, normalized value and visibility to a Slider required on the same object, and
 * the name and value text to two labels set in the inspector. Awake routes the slider's changes to
 * OnValueChanged, and OnDestroy removes that listener before the base teardown runs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
	/// <summary>
	/// A slider with TextMesh Pro name and value labels.
	/// </summary>
	[RequireComponent(typeof(Slider))]
	[DisallowMultipleComponent]
	public class TMPSliderViewAdapter : SliderViewAdapterBase<Slider, TMPLabelViewAdapter>
	{
		[SerializeField]
		private TMPLabelViewAdapter _label;

		protected override TMPLabelViewAdapter Label
		{
			get { return _label; }
		}

		[SerializeField]
		private TMPLabelViewAdapter _valueLabel;

		protected override TMPLabelViewAdapter ValueLabel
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

		/// <summary>
		/// Maps onto the slider's min to max range; for example, 0.5 on a 0 to 10 slider sets the
		/// value to 5.
		/// </summary>
		public override float NormalizedValue
		{
			get { return Slider.normalizedValue; }
			set { Slider.normalizedValue = value; }
		}

		public override bool Enabled
		{
			// Toggles the slider's whole GameObject rather than one component, so a disabled
			// slider is hidden.
			get { return Slider.gameObject.activeSelf; }
			set { Slider.gameObject.SetActive(value); }
		}

		private void Awake()
		{
			// Only runtime listeners are cleared, so OnValueChanged is never registered twice.
			Slider.onValueChanged.RemoveAllListeners();
			Slider.onValueChanged.AddListener(OnValueChanged);
		}

		protected override void OnDestroy()
		{
			Slider.onValueChanged.RemoveAllListeners();

			base.OnDestroy();
		}
	}
}
