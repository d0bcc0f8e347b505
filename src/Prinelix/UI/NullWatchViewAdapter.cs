/*
 * Shared placeholder for the watch display: every override logs a not-implemented error naming
 * itself and changes nothing, so code that drives the watch without a real adapter still runs but
 * leaves a trail in the log.
 */
namespace Prinelix.UI
{
	public class NullWatchViewAdapter : WatchViewAdapterBase
	{
		/// <summary>
		/// One instance, created with new on first use of the class and returned by Instance.
		/// </summary>
		private static readonly NullWatchViewAdapter _Instance = new NullWatchViewAdapter();

		public static NullWatchViewAdapter Instance
		{
			get { return _Instance; }
		}

		/// <summary>
		/// The controller is not stored, so nothing here ever calls back into it.
		/// </summary>
		public override void SetController(WatchController controller)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetController:: Not implemented!");
		}

		/// <summary>
		/// Logs and returns null, so callers must check the camera before using it.
		/// </summary>
		public override UnityEngine.Camera Camera
		{
			get
			{
				UnityEngine.Debug.LogError("NullWatchViewAdapter::Camera:: Not implemented!");
				return null;
			}
		}

		public override void SetTemperature(float temperature)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetTemperature:: Not implemented!");
		}
		/// <summary>
		/// global:: picks the top-level Temperature type rather than any same-named type inside
		/// Prinelix.UI; the argument is ignored.
		/// </summary>
		public override void SetTemperatureUnits(global::Temperature temperature)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetTemperatureUnits:: Not implemented!");
		}
		public override void SetHeatwave(bool heatwave)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetHeatwave:: Not implemented!");
		}
		public override void SetUVIndex(string uvIndex)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetUVIndex:: Not implemented!");
		}
		/// <summary>
		/// Clock, date and day texts arrive as strings and are discarded here.
		/// </summary>
		public override void SetClock(string time)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetClock:: Not implemented!");
		}
		public override void SetDate(string date)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetDate:: Not implemented!");
		}
		public override void SetDays(string days)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetDays:: Not implemented!");
		}
		/// <summary>
		/// Health, hunger, thirst and sleep values are dropped after the log entry.
		/// </summary>
		public override void SetHealth(float health)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetHealth:: Not implemented!");
		}
		public override void SetHunger(float hunger)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetHunger:: Not implemented!");
		}
		public override void SetThirst(float thirst)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetThirst:: Not implemented!");
		}
		public override void SetSleep(float sleep)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetSleep:: Not implemented!");
		}
		/// <summary>
		/// Mode changes keep no state here; the requested mode and the cycling direction are both
		/// lost.
		/// </summary>
		public override void SetWatchMode(int mode)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetWatchMode:: Not implemented!");
		}
		public override void CycleWatchModeForward()
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::CycleWatchModeForward:: Not implemented!");
		}
		public override void CycleWatchModeBackward()
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::CycleWatchModeBackward:: Not implemented!");
		}
		/// <summary>
		/// The five skill setters from here down follow the same log-and-ignore pattern.
		/// </summary>
		public override void SetHunting(float hunting)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetHunting:: Not implemented!");
		}
		public override void SetCooking(float cooking)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetCooking:: Not implemented!");
		}
		public override void SetHarvesting(float harvesting)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetHarvesting:: Not implemented!");
		}
		public override void SetPhysical(float physical)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetPhysical:: Not implemented!");
		}
		public override void SetCraftsmanship(float craftsmanship)
		{
			UnityEngine.Debug.LogError("NullWatchViewAdapter::SetCraftsmanship:: Not implemented!");
		}
	}
}
