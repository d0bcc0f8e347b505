/*
 * Supplies IGameAction objects as an IEnumerable, so an implementation may produce them lazily.
 */
using System.Collections;
using System.Collections.Generic;

namespace Prinelix.Crafting
{
	public interface IGameActionProvider
	{
		IEnumerable< IGameAction > GetGameActions();
	}
}
