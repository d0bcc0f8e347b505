using UnityEngine;

namespace Prinelix.Developer
{
	/// <summary>
	/// Shows the average frame rate over a fixed interval, colour-coded, in a UI Text. It starts
	/// disabled and is switched on through Enable.
	/// </summary>
	public class FPSCounter : Singleton<FPSCounter>
	{
		[SerializeField]
		UnityEngine.UI.Text _text;

        [SerializeField]
        private float _updateInterval = 0.5f;

		float _accum; // FPS accumulated over the interval
		int _frames; // Frames drawn over the interval
		float _timeleft; // Left time for current interval

		// Unity Callbacks -----------------------------------------------------
        
		private void Start()
		{
			_timeleft = _updateInterval;
			// Hides the text and stops Update until the counter is enabled.
			Enable(false);
		}

		// API -----------------------------------------------------------------

		public static void Enable(bool value)
		{
			if (!Instance)
				return;

			// Static entry point, so callers don't have to check that the singleton exists.
			Instance.Enable_(value);
		}

		// Helpers -------------------------------------------------------------

		protected void Enable_(bool value)
		{
			_text.enabled = value;
			// Disabling the component stops Update, so no counting happens while it is hidden.
			this.enabled = value;
		}

		// Update is called once per frame
		private void Update()
		{
			_timeleft -= Time.deltaTime;
			// Each frame adds its instant rate, scaled by timeScale, and the average is taken over
			// the frames. For example, frames of 0.02 s at scale 1 add 50 each, which averages to
			// 50 FPS.
			_accum += Time.timeScale / Time.deltaTime;
			++_frames;
			// Interval ended - update GUI text and start new interval
			if (_timeleft <= 0.0)
			{
				// display two fractional digits (f2 format)
				float fps = _accum / _frames;
                string color = string.Empty;
                // Above 30 is green, below 10 is red, and 10 to 30 inclusive is amber.
                if (fps > 30.0f)
				{
					color = "<color=#42FF00>";
				}
				else
				{
					if (fps < 10.0f)
					{
						color = "<color=#FF0000>";
					}
					else
					{
						color = "<color=#CCAA00>";
					}
				}

                _timeleft = _updateInterval;
				_accum = 0;
				_frames = 0;

                string text = string.Format("{0}{1:F2} FPS</color>", color, fps);
                _text.text = text;
            }
		}
	}
}
