/*
 * Fishing HUD: callers push normalized reel and endurance values into two sliders and toggle the
 * panel's visibility. The inherited SetView is left empty.
 */
using Prinelix;
using Prinelix.UI;
using UnityEngine;

namespace Prinelix.UI
{
	public class FishingRodHud : ControllerBase
	{
		[SerializeField]
		private GameObjectViewAdapter _panel;

		[SerializeField]
		private TMPSliderViewAdapter _reelSlider;

		[SerializeField]
		private TMPSliderViewAdapter _enduranceSlider;

		public IGameObjectViewAdapter Panel
		{
			get
			{
				return this._panel;
			}
		}

		public override void SetView(ViewAdapterBase view)
		{
		}

		public void UpdateReelValue(float value)
		{
			this._reelSlider.NormalizedValue = value;
		}

		public void UpdateEnduranceValue(float value)
		{
			this._enduranceSlider.NormalizedValue = value;
		}

		/// <summary>
		/// Show and Hide write Active only when it differs, so repeating the same flag leaves the
		/// panel untouched.
		/// </summary>
		public void UpdateReelShow(bool show)
		{
			if (show)
			{
				this.Show();
			}
			else if (!show)
			{
				this.Hide();
			}
		}

		private void Show()
		{
			if (!this._panel.Active)
			{
				this._panel.Active = true;
			}
		}

		private void Hide()
		{
			if (this._panel.Active)
			{
				this._panel.Active = false;
			}
		}
	}
}
