/*
 * Tints a slider's fill image by blending between neighbouring entries of a color list at the
 * slider's normalized value.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class SliderColors : MonoBehaviour
{
	[SerializeField]
	Color[] colors;

	[SerializeField]
	Image _fillSprite;

    Slider _slider;

	void Start()
	{
		_slider = GetComponent<Slider>();
		Update();
	}

	// Update is called once per frame
	void Update()
	{
		var normalValue = _slider.normalizedValue;

		// For example, 3 colors and value 0.75 give 1.5, floor 1, and a half blend of colors[1]
		// and colors[2]; value 1 gives 2 and uses colors[2]. colors needs at least one entry.
		normalValue *= colors.Length - 1;

		var floor = Mathf.FloorToInt(normalValue);

		Color color = colors[0];
		if (floor >= 0)
		{
			if (floor + 1 < colors.Length)
			{
				var fraction = normalValue - floor;
				color = Color.Lerp(colors[floor], colors[floor + 1], fraction);
			}
			else
			{
				if (floor < colors.Length)
				{
					color = colors[floor];
				}
				else
				{
					color = colors[colors.Length - 1];
				}
			}
		}

		_fillSprite.color = color;
	}
}
