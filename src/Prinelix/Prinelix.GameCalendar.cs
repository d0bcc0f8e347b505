/*
 * Keeps a zero-based in-game date and a per-month climate table. The day advances when GameTime
 * raises DayTick, and GameTime's NewDayTick is passed on to this class's own UnityEvent with the
 * running count of elapsed days. The Day and Month setters carry overflow upward, day into month
 * and month into year, so the month must be set before a day is set. UVIndexUtility turns a
 * month's integer UV value into a band, a label key and a burn time. Save and Load round-trip the
 * date, the elapsed-day count and each month's HeatWaveDays, keyed by month name.
 */
using Prinelix.Serialization.Json;
using UnityEngine;
using UnityEngine.Events;

namespace Prinelix
{
    /// <summary>
    /// Serializable so the event can be wired in the inspector; its int argument is the elapsed-day
    /// count at the moment GameTime raises NewDayTick.
    /// </summary>
    [System.Serializable]
    public class DayTickEvent : UnityEvent<int>
    {
    }

    /// <summary>
    /// One row of the climate table. HeatWaveDays is the only field that Save stores and Load
    /// writes back, and the table below never sets the apparent temperatures.
    /// </summary>
    public class MonthData
    {
        public string Name;
        public int Days;
        public float MinTemp;
        public float MaxTemp;
        public float ApparentMinTemp;
        public float ApparentMaxTemp;
        public float RelativeHumidity;
        public float OceanTemperature;
        public int HeatWaveChance;
        public int HeatWaveDays;
        public int UVIndex;
    }

    public static class UVIndexUtility
    {
        /// <summary>
        /// Bands use strict thresholds: 0–2 is Low (negative values too), 3–5 Moderate, 6–7 High,
        /// 8–10 VeryHigh, and 11 and up Extreme. The table's month values of 5 to 8 therefore land
        /// in Moderate, High or VeryHigh.
        /// </summary>
        public static UVIndex GetUVIndex(int value)
        {
            if (value > 10)
            {
                return UVIndex.Extreme;
            }
            if (value > 7)
            {
                return UVIndex.VeryHigh;
            }
            if (value > 5)
            {
                return UVIndex.High;
            }
            if (value > 2)
            {
                return UVIndex.Moderate;
            }
            return UVIndex.Low;
        }

