/*
 * Projectile contract with a movement component, a BaseObjectProxy and settable health points,
 * plus Reset and Pierce, which takes a ProjectileHit.
 */
using System;
using UnityEngine;

namespace Prinelix.Crafting
{
	public interface IProjectile
	{
		ProjectileMovement ProjectileMovement { get; }
		BaseObjectProxy Proxy { get; }
		Single HealthPoints { get; set; }

		void Reset();
		void Pierce( ProjectileHit args );
	}
}
