using System;

namespace Prinelix.UI
{
	/// <summary>
	/// The in modifier makes this contravariant, so a presenter for NotificationBase can stand in
	/// for a presenter of a derived notification type.
	/// </summary>
	public interface INotificationPresenter< in TNotification > where TNotification : NotificationBase
	{
		/// <summary>
		/// Prepares the presenter with the appropriate view references.
		/// </summary>
		void Initialize( TNotification notification );

		/// <summary>
		/// Display the UI through an animation player, returning the length of the animation. This animation is 
		/// moved to a separate coroutine and acts the same as a yield return. The animation executes concurrently with the code after this call.
		/// This method should execute setup animations.
		/// </summary>
		Single Show_Yieldable();

		/// <summary>
		/// Hide the UI through an animation player, returning the length of the animation. This animation is
		/// moved to a separate coroutine and acts the same as a yield return. The animation executes concurrently with the code after this call.
		/// This method should execute teardown animations.
		/// </summary>
		Single Hide_Yieldable();

		/// <summary>
		/// Force the presenter to disable itself as soon as possible.
		/// </summary>
		void ForceHide();
	}
}
