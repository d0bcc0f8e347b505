namespace Prinelix.UI
{
	/// <summary>
	/// The new game menu: one option button per <see cref="NewGameSettings"/> choice, in the order
	/// of its enum, and the tooltip that describes the selected choice.
	/// </summary>
	public interface INewGameMenuViewAdapter : IViewAdapter
	{
		IOptionButtonViewAdapter ModeButton { get; }

		IOptionButtonViewAdapter WorldButton { get; }

		IOptionButtonViewAdapter DifficultyButton { get; }

		IOptionButtonViewAdapter WildlifeButton { get; }

		IOptionButtonViewAdapter GenderButton { get; }

		ILabelButtonViewAdapter StartButton { get; }

		ILabelButtonViewAdapter BackButton { get; }

		ILabelViewAdapter TooltipLabel { get; }
	}
}
