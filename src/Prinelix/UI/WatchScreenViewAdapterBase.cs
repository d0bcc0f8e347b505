/*
 * Abstract watch screen contract covering the screen texture, the choice of body mesh and the
 * backlight.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public abstract class WatchScreenViewAdapterBase : ViewAdapterBase
	{
		public abstract void SetWatchTexture(Texture texture);
		public abstract void SetWatchMesh(int type);
		public abstract void SetBacklight(bool enabled);
	}
}
