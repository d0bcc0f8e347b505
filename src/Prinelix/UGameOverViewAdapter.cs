/*
 * Implements the game-over view over a serialized panel and two TMP labels. In Awake it hands
 * itself to its presenter, so the presenter has a view before its Start hides it.
 */
using Prinelix;
using Prinelix.UI;
using UnityEngine;

namespace Prinelix
{
	public class UGameOverViewAdapter : ViewAdapterBase, IGameOverView, IViewAdapter
	{
		[SerializeField]
		private GameOverPresenter _presenter;

		[SerializeField]
		private GameObject _gameOverPanel;

		[SerializeField]
		private TMPLabelViewAdapter _causeOfDeathLabel;

		[SerializeField]
		private TMPLabelViewAdapter _daysSurvivedLabel;

		public ILabelViewAdapter CauseOfDeathLabel
		{
			get
			{
				return this._causeOfDeathLabel;
			}
		}

		public ILabelViewAdapter DaysSurvivedLabel
		{
			get
			{
				return this._daysSurvivedLabel;
			}
		}

		private void Awake()
		{
			if ((object)this._presenter != null)
			{
				this._presenter.Initialize(this);
			}
		}

		/// <summary>
		/// Show and Hide act only when the panel's state changes, so the base call runs once per
		/// transition and repeated calls do nothing.
		/// </summary>
		public override void Show()
		{
			if (!this._gameOverPanel.activeSelf)
			{
				this._gameOverPanel.SetActive(true);
				base.Show();
			}
		}

		public override void Hide()
		{
			if (this._gameOverPanel.activeSelf)
			{
				this._gameOverPanel.SetActive(false);
				base.Hide();
			}
		}
	}
}
