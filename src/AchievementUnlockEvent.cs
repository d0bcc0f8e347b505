/*
 * Wraps an achievement in an event whose Valid flag is false only when the event is built from a
 * position inside a map-editor zone.
 */
using Prinelix.Events;
using UnityEngine;

public class AchievementUnlockEvent : IEvent {
    private readonly EAchievement _achievement;
    private readonly bool _valid;

    public AchievementUnlockEvent(EAchievement achievement) {
        _achievement = achievement;
        _valid = true;
    }

    public AchievementUnlockEvent(EAchievement achievement, Vector3 position) {
        _achievement = achievement;
        _valid = !position.IsCheating();
    }

    public EAchievement Achievement { get { return _achievement; } }
    public bool Valid { get { return _valid; } }
}

public static class AchievementTools {
    public static bool IsCheating(this Vector3 position) {
        // A position with no zone yields null, which ?? turns into false, so that position is not
        // treated as cheating.
        return StrandedWorld.GetZone(position)?.IsMapEditor ?? false;
    }
}
