/*
 * Extends IBase with a parameterless Ignite call.
 */
using UnityEngine;

namespace Prinelix.Crafting
{
	public interface IIgnitable : IBase
	{
		void Ignite();
	}
}