        public static string GetFormattedUVIndex(UVIndex index)
        {
            // Returns a label key string rather than display text; an enum value outside the five
            // cases gives an empty string.
            switch (index)
            {
                case UVIndex.Low:
                    return "PLAYER_WATCH_UV_INDEX_LABEL_LOW";

                case UVIndex.Moderate:
                    return "PLAYER_WATCH_UV_INDEX_LABEL_MEDIUM";

                case UVIndex.High:
                    return "PLAYER_WATCH_UV_INDEX_LABEL_HIGH";

                case UVIndex.VeryHigh:
                    return "PLAYER_WATCH_UV_INDEX_LABEL_VERY_HIGH";

                case UVIndex.Extreme:
                    return "PLAYER_WATCH_UV_INDEX_LABEL_EXTREME";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The value shrinks as the band rises, from 5 for Moderate to 1 for Extreme; Low and any
        /// unlisted value take the default of 24.
        /// </summary>
        public static float GetBurnTime(UVIndex uv)
        {
            switch (uv)
            {
                default:
                    return 24f;

                case UVIndex.Moderate:
                    return 5f;

                case UVIndex.High:
                    return 4f;

                case UVIndex.VeryHigh:
                    return 2f;

                case UVIndex.Extreme:
                    return 1f;
            }
        }
    }

    public class GameCalendar : Singleton<GameCalendar>, IPersistentSaveable
    {
        [SerializeField]
        private int _year;

        [SerializeField]
        private int _month;

        [SerializeField]
        private int _day;

        [SerializeField]
        private int _daysElapsed;

        [SerializeField]
        private DayTickEvent _newDayTick;

        /// <summary>
        /// Indexed by Month, so it must hold 12 rows in calendar order, and each Name doubles as
        /// the save key for that month's HeatWaveDays. The array reference is readonly, but the
        /// rows are mutable and Load writes into them in place.
        /// </summary>
        public readonly MonthData[] MonthsData = new MonthData[12]
        {
            new MonthData
            {
                Name = "JAN",
                Days = 31,
                MinTemp = 65.6f,
                MaxTemp = 80.1f,
                RelativeHumidity = 55f,
                OceanTemperature = 76f,
                HeatWaveChance = 0,
                UVIndex = 5
            },
            new MonthData
            {
                Name = "FEB",
                Days = 28,
                MinTemp = 65.4f,
                MaxTemp = 80.5f,
                RelativeHumidity = 69.5f,
                OceanTemperature = 76f,
                HeatWaveChance = 0,
                UVIndex = 5
            },
            new MonthData
            {
                Name = "MAR",
                Days = 31,
                MinTemp = 67.2f,
                MaxTemp = 81.6f,
                RelativeHumidity = 66f,
                OceanTemperature = 76f,
                HeatWaveChance = 0,
                UVIndex = 5
            },
            new MonthData
            {
                Name = "APR",
                Days = 30,
                MinTemp = 68.7f,
                MaxTemp = 82.8f,
                RelativeHumidity = 63.5f,
                OceanTemperature = 76f,
                HeatWaveChance = 0,
                UVIndex = 6
            },
            new MonthData
            {
                Name = "MAY",
                Days = 31,
                MinTemp = 70.3f,
                MaxTemp = 84.7f,
                RelativeHumidity = 61f,
                OceanTemperature = 78f,
                HeatWaveChance = 0,
                UVIndex = 7
            },
            new MonthData
            {
                Name = "JUN",
                Days = 30,
                MinTemp = 72.2f,
                MaxTemp = 86.5f,
                RelativeHumidity = 59.5f,
                OceanTemperature = 79f,
                HeatWaveChance = 2,
                UVIndex = 7
            },
            new MonthData
            {
                Name = "JUL",
                Days = 31,
                MinTemp = 73.5f,
                MaxTemp = 87.5f,
                RelativeHumidity = 60f,
                OceanTemperature = 80f,
                HeatWaveChance = 6,
                UVIndex = 8
            },
            new MonthData
            {
                Name = "AUG",
                Days = 31,
                MinTemp = 74.2f,
                MaxTemp = 88.7f,
                RelativeHumidity = 59.5f,
                OceanTemperature = 80f,
                HeatWaveChance = 12,
                UVIndex = 8
            },
            new MonthData
            {
                Name = "SEP",
                Days = 30,
                MinTemp = 73.5f,
                MaxTemp = 88.5f,
                RelativeHumidity = 60.5f,
                OceanTemperature = 81f,
                HeatWaveChance = 11,
                UVIndex = 8
            },
            new MonthData
            {
                Name = "OCT",
                Days = 31,
                MinTemp = 72.3f,
                MaxTemp = 86.9f,
                RelativeHumidity = 61.5f,
                OceanTemperature = 81f,
                HeatWaveChance = 5,
                UVIndex = 7
            },
            new MonthData
            {
                Name = "NOV",
                Days = 30,
                MinTemp = 70.3f,
                MaxTemp = 84.1f,
                RelativeHumidity = 65f,
                OceanTemperature = 79f,
                HeatWaveChance = 0,
                UVIndex = 6
            },
            new MonthData
            {
                Name = "DEC",
                Days = 31,
                MinTemp = 67f,
                MaxTemp = 81.2f,
                RelativeHumidity = 69f,
                OceanTemperature = 77f,
                HeatWaveChance = 0,
                UVIndex = 5
            }
        };

        public int Year
        {
            get
            {
                return _year;
            }
        }

        public int Month
        {
            get
            {
                return _month;
            }
            set
            {
                _month = value;
                // Only values above 11 wrap, always to 0 with one year added; a larger jump is not
                // carried further, and negative values are kept as given.
                if (_month > 11)
                {
                    _month = 0;
                    _year++;
                }
            }
        }

        public int Day
        {
            get
            {
                return _day;
            }
            set
            {
                _day = value;
                // Compares against the length of the month already set, so Month must be assigned
                // first. JAN has 31 days, so Day = 30 stays, while Day = 31 becomes 0 and moves
                // Month to 1, which may in turn roll the year.
                if (_day > MonthsData[Month].Days - 1)
                {
                    _day = 0;
                    Month++;
                }
            }
        }

        public int DaysElapsed
        {
            get
            {
                return _daysElapsed;
            }
        }

        public DayTickEvent NewDayTick
        {
            get
            {
                return _newDayTick;
            }
        }

        public MonthData CurrentMonthData
        {
            get
            {
                return MonthsData[Month];
            }
        }

        private void Awake()
        {
            // Starts on the current system year with a random month and day. Random.Range with
            // ints excludes the upper bound, giving months 0–11 and days 0 to Days-1, and Month is
            // set first so the day range comes from the chosen month.
            _year = System.DateTime.Now.Year;
            Month = Random.Range(0, MonthsData.Length);
            Day = Random.Range(0, CurrentMonthData.Days);
            // The date advances at GameTime's midnight DayTick, but NewDayTick listeners hear
            // about it later, when GameTime raises its own NewDayTick.
            Singleton<GameTime>.Instance.DayTick += GameTime_DayTick;
            Singleton<GameTime>.Instance.NewDayTick += GameTime_NewDayTick;
        }

        protected override void OnDestroy()
        {
            // Unsubscribes only while a GameTime instance still exists; base teardown runs either
            // way.
            if (Singleton<GameTime>.Instance != null)
            {
                Singleton<GameTime>.Instance.DayTick -= GameTime_DayTick;
                Singleton<GameTime>.Instance.NewDayTick -= GameTime_NewDayTick;
            }
            base.OnDestroy();
        }

        private void GameTime_DayTick()
        {
            // Goes through the Day setter so month and year roll over; _daysElapsed counts every
            // tick and never wraps.
            Day++;
            _daysElapsed++;
        }

        private void GameTime_NewDayTick()
        {
            NewDayTick?.Invoke(_daysElapsed);
        }

        public string GetDate()
        {
            // Day is zero-based, so Day 4 in MAR reads "05 MAR".
            return string.Format("{0} {1}", (Day + 1).ToString().PadLeft(2, '0'), CurrentMonthData.Name);
        }

        public JObject Save()
        {
            JObject root = new JObject();

            // Integer state is cast to float for AddField, and Load reads it back with
            // GetValue<int>.
            root.AddField("Year", (float)_year);
            root.AddField("Month", (float)Month);
            root.AddField("Day", (float)Day);
            root.AddField("DaysElapsed", (float)_daysElapsed);

            // Only HeatWaveDays is stored for each month, under the month's Name; the rest of the
            // table is fixed in code.
            JObject monthsData = new JObject();
            for (int i = 0; i < MonthsData.Length; i++)
            {
                MonthData data = MonthsData[i];
                JObject dataValues = new JObject();
                dataValues.AddField("HeatWaveDays", (float)data.HeatWaveDays);
                monthsData.AddField(data.Name, dataValues);
            }
            root.AddField("MonthsData", monthsData);
            return root;
        }

        public void Load(JObject data)
        {
            var year = data.GetField("Year");
            // Year goes straight to the field, then Month and Day go through their setters in that
            // order. The day bound therefore uses the loaded month, and an out-of-range saved
            // value wraps as in the setters: a saved Month of 12 becomes 0 and adds one to the
            // loaded year.
            _year = year.GetValue<int>();
            var month = data.GetField("Month").GetValue<int>();
            Month = month;
            var day = data.GetField("Day").GetValue<int>();
            Day = day;
            var daysElapsed = data.GetField("DaysElapsed").GetValue<int>();
            _daysElapsed = daysElapsed;
            var monthsData = data.GetField("MonthsData");
            // The per-month block is optional; when it is present, each month's entry is looked up
            // by its Name.
            if (monthsData != null)
            {
                for (int i = 0; i < MonthsData.Length; i++)
                {
                    MonthData values = MonthsData[i];
                    JObject item = monthsData.GetField(values.Name);
                    var heatWaveDays = item.GetField("HeatWaveDays").GetValue<int>();
                    values.HeatWaveDays = heatWaveDays;
                }
            }
        }
    }
}
