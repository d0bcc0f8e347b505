/*
 * Generic queue that shows notifications of one type one at a time through a single presenter,
 * created from a prefab under the view's container. Start subscribes to the typed new-notification
 * event and to freeze events. Incoming notifications meant for this presenter's player are
 * filtered by suspension and priority, queued, and drained by a MEC coroutine that initializes the
 * presenter and waits for its show and then its hide. Freezing kills the coroutine and force-hides
 * the current notification; resuming starts draining again. _notifying, _suspended and
 * _currentNotification together decide whether a new item starts the coroutine.
 */
using System.Collections.Generic;
using Prinelix.Events;
using Prinelix.Utilities;
using MEC;
using UnityEngine;

namespace Prinelix.UI
{
	public abstract class NotificationsPresenterBase<TNotification, TNotificationEvent, TNotificationPresenter> : ControllerBase, INeedPlayerComponent
		where TNotification : NotificationBase
		where TNotificationEvent : NewNotificationEvent<TNotification>
		where TNotificationPresenter : MonoBehaviour, INotificationPresenter<TNotification>
	{
		[SerializeField]
		private NotificationsViewAdapterBase _view;
		[SerializeField]
		private TNotificationPresenter _notificationPrefab;

		/// <summary>
		/// First-in first-out. An Immediate notification is appended behind anything already
		/// waiting; it does not jump the queue.
		/// </summary>
		private readonly Queue<TNotification> _notifications = new Queue<TNotification>();

		private TNotificationPresenter _notificationPresenter;
		private CoroutineHandle _notifyingSequence;
		private TNotification _currentNotification;
		/// <summary>
		/// True only while Notify_Sequence runs, which keeps Notify from starting a second
		/// sequence.
		/// </summary>
		private bool _notifying;
		private bool _suspended;
		private IPlayer _player;
		
		protected NotificationsPresenterBase()
		{
		}

		public IPlayer Player
		{
			get
			{
				return _player;
			}
		}

		public void SetPlayer(IPlayer player)
		{
			_player = player;
		}

		private void Start()
		{
			// SetView must run before CreateNotificationPresenter, because the presenter is
			// parented under the view's container.
			SetView(_view);
			
			CreateNotificationPresenter();
			
			EventManager.AddListener<TNotificationEvent>(EventManager_NewNotificationEvent);
			EventManager.AddListener<FreezeNotificationsEvent>(EventManager_FreezeNotifications);
		}
		
		/// <summary>
		/// Keeps the view only if it is a NotificationsViewAdapterBase; otherwise it logs and uses
		/// the shared null view, so _view is never null afterwards.
		/// </summary>
		public override void SetView(ViewAdapterBase view)
		{
			_view = view as NotificationsViewAdapterBase;
			if (_view == null)
			{
				Debug.LogError($"{GetType()}:: No view component assigned!");
				_view = NullNotificationsViewAdapter.Instance;
			}
		}

		/// <summary>
		/// Removes the same two handlers Start added, so the event manager stops calling into a
		/// destroyed component.
		/// </summary>
		private void OnDestroy()
		{
			EventManager.RemoveListener<TNotificationEvent>(EventManager_NewNotificationEvent);
			EventManager.RemoveListener<FreezeNotificationsEvent>(EventManager_FreezeNotifications);
		}
		
		/// <summary>
		/// The guard means a presenter is instantiated at most once per component.
		/// </summary>
		private void CreateNotificationPresenter()
		{
			if (_notificationPresenter != null)
			{
				return;
			}

			_notificationPresenter = Instantiate(_notificationPrefab);
			_notificationPresenter.transform.SetParent(_view.NotificationsContainer.Transform, false);
		}
		
		private void EventManager_NewNotificationEvent(TNotificationEvent e)
		{
			// With no player or a destroyed one, only notifications whose PlayerId is 0 pass. For
			// example, a presenter for player 2 ignores a notification left at the default
			// PlayerId 0.
			var playerId = !_player.IsNullOrDestroyed() ? _player.Id : 0;
			if (e.Notification.PlayerId != playerId)
			{
				return;
			}

			NewNotification(e.Notification);
		}
		
		private void EventManager_FreezeNotifications(FreezeNotificationsEvent e)
		{
			if (e.Freeze)
			{
				SuspendNotifications();
				return;
			}

			ResumeNotifications ();
		}

		public void NewNotification(TNotification notification)
		{
			// If we're in 'suspended' mode, but this isn't a notification that should survive suspended, we don't queue it.
			if (_suspended && !notification.SurviveSuspension)
			{
				return;
			}

			// If we're currently in 'suspended mode OR we are Notifying already, then if this notification has no priority, we don't queue it.
			if ((_suspended || _currentNotification != null) && notification.Priority == NotificationPriority.None)
			{
				return;
			}

			// Otherwise, if we got here then were supposed to queue this notification, but also check if it's immediate, and if so
			// dispose the current one before queueing the new one so it kills the current one.
			if (_currentNotification != null && notification.Priority == NotificationPriority.Immediate)
			{
				_currentNotification.Dispose();
				_notifications.Enqueue(notification);
				// No Notify call is needed here: a non-null current notification means
				// Notify_Sequence is running and will dequeue this one.
				return;
			}

			// Otherwise, just enqueue a normal prioritized notification.
			_notifications.Enqueue(notification);
			Notify();
		}

		/// <summary>
		/// The interrupted notification is dropped, not requeued. Clearing _notifying lets Notify
		/// start a fresh sequence on resume, and queued items stay in place.
		/// </summary>
		private void SuspendNotifications()
		{
			_suspended = true;
			Timing.KillCoroutines(_notifyingSequence);
			if (_currentNotification != null)
			{
				_currentNotification = null;
				_notificationPresenter.ForceHide();
			}
			_notifying = false;
		}
		
		/// <summary>
		/// Also reachable directly because it is public. It restarts draining of whatever is
		/// queued, including notifications that were allowed in during suspension.
		/// </summary>
		public void ResumeNotifications()
		{
			_suspended = false;
			Notify();
		}
		
		/// <summary>
		/// Every start of draining goes through this check, so at most one sequence runs at a time
		/// and nothing starts while suspended or with an empty queue.
		/// </summary>
		private void Notify()
		{
			if (_notifications.Count > 0 && !_notifying && !_suspended)
			{
				_notifyingSequence = Timing.RunCoroutine(Notify_Sequence());
			}
		}

		private IEnumerator<float> Notify_Sequence()
		{
			_notifying = true;
			
			while (_notifications.Count > 0)
			{
				_currentNotification = _notifications.Dequeue();
				// Disposed items cost one frame each; for example, two disposed items followed by
				// a live one delay the live one by two frames.
				if (_currentNotification.Disposed)
				{
					yield return 0;
					continue;
				}
				
				_notificationPresenter.Initialize(_currentNotification);
				// Yielding the presenter's yieldables waits for its show and then its hide to
				// finish before the next dequeue.
				yield return _notificationPresenter.Show_Yieldable();
				yield return _notificationPresenter.Hide_Yieldable();
			}

			// Resetting both here lets the next NewNotification start a new sequence through
			// Notify.
			_currentNotification = null;
			_notifying = false;
		}
	}
}
