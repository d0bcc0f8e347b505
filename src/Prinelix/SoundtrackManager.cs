/*
 * Chooses and plays background music on one AudioSource, fading between tracks. Requests come from
 * three places: the TrackEvent listener, Start (menu or first-arrival music), and a repeating poll
 * that picks an ambience track after a quiet spell, based on player health, rain, vehicles and
 * time of day. PlayTrack sends a request to StartTrack when no track is current and to
 * TransitionTrack otherwise. Both of those drop lower-priority requests while audio plays, and
 * both kill the other fade coroutines so only one of them changes the volume. _currentTrackType is
 * the shared state: it is set when a new clip begins and reset to None only at the end of a
 * fade-out.
 */
using Prinelix.Events;
using Prinelix.Utilities;
using MEC;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// Guarantees the AudioSource that Awake fetches with GetComponent.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class SoundtrackManager : Singleton<SoundtrackManager>
    {
        const float POLL_INTERVAL_SECONDS = 10;
        /// <summary>
        /// Volume change per second, so a full fade from 0 to 1 takes about three seconds.
        /// </summary>
        const float FADE_IN_RATE = 1f / 3;
        const float FADE_OUT_RATE = 1f / 3;

        const float AMBIENCE_DELAY_MINUTES = 2;
        /// <summary>
        /// 120 seconds: with a 10-second poll, the timer reaches 120 after twelve silent polls and
        /// first exceeds it on the thirteenth, at 130.
        /// </summary>
        const float AMBIENCE_DELAY_SECONDS = AMBIENCE_DELAY_MINUTES * 60;

        [SerializeField]
        List<Track> _tracks = new List<Track>();

        [Sirenix.OdinInspector.ShowInInspector]
        TrackType _currentTrackType;
        /// <summary>
        /// Seconds of silence counted by the poll. It does not advance while any track plays, and
        /// it is reset to zero while any non-shark track plays.
        /// </summary>
        float _ambienceTimer;

        AudioSource _audio;

        /// <summary>
        /// Handles kept so that each new request can kill whichever fades are still running.
        /// </summary>
        CoroutineHandle _startCoroutine;
        CoroutineHandle _transitionCoroutine;
        CoroutineHandle _fadeOutCoroutine;

        /// <summary>
        /// Set only when weather at full humidity starts, and cleared when any weather stops.
        /// </summary>
        bool _isRaining;
        /// <summary>
        /// Once set to true, nothing here clears it.
        /// </summary>
        bool _passiveWildlife;

        void Awake()
        {
            _audio = GetComponent<AudioSource>();
            // Starts silent so the first fade-in ramps up from zero.
            _audio.volume = 0;
        }

        void Start()
        {
            EventManager.AddListener<TrackEvent>(EventManager_TrackEvent);

            // Keep track when storm starts/stops
            if (AtmosphereStorm.Instance != null)
            {
                AtmosphereStorm.Instance.WeatherStarted += AtmosphereStorm_WeatherStarted;
                AtmosphereStorm.Instance.WeatherStopped += AtmosphereStorm_WeatherStopped;

                // Weather that was already running before the subscription is handled as if it had
                // just started.
                if (AtmosphereStorm.Instance.CurrentWeatherEvent != null)
                {
                    AtmosphereStorm_WeatherStarted(AtmosphereStorm.Instance.CurrentWeatherEvent);
                };
            }

            // PhotoMode gets neither a track nor polling; FirstArrival gets its own track and also
            // polling.
            if (Game.State == GameState.None)
            {                
                PlayTrack(TrackType.MainMenu);
            }
            else if (Game.State != GameState.PhotoMode)
            {
                if (Game.State == GameState.FirstArrival)
                {
                    PlayTrack(TrackType.Ambience_First_Arrival);
                }

                // The string must match the poll method's name; the first poll runs after one
                // second.
                InvokeRepeating("PollSoundtrack_InvokeRepeating", 1, POLL_INTERVAL_SECONDS);
            }

            SetDifficultyParams();
        }

        void SetDifficultyParams()
        {
            // Either passive wildlife or creative difficulty makes later Ambience_Shark requests
            // get ignored.
            bool isShark_Lazy = global::Options.CustomSettings.Wildlife == global::GameWildlife.PASSIVE;
            if (Options.CustomSettings.Difficulty == global::GameDifficulty.CREATIVE)
                isShark_Lazy = true;

            if(isShark_Lazy)
                _passiveWildlife = true;

        }

        protected override void OnDestroy()
        {
            if (AtmosphereStorm.Instance != null)
            {
                AtmosphereStorm.Instance.WeatherStarted -= AtmosphereStorm_WeatherStarted;
                AtmosphereStorm.Instance.WeatherStopped -= AtmosphereStorm_WeatherStopped;
            }

            EventManager.RemoveListener<TrackEvent>(EventManager_TrackEvent);

            base.OnDestroy();
        }

        // -----------------------------------
        //  EventManager.TrackEvent
        // -----------------------------------

        void EventManager_TrackEvent(TrackEvent ev)
        {
            // Only Ambience_Shark is filtered out; boss shark tracks still pass through.
            if (_passiveWildlife && ev.TrackType == TrackType.Ambience_Shark)
                return;
            
            // Any event type other than the two play kinds is treated as a stop.
            if (ev.EventType == TrackEventType.Play)
                PlayTrack(ev.TrackType);
            else if (ev.EventType == TrackEventType.Play_Instantly)
                PlayTrackInstantly(ev.TrackType);
            else
                StopTrack(ev.TrackType);
        }

        // -----------------------------------
        //  Soundtrack Routine
        // -----------------------------------

        void PollSoundtrack_InvokeRepeating()
        {
            // Keep track of after "ambience-track" finishes playing after x game minutes
            // This is to avoid all ambience tracks playing continously
            if (_currentTrackType != TrackType.None && _audio.isPlaying)
            {
                // While a shark ambience plays, the timer is neither advanced nor reset, so time
                // counted before it carries over.
                if (_currentTrackType != TrackType.Ambience_Shark)
                    _ambienceTimer = 0;

                return;
            }

            // Reached when no track is current, or when a non-looping clip has finished while its
            // type is still recorded.
            _ambienceTimer += POLL_INTERVAL_SECONDS;
            if (_ambienceTimer > AMBIENCE_DELAY_SECONDS)
            {
                // Check if theres a player dying (low health)
                bool anyPlayerDying = PlayerRegistry.AllPlayers.Any_NonAlloc(IsPlayerDying);
                // Low health is checked before rain, so it can pick a track even during rain.
                if (anyPlayerDying)
                {
                    PlayTrack(TrackType.Ambience_Life_Threatening);
                    return;
                }

                // If rain is in effect, skip
                if (_isRaining)
                    return;

                // Check if anyone is operating a vehicle
                bool anyPlayerPilot = PlayerRegistry.AllPlayers.Any_NonAlloc(IsPlayerOperating);
                if (anyPlayerPilot)
                {
                    // Each sailing track has an even chance.
                    if (Random.value < 0.5f)
                        PlayTrack(TrackType.Ambience_Sailing_1);
                    else
                        PlayTrack(TrackType.Ambience_Sailing_2);

                    return;
                }

                if (Atmosphere.Instance.DayTime)
                {
                    if (Random.value < 0.5f)
                        PlayTrack(TrackType.Ambience_Sunny_1);
                    else
                        PlayTrack(TrackType.Ambience_Sunny_2);

                    return;
                }

                // Check if theres night time
                if (!Atmosphere.Instance.DayTime)
                {
                    PlayTrack(TrackType.Ambience_Night);

                    return;
                }
            }
        }


        // -----------------------------------
        //  Set Music
        // -----------------------------------

        public void PlayTrack(TrackType trackType)
        {
            // None holds only before the first track and after a completed fade-out; in every
            // other case a fade-out of the current track comes first.
            if (_currentTrackType == TrackType.None)
            {
                StartTrack(trackType);
            }
            else
            {
                TransitionTrack(trackType);
            }
        }

        public void PlayTrackInstantly(TrackType trackType)
        {
            // At 100 volume per second, full volume is reached within about a hundredth of a
            // second, and the previous clip is cut off without a fade-out.
            StartTrack(trackType, fadeInRate: 100);
        }

        public void PauseTracks()
        {
            // ResumeTracks unpauses without checking, so a clip paused here resumes where it
            // stopped.
            if (_audio.isPlaying)
            {
                _audio.Pause();
            }
        }

        public void ResumeTracks()
        {
            _audio.UnPause();
        }

        void StopTrack(TrackType trackType)
        {
            // A stop for any other track is ignored, so a stale stop cannot cut off a newer track.
            if (_currentTrackType != trackType) return;

            // All fades that change volume are stopped first so the fade-out is not undone by a
            // fade-in still running.
            Timing.KillCoroutines(_fadeOutCoroutine);
            Timing.KillCoroutines(_transitionCoroutine);
            Timing.KillCoroutines(_startCoroutine);

            // Fades down from whatever volume the interrupted fade had reached.
            _fadeOutCoroutine = Timing.RunCoroutine(FadeOutTrack_Sequence());
        }

        void StartTrack(TrackType trackType, float fadeInRate = FADE_IN_RATE)
        {
            // This also matches during a fade-out of that same track, because the type only
            // becomes None when the fade-out ends.
            if (_currentTrackType == trackType)
                return;

            // Don't play if its of lower priority
            if (_audio.isPlaying && GetTrackPriority(_currentTrackType) > GetTrackPriority(trackType))
                return;

            // A type with no entry in _tracks makes the whole request a no-op.
            Track track = GetTrack(trackType);

            if (track == null)
                return;

            Timing.KillCoroutines(_startCoroutine);
            Timing.KillCoroutines(_transitionCoroutine);
            Timing.KillCoroutines(_fadeOutCoroutine);
            _startCoroutine = Timing.RunCoroutine(StartTrack_Sequence(track, fadeInRate));
        }

        IEnumerator<float> StartTrack_Sequence(Track track, float fadeInRate)
        {
            // The volume drops to zero at once and the clip is replaced immediately, unlike the
            // fade-out phase of TransitionTrack_Sequence.
            _audio.volume = 0;
            _audio.clip = track.Clip;
            _audio.loop = track.Loop;
            _audio.Play();

            // Set at the start of the clip, so priority checks during the fade-in already see the
            // new track.
            _currentTrackType = track.Type;

            while (true)
            {
                // Scaled by frame time: at 60 fps and a rate of 1/3, each frame adds about 0.0056,
                // reaching 1 after roughly 180 frames.
                _audio.volume += fadeInRate * Time.deltaTime;
                if (_audio.volume >= 1)
                {
                    _audio.volume = 1;
                    yield break;
                }

                yield return 0;
            }
        }

        void TransitionTrack(TrackType trackType)
        {
            if (_currentTrackType == trackType) return;

            // Don't play if its of lower priority
            if (_audio.isPlaying && GetTrackPriority(_currentTrackType) > GetTrackPriority(trackType)) return;

            Track track = GetTrack(trackType);

            if (track == null) return;

            // The running transition is restarted and a fade-in started by StartTrack is stopped,
            // so only one fade moves the volume.
            Timing.KillCoroutines(_transitionCoroutine);
            Timing.KillCoroutines(_startCoroutine);
            _transitionCoroutine = Timing.RunCoroutine(TransitionTrack_Sequence(track));
        }

        /// <summary>
        /// Runs in two phases, told apart by whether _currentTrackType has switched to the target
        /// yet.
        /// </summary>
        IEnumerator<float> TransitionTrack_Sequence(Track track)
        {
            while (true)
            {
                // Fade out
                if (_currentTrackType != track.Type)
                {
                    // Starts from the current volume; if that is already 0, the clip swap happens
                    // on the first frame.
                    _audio.volume -= FADE_OUT_RATE * Time.deltaTime;
                    if (_audio.volume <= 0)
                    {
                        _audio.volume = 0;
                        _audio.clip = track.Clip;
                        _audio.loop = track.Loop;
                        _audio.Play();

                        // Switching the type moves the loop into its fade-in phase on the next
                        // iteration.
                        _currentTrackType = track.Type;
                    }
                }
                // Fade in
                else
                {
                    _audio.volume += FADE_IN_RATE * Time.deltaTime;

                    if (_audio.volume >= 1)
                    {
                        _audio.volume = 1;
                        yield break;
                    }
                }

                yield return 0;
            }
        }

        /// <summary>
        /// Used only by StopTrack; resetting to None at the end makes the next PlayTrack go through
        /// StartTrack.
        /// </summary>
        IEnumerator<float> FadeOutTrack_Sequence()
        {
            while (true)
            {
                _audio.volume -= FADE_OUT_RATE * Time.deltaTime;
                if (_audio.volume <= 0)
                {
                    _audio.Stop();
                    _audio.volume = 0;
                    _audio.clip = null;
                    _audio.loop = false;

                    _currentTrackType = TrackType.None;

                    yield break;
                }

                yield return 0;
            }
        }

        // ---------------------------------
        //  Helpers
        // ---------------------------------

        Track GetTrack(TrackType trackType)
        {
            // If several entries share a type, the first one wins.
            return _tracks.FirstOrDefault(t => t.Type == trackType);
        }

        /// <summary>
        /// The checks use a strict greater-than, so equal priorities replace each other. For
        /// example, a playing Ambience_Shark (1) blocks Ambience_Sunny (0) but yields to a boss
        /// track (2); unlisted types get 0.
        /// </summary>
        int GetTrackPriority(TrackType trackType)
        {
            switch (trackType)
            {
                case TrackType.Player_Death: return 100;
                case TrackType.Ambience_Cockpit: return 10;
                case TrackType.Cockpit_Crash: return 10;
                case TrackType.Cockpit_TakeOff: return 10;
                case TrackType.Boss_Victory: return 2;
                case TrackType.Boss_Failed: return 2;
                // Lazy method of not playing sound unless it starts playing
                // Since shark tracks are so annoying
                case TrackType.Ambience_Shark: return 1;
                case TrackType.Boss_Shark: return 2;
                case TrackType.Boss_Eel: return 2;
                case TrackType.Boss_Squid: return 2;
                case TrackType.Boss_Shark_Intro: return 2;
                case TrackType.Boss_Eel_Intro: return 2;
                case TrackType.Boss_Squid_Intro: return 2;
                default: return 0;
            }
        }

        // -----------------------------------
        //  Keep track of weather
        // -----------------------------------

        void AtmosphereStorm_WeatherStarted(WeatherEvent weather)
        {
            // Only weather at about 100 humidity counts as rain.
            if (Mathf.Approximately(weather.Humidity, 100))
            {
                _isRaining = true;
            }
        }

        void AtmosphereStorm_WeatherStopped()
        {
            _isRaining = false;
        }

        // -----------------------------------
        //  Ambience Searching
        // -----------------------------------

        bool IsPlayerDying(IPlayer player)
        {
            // Below 15% health counts as dying.
            return player.Statistics.HealthPercent < 0.15f;
        }

        bool IsPlayerOperating(IPlayer player)
        {
            // Any non-null vehicle counts as operating one.
            return player.Movement.Vehicle != null;
        }
    }
}
