/*
 * Receives loading progress as a Single through UpdateProgress.
 */
using System;

namespace Prinelix.UI
{
	public interface ILoadingProgressView
	{
		void UpdateProgress( Single progress );
	}
}
