/*
 * Abstract contract shared by concrete notifications and decorators. It covers display data,
 * routing by player id, queueing hints (priority, duration, surviving suspension), a disposed
 * flag, publishing through Raise and completion through Finish and the Finished event. Dispose
 * only sets Disposed; the presenter queue skips disposed notifications when it dequeues them.
 */
using System;

namespace Prinelix.UI
{
	[Serializable]
	public abstract class NotificationBase
	{
		public abstract NotificationPriority Priority { get; set; }
		public abstract float Duration { get; set; }
		public abstract int PlayerId { get; set; }
		public abstract string Title { get; }
		public abstract string Message { get; }
		public abstract bool SurviveSuspension { get; set; }
		public abstract bool Disposed { get; set; }
		
		public abstract void Raise();
		public abstract void Finish();
		
		public abstract event Action<NotificationBase> Finished;
		
		protected NotificationBase()
		{
		}

		public void Dispose()
		{
			Disposed = true;
		}
	}
}
