/*
 * UI element that exposes its transform adapter and is initialized from an IMissionReward.
 */
namespace Prinelix.UI
{
	public interface IMissionRewardElement
	{
		ITransformViewAdapter Transform { get; }

		void Initialize( IMissionReward reward );
	}
}
