/*
 * Accepts or rejects a single Unity RaycastHit through the Boolean returned by Validate.
 */
using System;
using UnityEngine;

namespace Prinelix.Crafting
{
	public interface IRaycastFilter
	{
		Boolean Validate( RaycastHit hit );
	}
}
