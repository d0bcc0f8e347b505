using System;
using Prinelix.Serialization.Json;

namespace Prinelix
{
    /// <summary>
    /// A status effect on a player: what it changes per game hour and how long it lasts. Effects
    /// are told apart by Name alone (see PlayerEffectComparer).
    /// </summary>
    public class PlayerEffect
    {
        /// <summary>
        /// The key of the effect, one of the StatusEffectName constants.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// A localization term, e.g. "PLAYER_STATUS_EFFECT_BLEEDING".
        /// </summary>
        public string DisplayName { get; private set; }

        public bool PositiveEffect { get; private set; }

        /// <summary>
        /// Game hours from StartedTime until the effect ends; -1 never ends.
        /// </summary>
        public float Duration { get; private set; }

        public float HealthPerHour { get; private set; }
        public float FluidsPerHour { get; private set; }
        public float CaloriesPerHour { get; private set; }
        public float TemperaturePerHour { get; private set; }

        /// <summary>
        /// The game time at which the effect was applied.
        /// </summary>
        public DateTime StartedTime { get; set; }

        /// <summary>
        /// An empty effect, to be filled by Load.
        /// </summary>
        public PlayerEffect()
        {
        }

        public PlayerEffect(string name, string displayName, bool positiveEffect, float duration, float healthPerHour, float fluidsPerHour, float caloriesPerHour, float temperaturePerHour)
        {
            Name = name;
            DisplayName = displayName;
            PositiveEffect = positiveEffect;
            Duration = duration;
            HealthPerHour = healthPerHour;
            FluidsPerHour = fluidsPerHour;
            CaloriesPerHour = caloriesPerHour;
            TemperaturePerHour = temperaturePerHour;
        }

        public JObject Save()
        {
            var data = new JObject();
            data.AddField("Name", Name);
            data.AddField("DisplayName", DisplayName);
            data.AddField("PositiveEffect", PositiveEffect);
            data.AddField("Duration", Duration);
            data.AddField("HealthPerHour", HealthPerHour);
            data.AddField("FluidsPerHour", FluidsPerHour);
            data.AddField("CaloriesPerHour", CaloriesPerHour);
            data.AddField("TemperaturePerHour", TemperaturePerHour);
            return data;
        }

        /// <summary>
        /// Returns false, and changes nothing, when the data lacks any of the saved fields.
        /// </summary>
        public bool Load(JObject data)
        {
            if (data == null || data.IsNull())
                return false;

            var name = data.GetField("Name");
            var displayName = data.GetField("DisplayName");
            var positiveEffect = data.GetField("PositiveEffect");
            var duration = data.GetField("Duration");
            var healthPerHour = data.GetField("HealthPerHour");
            var fluidsPerHour = data.GetField("FluidsPerHour");
            var caloriesPerHour = data.GetField("CaloriesPerHour");
            var temperaturePerHour = data.GetField("TemperaturePerHour");
            if (name == null || displayName == null || positiveEffect == null || duration == null ||
                healthPerHour == null || fluidsPerHour == null || caloriesPerHour == null || temperaturePerHour == null)
                return false;

            Name = name.GetValue<string>();
            DisplayName = displayName.GetValue<string>();
            PositiveEffect = positiveEffect.GetValue<bool>();
            Duration = duration.GetValue<float>();
            HealthPerHour = healthPerHour.GetValue<float>();
            FluidsPerHour = fluidsPerHour.GetValue<float>();
            CaloriesPerHour = caloriesPerHour.GetValue<float>();
            TemperaturePerHour = temperaturePerHour.GetValue<float>();
            return true;
        }
    }
}
