/*
 * Loading screen adapter with a status label and a hint label.
 */
namespace Prinelix.UI
{
	public interface ILoadingScreenViewAdapter : IViewAdapter
	{
		ILabelViewAdapter LoadingStatusLabel { get; }
		ILabelViewAdapter HintLabel { get; }
	}
}
