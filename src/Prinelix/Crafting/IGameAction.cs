/*
 * Describes one action: text for what the player must do, a required element id, text for the
 * result, and DoAction, which applies it to an IBase.
 */
using System;

namespace Prinelix.Crafting
{
	public interface IGameAction
	{
		String PlayerActionRequiredDescription { get; }
		Int32 ElementRequiredId { get; }
		String ResultingActionDescription { get; }

		void DoAction( IBase obj );
	}
}
