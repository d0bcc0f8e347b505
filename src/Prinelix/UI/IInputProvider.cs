/*
 * Exposes a single AnyKey flag.
 */
using System;

namespace Prinelix.UI
{
	public interface IInputProvider
	{
		Boolean AnyKey { get; }
	}
}
