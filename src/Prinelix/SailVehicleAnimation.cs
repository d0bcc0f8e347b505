using UnityEngine;

namespace Prinelix
{
	/// <summary>
	/// Raises the sail while the vehicle is operated and lowers it when it stops.
	/// </summary>
	public class SailVehicleAnimation : VehicleAnimation<VehicleMovementBase>
	{
		[SerializeField]
		private Animation _animation;

		[SerializeField]
		private AnimationClip _raiseClip;

		[SerializeField]
		private AnimationClip _lowerClip;

		protected override void VehicleMovement_Operated(bool active)
		{
			base.VehicleMovement_Operated(active);

			PlaySailAnimation(active);
		}

		public void PlaySailAnimation(bool raised)
		{
			_animation.Play(raised ? _raiseClip.name : _lowerClip.name);
		}
	}
}
