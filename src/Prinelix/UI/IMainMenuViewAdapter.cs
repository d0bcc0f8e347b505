/*
 * View adapter that serves both the main menu and the pause menu. Each has its own control group
 * and buttons, and the pause group has its own Resume, Options, Quit Game and Quit To Desktop
 * buttons. Quit to desktop therefore appears once per group. The adapter also exposes version and
 * user detail labels, a background texture, a canvas group, the menu GameObject and SetNavigation.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public interface IMainMenuViewAdapter : IViewAdapter
	{
		GameObject MainMenuGameObject { get; }

		ICanvasGroupViewAdapter CanvasGroup { get; }

		GameObject MainMenuControlGroup { get; }

		GameObject PauseMenuControlGroup { get; }

		ILabelButtonViewAdapter NewGameButton { get; }

		ILabelButtonViewAdapter ContinueButton { get; }

		ILabelButtonViewAdapter ContinueCoopButton { get; }

		ILabelButtonViewAdapter CartographerButton { get; }

		ILabelButtonViewAdapter LeaderboardsButton { get; }

		ILabelButtonViewAdapter OptionsButton { get; }

		ILabelButtonViewAdapter QuitToDesktopButton { get; }

		ILabelButtonViewAdapter ResumePauseButton { get; }

		ILabelButtonViewAdapter OptionsPauseButton { get; }

		ILabelButtonViewAdapter QuitGamePauseButton { get; }

		ILabelButtonViewAdapter QuitToDesktopPauseButton { get; }

		ILabelViewAdapter VersionNumberLabel { get; }

		ILabelViewAdapter VersionTypeLabel { get; }

		ILabelViewAdapter UserNameLabel { get; }

		ILabelViewAdapter UserDetailsDaysLabel { get; }

		ILabelViewAdapter UserDetailsHoursLabel { get; }

		ITextureViewAdapter BackgroundTexture { get; }

		void SetNavigation();
	}
}
