/*
 * Decides once per game day whether weather happens, picks one weather event by weighted chance
 * along with a start hour, and starts it when game time reaches that hour. A day tick drives
 * CheckWeather and CreateWeatherEvent; NewWeatherEvent stores the event and polls every two
 * seconds through PollTimeForWeatherEvent until StartWeatherEvent fires. Hour changes catch up
 * with jumps in game time: they resume an event that should already be under way, reset one that
 * has run its length, or drop one whose window has passed. Each event's Started and Stopped are
 * forwarded as this singleton's own events, and Save and Load store the rain count and the current
 * event's state under its GameObject name.
 */
using System.Collections.Generic;
using UnityEngine;
using Prinelix;
using Prinelix.Utilities;
using Prinelix.Serialization.Json;

public class AtmosphereStorm : Singleton<AtmosphereStorm>, IPersistentSaveable, ISaveable
{
    public event WeatherEventHandler WeatherStarted;
    protected virtual void OnWeatherStarted(WeatherEvent weather)
    {
        if (WeatherStarted == null) return;

        WeatherStarted(weather);
    }

    public event EmptyEventHandler WeatherStopped;
    protected virtual void OnWeatherStopped()
    {
        if (WeatherStopped == null) return;

        WeatherStopped();
    }

    [Range(0, 100)]
    [SerializeField]
    private int _percentage = 70;
    private Atmosphere.Illuminary _sunIlluminary;
    private Atmosphere.Illuminary _moonIlluminary;

    [SerializeField]
    private WeatherEvent _currentWeatherEvent;
    [SerializeField]
    private List<WeatherEvent> _weatherEvents;

    private void Start()
    {
        Shader.SetGlobalFloat("_SheetLightning", 0);
        GameTime.Instance.DayTick += GameTime_DayTick;
        GameTime.Instance.HourChanged += GameTime_HourChanged;
        for (int i = 0; i < _weatherEvents.Count; i++)
        {
            _weatherEvents[i].Started += WeatherEvent_Started;
            _weatherEvents[i].Stopped += WeatherEvent_Stopped;
        }
    }

    protected override void OnDestroy()
    {
        if (GameTime.Instance)
        {
            GameTime.Instance.DayTick -= GameTime_DayTick;
            GameTime.Instance.HourChanged -= GameTime_HourChanged;
        }
        for (int i = 0; i < _weatherEvents.Count; i++)
        {
            _weatherEvents[i].Started -= WeatherEvent_Started;
            _weatherEvents[i].Stopped -= WeatherEvent_Stopped;
        }

        // Clearing the events drops every outside subscriber, so no handler is left on this
        // destroyed singleton.
        WeatherStarted = null;
        WeatherStopped = null;

        base.OnDestroy();
    }

    private void GameTime_DayTick()
    {
        CheckWeather();
    }

    private void GameTime_HourChanged(float hours)
    {
        if (_currentWeatherEvent != null)
        {
            //Let's check if the weather event has already started, if so it's currently happening
            if (_currentWeatherEvent.HasStarted)
            {
                // Once started, the event is reset when the minutes since its StartedTime exceed
                // its total length.
                float eventTime = GameTime.GetMinutesSince(_currentWeatherEvent.StartedTime);
                if (eventTime > _currentWeatherEvent.TotalEventMinutes)
                {
                    _currentWeatherEvent.ResetEvent();
                }
            }
            else
            {
                // Example: start hour 9 and TotalEventHours 3. At 12.5 the window has passed and
                // the event is dropped. At 10.5 the event resumes with StartedTime set 1.5 hours
                // before now, as if it had begun on time.
                if (GameTime.Instance.MilitaryTime > _currentWeatherEvent.StartTime + _currentWeatherEvent.TotalEventHours)
                {
                    ClearWeatherEvent();
                }
                else if (GameTime.Instance.MilitaryTime > _currentWeatherEvent.StartTime)
                {
                    float timeElapsed = (GameTime.Instance.MilitaryTime - _currentWeatherEvent.StartTime);
                    _currentWeatherEvent.StartedTime = GameTime.Now.RemoveHours(timeElapsed);
                    _currentWeatherEvent.ResumeEvent();
                    // The poll is not needed once the event has been resumed directly.
                    CancelInvoke("PollTimeForWeatherEvent");
                }
            }
        }
    }

    /// <summary>
    /// Both hold calendar days: _lastDayChecked limits CheckWeather to one roll per day, and
    /// _lastRainyDay marks days that had or got weather.
    /// </summary>
    private int _lastRainyDay;
    private int _lastDayChecked;

