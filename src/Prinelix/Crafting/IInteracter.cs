/*
 * Publishes a GetInteractionActions event whose handlers receive an IBase argument.
 */
using System;

namespace Prinelix.Crafting
{
	public interface IInteracter
	{
		event Action<IBase> GetInteractionActions;
	}
}
