/*
 * Describes a mission: its name and description, reward provider, intro and loop tracks, and the
 * intro's length.
 */
namespace Prinelix
{
    public interface IMissionData
    {
        string Name { get; }
        string Description { get; }
        IMissionRewardProvider RewardProvider { get; }
        TrackType IntroTrack { get; }
        TrackType LoopTrack { get; }
        float IntroTrackLength { get; }
    }
}
