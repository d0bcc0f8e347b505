/*
 * Shared placeholder watch screen whose three operations only log an error, so each call is
 * reported in the log but changes nothing.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public class NullWatchScreenViewAdapterBase : WatchScreenViewAdapterBase
	{
		/// <summary>
		/// Created with new when the class is first used, and reused by every caller of Instance.
		/// </summary>
		private static readonly NullWatchScreenViewAdapterBase _Instance = new NullWatchScreenViewAdapterBase();

		public static NullWatchScreenViewAdapterBase Instance
		{
			get { return _Instance; }
		}

		public override void SetWatchTexture(Texture texture)
		{
			Debug.LogError("NullWatchScreenViewAdapterBase::SetWatchTexture:: Not implemented!");
		}
		public override void SetWatchMesh(int type)
		{
			Debug.LogError("NullWatchScreenViewAdapterBase::SetWatchMesh:: Not implemented!");
		}
		public override void SetBacklight(bool enabled)
		{
			Debug.LogError("NullWatchScreenViewAdapterBase::SetBacklight:: Not implemented!");
		}
	}
}
