/*
 * Turns mission lifecycle calls into music track events raised through EventManager.
 * MissionStarted stores the mission's intro track, loop track and intro length. The first
 * EnteredProximity then starts a coroutine that plays the intro, waits that many seconds and
 * switches to the loop instantly. MissionEnded stops that coroutine and re-arms the proximity
 * guard, while completion and failure each request their own fixed track.
 */
using MEC;
using System.Collections.Generic;
using UnityEngine;
using Prinelix.Events;

public class MissionAudio : MonoBehaviour
{
    Prinelix.TrackType _missionBattleIntroTrack;
    Prinelix.TrackType _missionBattleLoopTrack;
    float _missionBattleIntroTrackLength;

    CoroutineHandle _battleAudioSequence;

    /// <summary>
    /// Keeps repeated proximity events from restarting the intro; only MissionEnded clears it.
    /// </summary>
    bool _enteredProximity = false;

    // BATTLE AUDIO.

    public void MissionEventBroadcaster_MissionStarted(Prinelix.IMissionDetailsProvider missionDetailsProvider)
    {
        _missionBattleIntroTrack = missionDetailsProvider.MissionData.IntroTrack;
        _missionBattleLoopTrack = missionDetailsProvider.MissionData.LoopTrack;
        _missionBattleIntroTrackLength = missionDetailsProvider.MissionData.IntroTrackLength;
    }

    public void MissionEventBroadcaster_MissionCompleted(Prinelix.IMissionDetailsProvider missionDetailsProvider)
    {
        PlayTrack(Prinelix.TrackType.Boss_Victory);
    }

    public void MissionEventBroadcaster_MissionFailed()
    {
        PlayTrack(Prinelix.TrackType.Boss_Failed);
    }

    public void MissionEventBroadcaster_EnteredProximity()
    {
        if (_enteredProximity) return;

        _battleAudioSequence = Timing.RunCoroutine(BattleAudio_Sequence());

        _enteredProximity = true;
    }

    /// <summary>
    /// Reads the fields set by MissionStarted when it runs. With an intro length of 12.5, deltaTime
    /// is summed each frame and the loop starts on the first frame the sum reaches 12.5; a length
    /// of zero or less skips the wait.
    /// </summary>
    IEnumerator<float> BattleAudio_Sequence()
    {
        PlayTrack(_missionBattleIntroTrack);
        float timer = 0;
        while (timer < _missionBattleIntroTrackLength)
        {
            timer += Time.deltaTime;
            yield return 0;
        }

        PlayTrackInstantly(_missionBattleLoopTrack);
    }

    public void MissionEventBroadcaster_MissionEnded()
    {
        Timing.KillCoroutines(_battleAudioSequence);
        _enteredProximity = false;
    }

    public void PlayTrackInstantly(Prinelix.TrackType track)
    {
        EventManager.RaiseEvent(new Prinelix.TrackEvent(track, Prinelix.TrackEventType.Play_Instantly));
    }

    public void PlayTrack(Prinelix.TrackType track)
    {
        EventManager.RaiseEvent(new Prinelix.TrackEvent(track, Prinelix.TrackEventType.Play));
    }

    public void StopTrack(Prinelix.TrackType track)
    {
        EventManager.RaiseEvent(new Prinelix.TrackEvent(track, Prinelix.TrackEventType.Stop));
    }
}
