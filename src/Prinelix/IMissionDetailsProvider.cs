/*
 * Pairs a mission's data with its goal.
 */
namespace Prinelix
{
    public interface IMissionDetailsProvider
    {
        IMissionData MissionData { get; }
        IMissionGoal MissionGoal { get; }
    }
}
