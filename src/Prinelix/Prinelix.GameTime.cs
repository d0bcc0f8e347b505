/*
 * Runs the in-game clock: each unpaused frame adds real seconds to _tick, which spans one game day
 * and is turned into hours, minutes, seconds and a 0–1 fraction. At the end of each day it raises
 * DayTick, which GameCalendar uses to advance the date, and once the following morning passes the
 * start hour it raises NewDayTick. A change of hour raises HourTick, and jumps made through
 * MilitaryTime also raise HourChanged with the hours skipped forward.
 */
using System;
using Prinelix.Serialization.Json;
using UnityEngine;

namespace Prinelix
{
    public class GameTime : Singleton<GameTime>, IPersistentSaveable
    {
        [SerializeField]
        private bool _paused;

        private float _normalizedTime;

        [SerializeField]
        private int _hours;

        [SerializeField]
        private int _minutes;

        [SerializeField]
        private int _seconds;

        private float _sessionDuration;

        private const int MINUTES_IN_ONE_HOUR = 60;
        private const int SECONDS_IN_ONE_HOUR = 3600;
        private const int SECONDS_IN_ONE_DAY = 86400;
        /// <summary>
        /// Game seconds per real second. At 36, a game day lasts 86400 / 36 = 2400 real seconds, so
        /// _tick starts at 1200 (noon) and NEW_DAY_START_TICKS for 9 hours is 3600 * 9 / 36 = 900.
        /// </summary>
        public static int TIME_SCALE = 36;
        private static int GAME_DAY_DURATION { get { return SECONDS_IN_ONE_DAY / TIME_SCALE; } }
        private float _tick = GAME_DAY_DURATION / 2f /*Start the day off half way through*/;
        private static float NEW_DAY_START_HOUR = 9f;
        private static float NEW_DAY_START_TICKS { get { return 3600 * NEW_DAY_START_HOUR / TIME_SCALE; } }
        private bool _newDay;

        #region Accessors

        public bool Paused
        {
            get { return _paused; }
            set { _paused = value; }
        }

        public static float DeltaTimeSecond
        {
            // Game seconds passed this frame; at 60 FPS a delta of about 0.0167 s gives 0.6 game
            // seconds.
            get { return Time.deltaTime * TIME_SCALE; }
        }

        public static float DeltaTimeMinute
        {
            get { return DeltaTimeSecond / 60f; }
        }

        public static float DeltaTimeHour
        {
            get { return DeltaTimeMinute / 60f; }
        }

        public static float DeltaTimeDay
        {
            get { return DeltaTimeHour / 24f; }
        }

        public static float OneGameMinute
        {
            // Real seconds per game unit: 60 / 36 ≈ 1.67 for a minute, 100 for an hour and 2400
            // for a day, the same span as GAME_DAY_DURATION.
            get { return (60f / TIME_SCALE); }
        }
        public static float OneGameHour
        {
            get { return OneGameMinute * 60f; }
        }

        public static float OneGameDay
        {
            get { return OneGameHour * 24f; }
        }

        public static DateTime Now
        {
            // The calendar month and day are zero-based, hence the +1 for DateTime.
            get { return new DateTime(Singleton<GameCalendar>.Instance.Year, Singleton<GameCalendar>.Instance.Month + 1, Singleton<GameCalendar>.Instance.Day + 1, Singleton<GameTime>.Instance.Hours, Singleton<GameTime>.Instance.Minutes, Singleton<GameTime>.Instance.Seconds); }
        }

        public static float GetMinutesSince(DateTime a)
        {
            // Duration() drops the sign, so a time in the future gives the same positive span as
            // one in the past.
            return (float)(Now - a).Duration().TotalMinutes;
        }

        public static float GetHoursSince(DateTime a)
        {
            return (float)(Now - a).Duration().TotalHours;
        }

        public static float GetDaysSince(DateTime a)
        {
            return (float)(Now - a).Duration().TotalDays;
        }

        public float NormalizedTime
        {
            get { return _normalizedTime; }
        }

        public float NormalizedPingPongTime
        {
            // Rises from 0 at midnight to 1 at noon and falls back to 0; a normalized 0.75 gives
            // 0.5.
            get { return Mathf.PingPong(_normalizedTime * 2.0f, 1.0f); }
        }

        /// <summary>
        /// 0 - 24
        /// </summary>
        public float MilitaryTime
        {
            get
            {
                return _normalizedTime * 24f;
            }
            set
            {
                // HourChanged gets only the forward span: moving from 8 to 14 reports 6, and
                // setting an earlier hour clamps to 0. Neither DayTick nor _newDay changes here.
                var oldValue = _normalizedTime * 24.0f;
                var difference = value;
                _tick = value / 24f * GAME_DAY_DURATION;
                UpdateProperties();
                OnHourChanged(Mathf.Clamp(difference - oldValue, 0f, 24f));
            }
        }

