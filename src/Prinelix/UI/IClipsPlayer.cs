/*
 * Disposable clip player whose Play_Sequence yields Single values, and which also offers Skip.
 */
using System;
using System.Collections.Generic;

namespace Prinelix.UI
{
	public interface IClipsPlayer : IDisposable
	{
		IEnumerator< Single > Play_Sequence();

		void Skip();
	}
}
