/*
 * Flashes an image's grey level while a slider is at or below a threshold, and stops when the
 * slider rises above it or the watch view hides.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Flasher : MonoBehaviour
{
	[SerializeField]
	Prinelix.UI.WatchViewAdapterBase _watchView;

	[SerializeField]
	Prinelix.UI.USliderViewAdapter _slider;

	[SerializeField]
	Prinelix.UI.UImageViewAdapter _image;

	[SerializeField]
	float _threshold;

	/// <summary>
	/// Set while the ping-pong tween runs, so repeated low slider values start only one tween.
	/// </summary>
	bool _flashing;

	void Awake()
	{
		_watchView.HideView += Watch_Hide;
		_slider.ValueChanged += Slider_ValueChanged;
    }

    private void OnDestroy()
    {
		if (_watchView != null)
			_watchView.HideView -= Watch_Hide;

		if (_slider != null)
			_slider.ValueChanged -= Slider_ValueChanged;
    }

    void Watch_Hide()
	{
		Stop();
	}

	void Slider_ValueChanged(float value)
	{
		if (value <= _threshold && !_flashing)
		{
			// Tweens the grey level from 1 to 0.5 over 0.7 seconds and back, looping, with alpha
			// kept at 1.
			LeanTween.value(gameObject, (float val) =>
			{
				_image.Color = new Color(val, val, val, 1f);
			}, 1f, 0.5f, 0.7f).setLoopPingPong();

			_flashing = true;
		}
		else if (value > _threshold && _flashing)
			Stop();
	}

	public void Stop()
	{
		// Cancels every LeanTween on this GameObject before the image is set back to white.
		LeanTween.cancel(gameObject);
		_image.Color = Color.white;
		_flashing = false;
	}
}
