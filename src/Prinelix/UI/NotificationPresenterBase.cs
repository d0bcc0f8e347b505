/*
 * Drives a notification through show and hide coroutines run on MEC. Initialize stores the
 * notification and copies its title and message to the view; Show_Yieldable then runs until the
 * notification is disposed, either by other code or once its Duration has passed in unscaled time.
 * Hide_Yieldable plays the view's close, calls Finish and releases the notification. ForceHide
 * stops both sequences and hides the view at once.
 */
using System.Collections.Generic;
using MEC;
using UnityEngine;
using UnityEngine.Events;

namespace Prinelix.UI
{
	public abstract class NotificationPresenterBase<TNotification, TView> : MonoBehaviour, INotificationPresenter<TNotification>
	where TNotification : NotificationBase
	where TView : NotificationViewAdapterBase
	{
		[SerializeField]
		private TView _view;

		private TNotification _notification;
		
		private CoroutineHandle _showSequence;
		private CoroutineHandle _hideSequence;

		[SerializeField]
		private UnityEvent _show;
		[SerializeField]
		private UnityEvent _hide;

		protected TView View => _view;

		protected TNotification Notification => _notification;

		private void Awake()
		{
			// A missing view is logged and the shared null adapter is cast to TView in its place.
			if (_view == null)
			{
				Debug.LogError($"{GetType()}:: No view component assigned!");
				_view = NullNotificationViewAdapter.Instance as TView;
			}
		}

		private void Start()
		{
			_view.Hide();
		}

		public virtual void Initialize(TNotification notification)
		{
			_notification = notification;
			_view.TitleLabel.Text = _notification.Title;
			_view.MessageLabel.Text = _notification.Message;
		}

		public float Show_Yieldable()
		{
			_showSequence = Timing.RunCoroutine(Show_Sequence());
			return Timing.WaitUntilDone(_showSequence);
		}

		public float Hide_Yieldable()
		{
			_hideSequence = Timing.RunCoroutine(Hide_Sequence());
			return Timing.WaitUntilDone(_hideSequence);
		}

		public void ForceHide()
		{
			Timing.KillCoroutines(_showSequence);
			Timing.KillCoroutines(_hideSequence);
			
			_view.Hide();
		}

		protected IEnumerator<float> Show_Sequence()
		{
			_view.Show();
			_show?.Invoke();

			var duration = _notification.Duration;
			var timer = 0f;
			while (_notification != null && !_notification.Disposed)
			{
				// A Duration of -1 keeps the notification until it is disposed elsewhere; a
				// Duration of 3 disposes it on the first frame past 3 unscaled seconds.
				if (duration != -1f)
				{
					timer += Time.unscaledDeltaTime;
					if (timer > duration) _notification.Dispose();
				}

				yield return 0f;
			}
		}

		protected IEnumerator<float> Hide_Sequence()
		{
			_hide?.Invoke();

			yield return _view.Hide_Coroutine();

			_notification.Finish();
			_notification = null;
		}
	}
}