        public float MilitaryTime_NoEvents
        {
            set
            {
                // Skips HourChanged, but UpdateProperties still raises HourTick through the Hours
                // setter if the hour differs.
                _tick = value / 24f * GAME_DAY_DURATION;
                UpdateProperties();
            }
        }

        public int Hours
        {
            get
            {
                return _hours;
            }

            set
            {
                // HourTick fires before _hours is updated, so listeners that read Hours still see
                // the previous hour, and a jump over several hours raises it only once.
                if (_hours != value)
                {
                    OnHourTick();
                }

                _hours = value;
            }
        }

        public int Minutes
        {
            get { return _minutes; }
        }

        public int Seconds
        {
            get { return _seconds; }
        }

        public float SessionDuration
        {
            get { return _sessionDuration; }
        }

        public float Tick
        {
            get { return _tick; }
            // A raw write: hours, minutes and seconds refresh only at the next UpdateProperties,
            // which Update runs every frame.
            set { _tick = value; }
        }
        #endregion

        //Events to update different sections of the game
        public event EmptyEventHandler DayTick;
        protected virtual void OnDayTick()
        {
            DayTick?.Invoke();
        }
        public event EmptyEventHandler NewDayTick;
        protected virtual void OnNewDayTick()
        {
            NewDayTick?.Invoke();
        }

        public event EmptyEventHandler HourTick;

        protected virtual void OnHourTick()
        {
            HourTick?.Invoke();
        }

        public event FloatEventHandler HourChanged;

        protected virtual void OnHourChanged(float hours)
        {
            HourChanged?.Invoke(hours);
        }

        protected override void OnDestroy()
        {
            DayTick = null;
            HourTick = null;
            HourChanged = null;
            NewDayTick = null;
            base.OnDestroy();
        }

        private void Update()
        {
            if (!_paused)
            {
                _tick += Time.deltaTime;
                // NewDayTick fires once per day after 9:00, and only when _newDay was set by a
                // midnight rollover or by Load. A fresh clock starts at noon with _newDay false,
                // so the first one comes on the morning after the first midnight.
                if (_tick > NEW_DAY_START_TICKS && _newDay)
                {
                    OnNewDayTick();
                    _newDay = false;
                }
                if (_tick > GAME_DAY_DURATION)
                {
                    // Resets to exactly 0, so any overshoot past the day length is dropped instead
                    // of carried into the next day.
                    _tick = 0f;
                    OnDayTick();
                    _newDay = true;
                }

                _sessionDuration += Time.deltaTime;
            }
            // Runs even while paused, so time set through Tick or MilitaryTime still shows up in
            // the derived values.
            UpdateProperties();
        }

        private void UpdateProperties()
        {
            _normalizedTime = _tick / GAME_DAY_DURATION;
            // _seconds first holds the total for the day, then the remainder. Tick 1230 gives
            // 44280 s, which is 12:18:00; a tick that rounds up to a whole day reads 00:00:00.
            _seconds = Mathf.RoundToInt(_normalizedTime * SECONDS_IN_ONE_DAY) % SECONDS_IN_ONE_DAY;
            Hours = (int)(_seconds / SECONDS_IN_ONE_HOUR);
            _minutes = (int)(_seconds % SECONDS_IN_ONE_HOUR / MINUTES_IN_ONE_HOUR);
            _seconds = (int)((_seconds % SECONDS_IN_ONE_HOUR) % MINUTES_IN_ONE_HOUR);
        }

        public static string GetFormattedTime()
        {
            return $"{Singleton<GameTime>.Instance.Hours.ToString().PadLeft(2, '0')}:{Singleton<GameTime>.Instance.Minutes.ToString().PadLeft(2, '0')}";
        }

        public JObject Save()
        {
            JObject root = new JObject();

            // Only the time of day and the session length are stored here; the date is stored by
            // GameCalendar's own save.
            root.AddField("Tick", _tick);
            root.AddField("SessionDuration", _sessionDuration);

            return root;
        }

        public void Load(JObject data)
        {
            var tickObj = data.GetField("Tick");
            // Each field is optional, and a missing one keeps the current value.
            if (tickObj != null)
            {
                _tick = tickObj.GetValue<float>();
                // A save from before 9:00 re-arms NewDayTick for that morning; a later one leaves
                // _newDay as it was.
                if (_tick < NEW_DAY_START_TICKS)
                {
                    _newDay = true;
                }
                UpdateProperties();
            }
            var sessionDurationObj = data.GetField("SessionDuration");
            if (sessionDurationObj != null)
            {
                _sessionDuration = sessionDurationObj.GetValue<float>();
            }
        }
    }
}
