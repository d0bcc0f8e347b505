/*
 * Abstract 2D watch view. WatchController fills it with formatted strings, fractional stat and
 * skill values and a mode index, and calls it to cycle modes. The controller also relies on the
 * inherited show and hide events, the Visible flag and this camera.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public abstract class WatchViewAdapterBase : ViewAdapterBase
    {   
        public abstract void SetController(WatchController controller);
        public abstract void SetTemperature(float temperature);
        public abstract void SetTemperatureUnits(Temperature temperature);
        public abstract void SetHeatwave(bool heatwave);
        public abstract void SetUVIndex(string uvIndex);
        public abstract void SetClock(string time);
        public abstract void SetDate(string date);
        public abstract void SetDays(string days);
        public abstract void SetHealth(float health);
        public abstract void SetHunger(float hunger);
        public abstract void SetThirst(float thirst);
        public abstract void SetSleep(float sleep);
        /// <summary>
        /// Initialize sets this to the graph mode, and the two cycle methods are called on forward
        /// or backward input.
        /// </summary>
        public abstract void SetWatchMode(int mode);
        public abstract void CycleWatchModeForward();
        public abstract void CycleWatchModeBackward();
        public abstract void SetHunting(float hunting);
        public abstract void SetCooking(float cooking);
        public abstract void SetHarvesting(float harvesting);
        public abstract void SetPhysical(float physical);
        public abstract void SetCraftsmanship(float craftsmanship);
        /// <summary>
        /// The controller hands this camera's target texture to the 3D screen, so the screen shows
        /// whatever this camera renders.
        /// </summary>
        public abstract Camera Camera { get; }
    }
}
