using System;
using System.Collections.Generic;

namespace Prinelix.Events
{
	/// <summary>
	/// Global event bus: listeners subscribe by event type and are called when an event of that
	/// type is raised.
	/// </summary>
	public static class EventManager
	{
		public delegate void EventDelegate<T>(T e) where T : IEvent;

		private static readonly Dictionary<Type, Delegate> _listeners = new Dictionary<Type, Delegate>();

		public static void AddListener<T>(EventDelegate<T> listener) where T : IEvent
		{
			Delegate existing;
			_listeners.TryGetValue(typeof(T), out existing);
			// A listener is held once, however often it subscribes.
			_listeners[typeof(T)] = Delegate.Combine(Delegate.Remove(existing, listener), listener);
		}

		public static void RemoveListener<T>(EventDelegate<T> listener) where T : IEvent
		{
			Delegate existing;
			if (_listeners.TryGetValue(typeof(T), out existing))
			{
				var remaining = Delegate.Remove(existing, listener);
				if (remaining == null)
					_listeners.Remove(typeof(T));
				else
					_listeners[typeof(T)] = remaining;
			}
		}

		public static void RaiseEvent<T>(T e) where T : IEvent
		{
			Delegate listeners;
			if (_listeners.TryGetValue(typeof(T), out listeners))
				((EventDelegate<T>)listeners).Invoke(e);
		}
	}
}
