/*
 * Gives access to a Raycaster and an Interacter, and holds the active IGameInputHandler, which can
 * be swapped through the CurrentHandler setter.
 */
using UnityEngine;

namespace Prinelix.Crafting
{
	public interface IGameInputController
	{
		Raycaster Raycaster { get; }
		Interacter Interacter { get; }
		IGameInputHandler CurrentHandler { get; set; }
	}
}
