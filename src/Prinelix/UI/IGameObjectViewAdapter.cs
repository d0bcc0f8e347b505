/*
 * Exposes a single settable Active flag for a UI object.
 */
using System;
using UnityEngine;

namespace Prinelix.UI
{
	public interface IGameObjectViewAdapter
	{
		Boolean Active { get; set; }
	}
}
