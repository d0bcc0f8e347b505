/*
 * A foundation piece whose Placing and Place simply defer to the foundation base behaviour.
 */
using UnityEngine;

namespace Prinelix.Crafting
{
	public class Construction_STEPS : Construction_FOUNDATION, IHaveAttribute
	{
		public override bool Placing(Transform ghost, PrinelixRay ray, float yRotation)
		{
			bool num = base.Placing(ghost, ray, yRotation);
			return num;
		}

		public override void Place()
		{
			base.Place();
		}
	}
}
