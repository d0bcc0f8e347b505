/*
 * Recolors an Image whenever its slider's value changes, blending between neighbouring entries in
 * colors.
 */
using UnityEngine;
using UnityEngine.UI;

namespace uTools
{
	[AddComponentMenu("uTools/Tween/Slider Colors(uTools)")]
	public class uSliderColors : MonoBehaviour
	{
		public Image target;
		public Color[] colors = new Color[] { Color.red, Color.yellow, Color.green };
		private Slider mSlider;

		void Start()
		{
			mSlider = GetComponent<Slider>();

			if (mSlider == null)
			{
				Debug.LogError(" 'uSliderColors' can't find 'Slider'.");
				return;
			}


			if (target == null)
			{
				this.target = mSlider.GetComponentInChildren<Image>();
			}

			mSlider.onValueChanged.AddListener(OnValueChanged);
			// Applies the current value once, so the color is right before any change happens.
			this.OnValueChanged(mSlider.value);
		}

		public void OnValueChanged(float value)
		{
			// With three colors, a value of 0.75 gives v = 1.5 and n = 1, which is halfway from
			// colors[1] to colors[2]. A value of 1 gives n = 2, which is the last color.
			float v = value * (colors.Length - 1);
			int n = Mathf.FloorToInt(v);
			Color newColor = colors[0];
			if (n + 1 < colors.Length)
			{
				newColor = Color.Lerp(colors[n], colors[n + 1], v - n);
			}
			else if (n < colors.Length)
			{
				newColor = colors[n];
			}

			target.color = newColor;
		}
	}
}