    private void CheckWeather()
    {
        if (_lastDayChecked != GameCalendar.Instance.Day)
        {
            if (_lastRainyDay != GameCalendar.Instance.Day)
            {
                // A still-active event marks the day as rainy without rolling for another.
                if (_currentWeatherEvent != null)
                {
                    _lastRainyDay = GameCalendar.Instance.Day;
                }
                else if (UnityEngine.Random.value * 100 <= _percentage)
                {
                    // With _percentage at 70, Random.value times 100 falls at or below 70 about 70
                    // percent of the time.
                    _lastRainyDay = GameCalendar.Instance.Day;
                    CreateWeatherEvent();
                }
            }
            _lastDayChecked = GameCalendar.Instance.Day;
        }
    }

    private void CreateWeatherEvent()
    {
        List<WeatherEvent> events = new List<WeatherEvent>();

        for (int i = 0; i < _weatherEvents.Count; i++)
        {
            WeatherEvent item = _weatherEvents[i];
            // Each event is added about Percentage/10 times, which weights the draw; an event at
            // 30 gets three entries.
            for (int ii = 0; ii < (item.Percentage / 10); ii++)
            {
                events.Add(item);
            }
        }
        // Random.Range with integers excludes the upper bound, so the drawn index always lies
        // within the list.
        WeatherEvent eventToUse = events[Random.Range(0, events.Count)];
        // The start hour is a random float from 7 to 16, in the same military time that the poll
        // compares against.
        eventToUse.StartTime = Random.Range(7f, 16f);

        NewWeatherEvent(eventToUse);

    }

    private void PollTimeForWeatherEvent()
    {
        // The string names used in InvokeRepeating and CancelInvoke must match this method's name
        // exactly.
        if (GameTime.Instance.MilitaryTime >= _currentWeatherEvent.StartTime)
        {
            CancelInvoke("PollTimeForWeatherEvent");
            StartWeatherEvent();
        }
    }

    public void StartWeatherEvent()
    {
        if (_currentWeatherEvent != null)
        {
            _currentWeatherEvent.StartEvent();
            // Only an event with a humidity of 100 adds to the Rain total.
            if(Mathf.Approximately(_currentWeatherEvent.Humidity, 100f))
            {
                _rain++;
            }
        }
    }

    private void WeatherEvent_Started(WeatherEvent weather)
    {
        OnWeatherStarted(weather);
    }

    private void WeatherEvent_Stopped()
    {
        OnWeatherStopped();
    }

    /// <summary>
    /// This method will both set the WeatherEvent and invoke the weather poll for us, if what we want to do involves waiting until a certain time
    /// </summary>
    public void NewWeatherEvent(WeatherEvent weather)
    {
        SetWeatherEvent(weather);
        // The first poll runs at once, then every two seconds until it is cancelled.
        InvokeRepeating("PollTimeForWeatherEvent", 0, 2);
    }

    public void SetWeatherEvent(WeatherEvent weather)
    {
        _currentWeatherEvent = weather;
    }

    public void ClearWeatherEvent() //This stops the current weather
    {
        _currentWeatherEvent = null;
        // Cancelling the poll keeps PollTimeForWeatherEvent from running with a null current
        // event.
        CancelInvoke("PollTimeForWeatherEvent");
    }

    public WeatherEvent CurrentWeatherEvent { get { return _currentWeatherEvent; } }
    public IList<WeatherEvent> WeatherEvents { get { return _weatherEvents; } }
    private int _rain;
    public int Rain { get { return _rain; } }
    public int Percentage { get { return _percentage; } }

    #region SaveLoad

    public JObject Save()
    {
        var obj = new JObject();
        // Rain is written as a float and read back as an int in Load.
        obj.AddField("Rain", (float)_rain);

        if (CurrentWeatherEvent != null)
        {
            var weatherEvent = CurrentWeatherEvent.Save();
            // The key is the event's GameObject name, which Load matches against the name of each
            // listed event.
            obj.AddField(CurrentWeatherEvent.gameObject.name, weatherEvent);
        }

        return obj;
    }

    public void Load(JObject data)
    {
        _rain = data.GetField("Rain").GetValue<int>();

        for (int i = 0; i < _weatherEvents.Count; i++)
        {
            WeatherEvent weatherEvent = _weatherEvents[i];
            JObject weatherEventObj = data.GetField(weatherEvent.name);
            if (weatherEventObj != null)
            {
                weatherEvent.Load(weatherEventObj);
                // Loading stops at the first listed event whose name has saved data.
                return;
            }
        }

    }

    #endregion
}
