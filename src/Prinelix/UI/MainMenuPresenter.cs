/*
 * Runs both the main menu and the in-game pause menu. Initialize wires up the child presenters,
 * the button events and the escape input, opens the menu for player 0, and starts Start_Sequence.
 * That coroutine checks DRM initialization and authentication, then loads or creates the world,
 * then fades in. Show and Hide switch the view together with time scale, cursor, music, the owning
 * player's camera freeze and its Rewired map categories. _currentPlayerInput records which player
 * owns the open menu. Game.State decides whether the main or pause controls appear, and StartGame
 * fades out before LoadLevel loads a scene additively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Prinelix.Events;
using Prinelix.Language;
using Prinelix.Obfuscated.Users;
using Prinelix.Terrain;
using Prinelix.UI;
using Prinelix.Utilities;
using MEC;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using Input = UnityEngine.Input;

namespace Prinelix.UI
{
    /// <summary>
    /// Registers with ControllerFocus as an IMenuPanel. Most members read _view, which is only
    /// assigned in Initialize, so the presenter is not usable until that call has been made.
    /// </summary>
    public class MainMenuPresenter : MonoBehaviour, IMenuPanel
    {
        /// <summary>
        /// Reports the view's visibility, so it depends on Initialize having set _view.
        /// </summary>
        bool IMenuPanel.Active { get { return _view.Visible; } }

        /// <summary>
        /// Set when the cartographer reports a newly created world and cleared by QuitToMenu.
        /// Because it is static, it outlives any single instance of this component. StartNewGame
        /// reads it to skip the randomize dialogue.
        /// </summary>
        static bool NEW_RANDOM_WORLD_CREATED;

        [SerializeField]
        LoadingScreenPresenter _loadingScreenPresenter;
        [SerializeField]
        NewGameMenuPresenter _newGameMenuPresenter;
        [SerializeField]
        OptionsMenuPresenter _optionsMenuPresenter;
        [SerializeField]
        CartographerMenuPresenter _cartographerMenuPresenter;
        [SerializeField]
        LeaderboardsMenuPresenter _leaderboardsMenuPresenter;
        [SerializeField]
        AudioSource _mainMenuTrack;
        [SerializeField]
        AudioSource _pauseMenuTrack;

        /// <summary>
        /// Assigned once in Initialize and shared with the child presenters.
        /// </summary>
        IMainMenuViewAdapter _view;
        /// <summary>
        /// The player who opened the menu, or null while it is hidden. Dialogues open for this
        /// player, and escape presses are matched against it.
        /// </summary>
        Rewired.Player _currentPlayerInput;
        /// <summary>
        /// Set by QuitToMenu so escape presses are ignored during the fade out.
        /// </summary>
        bool _suspend;
        /// <summary>
        /// True while a child presenter's view is open. It blocks escape handling and keeps the
        /// main menu object hidden.
        /// </summary>
        bool _childPanelOpen;
        /// <summary>
        /// Guards OnDestroy so it only unsubscribes when Initialize actually ran.
        /// </summary>
        bool _initialized;

        /// <summary>
        /// True only when the single-player background file loaded. StartGame uses it to choose the
        /// custom fade.
        /// </summary>
        bool _customBgd;
        /// <summary>
        /// Comes from the "default" resource. It is the fallback when a per-mode background is
        /// missing.
        /// </summary>
        Texture2D _defaultBgd;
        Texture2D _1pBgd;
        Texture2D _2pBgd;
        
        /// <summary>
        /// Loads options before applying frame-rate and VSync settings, because both values are
        /// read from Options.GraphicsSettings.
        /// </summary>
        void Awake()
        {
            Debug.Log("Stranded Deep Version: " + BuildInformation.BuildVersion.ToPaddedString());

            // Load general options
            Options.Load();

            // Initialize graphics properties
            GraphicsUtilities.SetFixedFrameRate(Options.GraphicsSettings.FixedFrameRate);
            // VSync is applied from the same loaded options right after the fixed frame rate.
            GraphicsUtilities.SetVSync(Options.GraphicsSettings.VerticalSync);
            QualitySettings.SetQualityLevel(QualitySettings.names.Length);

            // Fills the background textures and hands the default one to the view and the fader.
            LoadBackgroundTextures();
        }

        /// <summary>
        /// The null-conditional skips subscribing when no ControllerFocus instance exists.
        /// OnDestroy mirrors this.
        /// </summary>
        void Start()
        {
            ControllerFocus.Instance?.Subscribe(this);
        }

        /// <summary>
        /// Started at the end of Initialize. The canvas stays non-interactable from here until the
        /// last line, so buttons cannot be clicked while loading, checks or the fade are still
        /// running.
        /// </summary>
        IEnumerator<float> Start_Sequence()
        {
            _view.CanvasGroup.Interactable = false;
            // Only on first launch, when the previous state is None, is the fade color forced to
            // black. Returning from a game keeps the current fade color.
            if (Game.PreviousState == GameState.None) Fader.Instance.SetFadeColor(Color.black);
            // A duration of 0 covers the screen at once, behind the loading screen.
            Fader.Instance.FadeOut(0, FadeMode.Solid);
            _loadingScreenPresenter.Show();

            // Each progress event is followed by a one-frame yield so the loading screen can draw
            // the new text before the next blocking step.
            EventManager.RaiseEvent(new LoadingProgressChangedEvent("LOADING_PROGRESS_TEXT_INITIALIZING"));
            yield return 0;

            // The result is read once. On failure this loop keeps yielding every frame, so the
            // sequence does not go on, and the only way forward is the error dialogue's Accept,
            // which fades out and quits.
            var initialized = InitializeDrm();
            while (!initialized) yield return 0;

            // Authentication only starts after DRM initialization has returned true.
            EventManager.RaiseEvent(new LoadingProgressChangedEvent("LOADING_PROGRESS_TEXT_AUTHENTICATING"));
            yield return 0;

            // Same pattern as the DRM check. A false result leaves the sequence yielding here
            // while the dialogue offers the quit.
            var licenced = AuthenticateGame();
            while (!licenced) yield return 0;

            // The progress text is raised and given one frame to draw before the world is loaded.
            EventManager.RaiseEvent(new LoadingProgressChangedEvent("LOADING_PROGRESS_TEXT_LOADING_WORLD"));
            yield return 0;

            // Blocks until LoadWorld has finished, including any world creation it triggers.
            yield return Timing.WaitUntilDone(Timing.RunCoroutine(LoadWorld()));

            // Shows the current account's user name once authentication has passed.
            _view.UserNameLabel.Text = AccountUsers.Get().GetUserName();

            // Fade in
            _loadingScreenPresenter.Hide();

            // Just restart into the cartographer menu if that's where we were
            if (Game.PreviousState == GameState.MapEditor)
            {
                // When returning from the map editor, the fade is reset to solid and the
                // cartographer opens directly, skipping the intro fade. The click handler ignores
                // its sender, so null is fine.
                Fader.Instance.ResetFade(FadeMode.Solid, FadeDirection.Out);
                // Opening the cartographer here makes that view appear right away, without the
                // standard menu animation.
                CartographerButton_Click(null);
            }
            // Otherwise play the standard menu animation
            else
            {
                // Gives controller navigation a focused button before the fade in.
                SelectFirstButton();

                // Ramps AudioListener.volume from 0 to 1 over one second. It has to ignore time
                // scale because Show set Time.timeScale to 0, and with scaled time the tween would
                // not move.
                LeanTween.value(gameObject, 0, 1, 1).setOnUpdate((float value) => {
                    // Clamp01 keeps the tweened value inside the valid 0–1 volume range.
                    AudioListener.volume = Mathf.Clamp01(value);
                }).setIgnoreTimeScale(true);

                // Waits for the one-second fade in. ResetColor then undoes the black color forced
                // on first launch.
                yield return Fader.Instance.FadeIn_Async(1, FadeMode.Solid);
                // Restores the fader's color after the fade in is done.
                Fader.Instance.ResetColor();

                // The permission warning only appears on the normal path, after the screen is
                // visible.
                CheckFilePermissions();
            }

            // Change core settings and UI
            _view.CanvasGroup.Interactable = true;
        }

        /// <summary>
        /// A valid save in either mode, or a world seed file, means an existing world is loaded.
        /// When there is neither, a random world is created through the cartographer.
        /// </summary>
        IEnumerator<float> LoadWorld()
        {
            // Either the single-player or the co-op save being valid is enough to count as
            // existing save data.
            var saveFileExists = SaveManager.ValidateSaveFile(GameMode.SinglePlayer) ||
                SaveManager.ValidateSaveFile(GameMode.Coop);
            var worldExists = World.CheckWorldSeedFileExists();

            LoadingResult loadResult;
            if (!saveFileExists && !worldExists)
            {
                // The "creating world" text is shown one frame before creation starts.
                EventManager.RaiseEvent(new LoadingProgressChangedEvent("LOADING_PROGRESS_TEXT_CREATING_WORLD"));
                yield return 0;

                // Creation goes through the cartographer presenter, whose CreatedNewWorld event is
                // wired in Initialize.
                _cartographerMenuPresenter.CreateRandomWorld();
            }
            else
            {
                // Only this branch assigns loadResult, and only here is it read.
                loadResult = World.LoadWorld();
                if (!loadResult.Succeeded)
                {
                    // On failure the player gets an error dialogue. Accepting it disables New Game
                    // and opens the cartographer, so a working world has to be made first.
                    // CartographerMenuPresenter_CreatedNewWorld turns the button back on.
                    var dialogue = DialogueBox.Show(_currentPlayerInput, "MAIN_MENU_DB_ERROR_TITLE", "MAIN_MENU_DB_ERROR_LOAD_WORLD_DESC", DialogueButton.Ok, DialogueIcon.Warning, DialogueType.Base);
                    dialogue.Accept += () => {
                        _view.NewGameButton.Enabled = false;
                        _cartographerMenuPresenter.Show();
                    };
                }
            }
        }

        /// <summary>
        /// State None selects main-menu mode. The view is hidden first so that Show's "already
        /// visible" guard does not return early. User stats are loaded before Show, and player 0 is
        /// the one who owns the initial menu.
        /// </summary>
        public void Initialize(IMainMenuViewAdapter view)
        {
            Game.State = GameState.None;
            _view = view;
            // Hiding first lets the later Show call get past its visibility check.
            _view.Hide();

            // Initialize dependent presenters
            _newGameMenuPresenter.Initialize(_view);
            // The child presenters receive the same view adapter.
            _optionsMenuPresenter.Initialize(_view);
            _cartographerMenuPresenter.Initialize(_view);

            // Setup presenter editor events
            _newGameMenuPresenter.ShowView += MenuPresenter_ShowView;
            // Every child presenter reports show and hide through the same two handlers, which
            // keep _childPanelOpen and the main menu object in sync.
            _newGameMenuPresenter.HideView += MenuPresenter_HideView;
            // The new-game presenter calls back with its settings to start the game.
            _newGameMenuPresenter.StartCallback = StartNewGame;

            _optionsMenuPresenter.ShowView += MenuPresenter_ShowView;
            _optionsMenuPresenter.HideView += MenuPresenter_HideView;

            _cartographerMenuPresenter.ShowView += MenuPresenter_ShowView;
            _cartographerMenuPresenter.HideView += MenuPresenter_HideView;
            // Lets a world created in the cartographer re-enable New Game and refresh the continue
            // buttons.
            _cartographerMenuPresenter.CreatedNewWorld += CartographerMenuPresenter_CreatedNewWorld;

            _leaderboardsMenuPresenter.ShowView += MenuPresenter_ShowView;
            _leaderboardsMenuPresenter.HideView += MenuPresenter_HideView;

            // Validate controls and build
            CheckBuildVersion();
            // Button events must be attached before Show is called.
            SetControlEvents();
            // Lets any player's escape button toggle the pause menu.
            SubscribeToInputEvents();

            // Load user data
            var user = AccountUsers.Get().GetUserStats();

            // Stats are loaded from storage before their session values fill the labels.
            user.Load();
            UpdateUserStats(user.SessionStats);

            // Display main menu
            var player = ReInput.players.GetPlayer(0);
            // Player 0 owns the first menu, so dialogues raised during the sequence open for that
            // player.
            Show(player);

            // Runs as a MEC coroutine. Show has already set the time scale to 0, so the tween and
            // fade inside it must not depend on scaled time.
            Timing.RunCoroutine(Start_Sequence());
            // Set last, so that OnDestroy only cleans up after full initialization.
            _initialized = true;
        }

        /// <summary>
        /// Reads the DRM's Initialized flag without retrying. On false, the loading screen is
        /// hidden so the dialogue can be seen, the message is localized with the DRM name as its
        /// argument, and Accept fades out over 3 seconds before quitting.
        /// </summary>
        bool InitializeDrm()
        {
            var drm = AccountUsers.Get().Drm;
            var initialized = drm.Initialized;
            if (!initialized)
            { 
                _loadingScreenPresenter.Hide();

                var languageHandler = Localization.GetLanguageHandler();
                var drmError = languageHandler.Localize("MAIN_MENU_DB_ERROR_INITIALIZE_DRM_DESC", drm.Name);

                var dialogue = DialogueBox.Show(_currentPlayerInput, "TEXT_ERROR", drmError, DialogueButton.Ok, DialogueIcon.Warning, DialogueType.Base);
                dialogue.Accept += () => {
                    Fader.Instance.FadeOut(3, FadeMode.Solid, QuitToDesktop);
                };
            }

            return initialized;
        }

        /// <summary>
        /// Calls Authenticate once. On failure it behaves like InitializeDrm: it hides the loading
        /// screen, shows a localized error naming the DRM, and quits after a 3-second fade once the
        /// player accepts.
        /// </summary>
        bool AuthenticateGame()
        {
            var drm = AccountUsers.Get().Drm;
            // Returns the license result that Start_Sequence waits on.
            var licensed = drm.Authenticate();
            if (!licensed)
            {
                _loadingScreenPresenter.Hide();

                var languageHandler = Localization.GetLanguageHandler();
                var drmError = languageHandler.Localize("MAIN_MENU_DB_ERROR_AUTHENTICATE_DESC", drm.Name);

                var dialogue = DialogueBox.Show(_currentPlayerInput, "MAIN_MENU_DB_ERROR_TITLE", drmError, DialogueButton.Ok, DialogueIcon.Warning, DialogueType.Base);
                dialogue.Accept += () => {
                    Fader.Instance.FadeOut(3, FadeMode.Solid, QuitToDesktop);
                };
            }

            return licensed;
        }

        /// <summary>
        /// Because of short-circuit evaluation, FixFilePermissions only runs when the user folder
        /// already reports permissions. The warning appears if either check fails. Its visit button
        /// opens an external web page in the browser, and its close button does nothing more.
        /// </summary>
        void CheckFilePermissions()
        {
            if (!SystemSpecs.HasFilePermissions(SaveManager.GetUserFolderPath()) || !LegacyUtilities.FixFilePermissions())
            {
                // The dialogue has two buttons, visit and close, and a warning icon.
                var dialogue = DialogueBox.Show(_currentPlayerInput, "MAIN_MENU_DB_WARNING_TITLE", "MAIN_MENU_DB_FILE_PERMISSIONS_DESC", "MAIN_MENU_DB_BUTTON_VISIT", "MAIN_MENU_DB_BUTTON_CLOSE", string.Empty, DialogueIcon.Warning, DialogueType.Base);
                dialogue.Accept += () => Application.OpenURL("https://steamcommunity.com/app/313120/discussions/8/1694919808752415646/");
            }
        }

        /// <summary>
        /// Fills the version label with the padded build version.
        /// </summary>
        void CheckBuildVersion()
        {
            _view.VersionNumberLabel.Text = BuildInformation.BuildVersion.ToPaddedString();
        }
        
        /// <summary>
        /// The ControllerFocus unsubscribe always runs. Everything after it depends on state that
        /// Initialize sets up, so it is skipped when Initialize never ran.
        /// </summary>
        void OnDestroy()
        {
            // Mirrors the subscription made in Start.
            ControllerFocus.Instance?.Unsubscribe(this);

            // Without this guard, the later lines would dereference a _view that was never set.
            if (!_initialized) return;

            _view.HideView -= _newGameMenuPresenter.Hide;
            _view.HideView -= _optionsMenuPresenter.Hide;
            _view.HideView -= _cartographerMenuPresenter.Hide;
            
            _newGameMenuPresenter.ShowView -= MenuPresenter_ShowView;
            _newGameMenuPresenter.HideView -= MenuPresenter_HideView;

            _optionsMenuPresenter.ShowView -= MenuPresenter_ShowView;
            _optionsMenuPresenter.HideView -= MenuPresenter_HideView;
            
            _cartographerMenuPresenter.ShowView -= MenuPresenter_ShowView;
            _cartographerMenuPresenter.HideView -= MenuPresenter_HideView;

            _leaderboardsMenuPresenter.ShowView -= MenuPresenter_ShowView;
            _leaderboardsMenuPresenter.HideView -= MenuPresenter_HideView;

            // Detaches the world-created handler that was added in Initialize.
            _cartographerMenuPresenter.CreatedNewWorld -= CartographerMenuPresenter_CreatedNewWorld;
           
            // Removes the escape delegates added in Initialize.
            UnsubscribeFromInputEvents();

            // Drops the texture references held by this component.
            _defaultBgd = null;
            _1pBgd = null;
            _2pBgd = null;
        }

        /// <summary>
        /// The Options handler is shared by the main and pause menus. The continue buttons also
        /// change the background when they are selected or hovered.
        /// </summary>
        void SetControlEvents()
        {
            _view.NewGameButton.Click += NewGameButton_Click;

            _view.ContinueButton.Click += ContinueButton_Click;
            _view.ContinueButton.Selected += ContinueButton_Selected;
            _view.ContinueButton.MouseEnter += ContinueButton_MouseEnter;

            _view.ContinueCoopButton.Click += ContinueCoopButton_Click;
            _view.ContinueCoopButton.Selected += ContinueCoopButton_Selected;
            _view.ContinueCoopButton.MouseEnter += ContinueCoopButton_MouseEnter;

            _view.CartographerButton.Click += CartographerButton_Click;

            _view.LeaderboardsButton.Click += LeaderboardsButton_Click;

            _view.OptionsButton.Click += OptionsButton_Click;

            _view.QuitToDesktopButton.Click += QuitToDesktopButton_Click;

            _view.ResumePauseButton.Click += ResumePauseButton_Click;

            // The pause menu's Options button uses the same handler as the main menu's.
            _view.OptionsPauseButton.Click += OptionsButton_Click;

            _view.QuitGamePauseButton.Click += QuitGamePauseButton_Click;
            
            _view.QuitToDesktopPauseButton.Click += QuitToDesktopPauseButton_Click;
        }

        /// <summary>
        /// Registers the escape handler on every player in RewiredUtilities.Players, so any player
        /// can open the pause menu.
        /// </summary>
        void SubscribeToInputEvents()
        {
            for (int j = 0; j < RewiredUtilities.Players.Count; j++)
            {
                var player = RewiredUtilities.Players[j];
                player.AddInputEventDelegate(RewiredPlayer_EscapeButtonDown, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, RewiredAction.UI_Escape);
            }
        }

        /// <summary>
        /// Checks ReInput.isReady first, because Rewired may already be gone during shutdown when
        /// this object is destroyed.
        /// </summary>
        void UnsubscribeFromInputEvents()
        {
            if (!ReInput.isReady) return;

            for (int j = 0; j < RewiredUtilities.Players.Count; j++)
            {
                var player = RewiredUtilities.Players[j];
                player.RemoveInputEventDelegate(RewiredPlayer_EscapeButtonDown, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, RewiredAction.UI_Escape);
            }
        }

        /// <summary>
        /// Main-menu music plays while the state is None, and pause music plays otherwise. Time
        /// scale drops to 0. The player's in-game camera is frozen, or skipped when there is none.
        /// Other players' input maps are disabled, and the owner's maps switch from Default to Menu
        /// with the earlier state cached so Hide can restore it.
        /// </summary>
        void Show(Rewired.Player input)
        {
            // If we are already visible, don't do anything
            if (_view.Visible) return;

            // Pauses the soundtrack while the menu track plays.
            SoundtrackManager.Instance?.PauseTracks();

            var track = (Game.State == GameState.None) ? _mainMenuTrack : _pauseMenuTrack;
            // The menu track is picked by game state.
            track.Play();

            // The cursor is confined and shown while the menu is open.
            Cursor.lockState = CursorLockMode.Confined;
            Cursor.visible = true;

            // Pause game time
            Time.timeScale = 0;

            // Freeze player so it can be accessed centrally
            var player = RewiredUtilities.GetPlayerFromInput(input);
            // GetPlayerFromInput can return null, for example on the main menu where no player
            // exists in the world, so the freeze is skipped.
            player?.PlayerCamera.Freeze(true);
            _currentPlayerInput = input;

            // Other players' maps are disabled so only the menu owner can move through the menu.
            RewiredUtilities.DisableMaps(RewiredUtilities.GetOtherPlayers(_currentPlayerInput));
            RewiredUtilities.SetAndCacheMapsEnabled(_currentPlayerInput, false, RewiredMapCategory.Default);
            // The owner's Menu category is turned on after its Default category has been disabled
            // and cached.
            RewiredUtilities.SetAndCacheMapsEnabled(_currentPlayerInput, true, RewiredMapCategory.Menu);

            // Announces that the menu has opened for this player's id.
            EventManager.RaiseEvent(new MainMenuOpenedEvent(_currentPlayerInput.id, true));

            InitializeControls();

            // On the main menu the labels show stored session stats. In a new or loaded game they
            // show live values instead. Any other state leaves the labels as they were.
            if (Game.State == GameState.None)
            {
                var stats = AccountUsers.Get().GetUserStats().SessionStats;
                UpdateUserStats(stats);
            }
            else if (Game.State == GameState.NewGame_Create || Game.State == GameState.LoadGame)
            {
                // The session duration is floored to whole seconds. For example, 3725.6 becomes
                // 3725, which shows as "0d 01h 02m".
                UpdateUserStats(Singleton<GameCalendar>.Instance.DaysElapsed, Mathf.FloorToInt(Singleton<GameTime>.Instance.SessionDuration));
            }

            _view.Show();

            // Focuses the first button of whichever control group is now active.
            SelectFirstButton();
        }

        /// <summary>
        /// Undoes Show in reverse. It reads _currentPlayerInput.id, so it has to run while the
        /// owner is still set, and clearing it at the end lets a different player open the menu
        /// next.
        /// </summary>
        void Hide()
        {
            // If we are already hidden, don't do anything
            if (!_view.Visible) return;

            // Resume game time
            _mainMenuTrack.Stop();
            _pauseMenuTrack.Stop();
            // Resumes the soundtrack that Show paused.
            SoundtrackManager.Instance?.ResumeTracks();

            // The cursor is locked and hidden again for gameplay.
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;

            // Resume time
            Time.timeScale = 1;

            // Unfreeze player so it can be accessed by others again
            var player = RewiredUtilities.GetPlayerFromInput(_currentPlayerInput);
            // Unfreezes the owner's camera, skipping it when the player is null.
            player?.PlayerCamera.Freeze(false);
            // The closing event is raised with the same player id used when the menu opened.
            EventManager.RaiseEvent(new MainMenuOpenedEvent(_currentPlayerInput.id, false));
            // The other players' maps are restored from the state Show cached, not simply switched
            // back on.
            RewiredUtilities.RestoreMapsEnabled(RewiredUtilities.GetOtherPlayers(_currentPlayerInput));
            RewiredUtilities.SetAndCacheMapsEnabled(_currentPlayerInput, true, RewiredMapCategory.Default);
            RewiredUtilities.SetAndCacheMapsEnabled(_currentPlayerInput, false, RewiredMapCategory.Menu);
            // Clearing the owner lets any player open the menu next time.
            _currentPlayerInput = null;
            
            _view.Hide();
        }

        /// <summary>
        /// State None shows the main-menu group and refreshes the continue buttons. Any other state
        /// shows the pause group. Navigation is rebuilt afterwards because the visible buttons have
        /// changed.
        /// </summary>
        private void InitializeControls()
        {
            if (Game.State == GameState.None)
            {
                _view.MainMenuControlGroup.SetActive(true);
                _view.PauseMenuControlGroup.SetActive(false);

                ValidateContinueButtons();
            }
            else
            {
                _view.MainMenuControlGroup.SetActive(false);
                _view.PauseMenuControlGroup.SetActive(true);
            }

            // Navigation is rebuilt after the active group changes.
            _view.SetNavigation();
        }

        /// <summary>
        /// Each continue button appears only when its mode has a valid save.
        /// </summary>
        void ValidateContinueButtons()
        {         
            var isValidSavefile = SaveManager.ValidateSaveFile(GameMode.SinglePlayer);
            if (isValidSavefile) _view.ContinueButton.Show();
            else _view.ContinueButton.Hide();

            var isValidCoopSavefile = SaveManager.ValidateSaveFile(GameMode.Coop);
            if (isValidCoopSavefile)
            {
                _view.ContinueCoopButton.Show();

                // The co-op button is enabled only when Rewired reports exactly two players.
                // ContinueCoopButton_Click separately checks how many players are connected.
                _view.ContinueCoopButton.Enabled = ReInput.players.playerCount == 2;      
            }
            else _view.ContinueCoopButton.Hide();
        }

        void UpdateUserStats(Prinelix.Obfuscated.Users.Stats stats)
        {
            // Forwards the stored days and seconds.
            UpdateUserStats(stats.DaysSurvived, stats.TimePlayed);
        }

        /// <summary>
        /// For example, 90061 seconds is 1 day, 1 hour, 1 minute and 1 second, which shows as "1d
        /// 01h 01m". Days are not padded and seconds are dropped.
        /// </summary>
        void UpdateUserStats(int days, int seconds)
        {
            _view.UserDetailsDaysLabel.Text = days.ToString();

            var timeSpan = TimeSpan.FromSeconds(seconds);
            _view.UserDetailsHoursLabel.Text = $"{timeSpan.Days:0}d {timeSpan.Hours:00}h {timeSpan.Minutes:00}m";
        }

        /// <summary>
        /// Escape presses are ignored on the main menu, during the showcase, while a level is
        /// loading, while a child panel is open, and after QuitToMenu. Otherwise, the owner's press
        /// closes the open menu, another player's press is ignored while it is open, and any player
        /// can open it when it is hidden.
        /// </summary>
        void RewiredPlayer_EscapeButtonDown(InputActionEventData eventData)
        {
            // Ignore input if main menu should not be opened
            if (_suspend || _childPanelOpen || Game.State == GameState.None || Game.State == GameState.NewGame_Showcase || LevelLoader.IsLoading())
            {
                return;
            }

            // Check if we are already visible & viewable with current input
            if (_view.Visible && _currentPlayerInput == eventData.player)
            {
                // Only the player who opened the menu can close it with escape.
                Hide();
                return;
            }
            // Check if we aren't visible and not already visible so we can open with new input
            else if (!_view.Visible && _currentPlayerInput == null)
            {
                // Only opens when the menu is hidden and has no owner.
                Show(eventData.player);
            }
        }

        /// <summary>
        /// Hides the main menu while a child view is shown.
        /// </summary>
        void MenuPresenter_ShowView()
        {
            _childPanelOpen = true;
            _view.MainMenuGameObject.SetActive(false);
        }

        void MenuPresenter_HideView()
        {
            // Clears the child flag and reshows the main menu, then focuses a button again for
            // controller navigation.
            _childPanelOpen = false;
            _view.MainMenuGameObject.SetActive(true);

            // Focus returns to the first button of the active group.
            SelectFirstButton();
        }

        /// <summary>
        /// Marks a random world as ready for this session, re-enables New Game after a failed world
        /// load, and refreshes the continue buttons against the new saves.
        /// </summary>
        void CartographerMenuPresenter_CreatedNewWorld()
        {
            NEW_RANDOM_WORLD_CREATED = true;
            _view.NewGameButton.Enabled = true;

            // The save files may have changed, so the continue buttons are rechecked.
            ValidateContinueButtons();
        }

        /// <summary>
        /// If either mode has a save of the current version, the player has to confirm before the
        /// new-game menu opens. Choosing No does nothing.
        /// </summary>
        void NewGameButton_Click(object sender)
        {
            var isValidSingleplayerFile = SaveManager.CheckSaveFileVersion(GameMode.SinglePlayer) || SaveManager.CheckSaveFileVersion(GameMode.Coop);
            if (isValidSingleplayerFile)
            {
                var dialogue = DialogueBox.Show(_currentPlayerInput, "MAIN_MENU_DB_NEW_GAME_TITLE", "MAIN_MENU_DB_NEW_GAME_DESC", DialogueButton.YesNo, DialogueIcon.None, DialogueType.Base);
                // The new-game view opens only when the player accepts.
                dialogue.Accept += () => _newGameMenuPresenter.Show();
            }
            else
            {
                // Without an existing save, the new-game menu opens with no confirmation.
                _newGameMenuPresenter.Show();
            }
        }

        /// <summary>
        /// Loads the single-player save with one player into scene 3.
        /// </summary>
        void ContinueButton_Click(object sender)
        {
            // Uses the load-game state, which allows the custom background fade.
            StartGame(1, GameState.LoadGame, 3);
        }

        void ContinueCoopButton_Click(object sender)
        {
            // Co-op needs at least two connected players. Otherwise a warning appears and nothing
            // starts.
            if (RewiredUtilities.ConnectedPlayers.Count() < 2)
            {
                DialogueBox.Show(_currentPlayerInput, "MAIN_MENU_DB_WARNING_TITLE", "MAIN_MENU_DB_WARNING_DESC_NO_CONTROLLERS_ASSIGNED", DialogueButton.Ok, DialogueIcon.Warning, DialogueType.Base);
                return;
            }

            // Starts the two-player load into scene 3.
            StartGame(2, GameState.LoadGame, 3);
        }

        void CartographerButton_Click(object sender)
        {
            // Opens the cartographer, which raises ShowView.
            _cartographerMenuPresenter.Show();
        }

        void LeaderboardsButton_Click(object sender)
        {
            // Does not open the leaderboards while DialogueBox.Notifying is true.
            if (DialogueBox.Notifying) return;

            // Opens the leaderboards for the menu owner.
            _leaderboardsMenuPresenter.Show(_currentPlayerInput);
        }

        void OptionsButton_Click(object sender)
        {
            // Opens the options for the menu owner.
            _optionsMenuPresenter.Show(_currentPlayerInput);
        }

        void QuitToDesktopButton_Click(object sender)
        {
            var dialogue = DialogueBox.Show(_currentPlayerInput, "MAIN_MENU_DB_QUIT_TO_DESKTOP_TITLE", "MAIN_MENU_DB_QUIT_TO_DESKTOP_DESC", DialogueButton.YesNo, DialogueIcon.None, DialogueType.Base);
            // Quits only if the player accepts.
            dialogue.Accept += QuitToDesktop;
        }

        void QuitGamePauseButton_Click(object sender)
        {
            var dialogue = DialogueBox.Show(_currentPlayerInput, "MAIN_MENU_DB_QUIT_TITLE", "MAIN_MENU_DB_QUIT_DESC", DialogueButton.YesNo, DialogueIcon.None, DialogueType.Base);
            // Accepting returns to the main menu through QuitToMenu.
            dialogue.Accept += QuitToMenu;
        }

        void QuitToDesktopPauseButton_Click(object sender)
        {
            var dialogue = DialogueBox.Show(_currentPlayerInput, "MAIN_MENU_DB_QUIT_TO_DESKTOP_TITLE", "MAIN_MENU_DB_QUIT_TO_DESKTOP_DESC", DialogueButton.YesNo, DialogueIcon.None, DialogueType.Base);
            // Same confirmation as on the main menu.
            dialogue.Accept += QuitToDesktop;
        }

        void ResumePauseButton_Click(object sender)
        {
            // Resuming is the same as closing the menu.
            Hide();
        }

        /// <summary>
        /// Falls back to the default background. It returns early when there is no texture or the
        /// texture is already shown, which avoids resetting the view and the fader's custom texture
        /// for nothing.
        /// </summary>
        void ContinueButton_Selected(object sender)
        {
            // Uses the single-player background, or the default one if that is missing.
            var tex = _1pBgd ?? _defaultBgd;
            if (tex == null || _view.BackgroundTexture.Texture == tex) return;
            SetBackgroundTexture(tex);
        }

        /// <summary>
        /// Same as ContinueButton_Selected, but with the co-op background.
        /// </summary>
        void ContinueCoopButton_Selected(object sender)
        {
            // Uses the co-op background, or the default one if that is missing.
            var tex = _2pBgd ?? _defaultBgd;
            if (tex == null || _view.BackgroundTexture.Texture == tex) return;
            SetBackgroundTexture(tex);
        }

        /// <summary>
        /// Hover is ignored while a fade runs, so the fader's custom texture does not change
        /// partway through a fade.
        /// </summary>
        void ContinueButton_MouseEnter(object sender)
        {
            if (Fader.Instance.IsFading) return;
            // Hovering shares the select logic once no fade is running.
            ContinueButton_Selected(sender);
        }

        /// <summary>
        /// Same fade guard as the single-player hover.
        /// </summary>
        void ContinueCoopButton_MouseEnter(object sender)
        {
            if (Fader.Instance.IsFading) return;
            // Shares the co-op select logic.
            ContinueCoopButton_Selected(sender);
        }

        /// <summary>
        /// Resets the session stats and rebases the stored stats. Single player goes to the
        /// showcase state in scene 2, and co-op goes to the create state in scene 3. The settings
        /// are stored in Options.CustomSettings before any start path runs.
        /// </summary>
        void StartNewGame(NewGameSettings settings)
        {
            // Reset stats for session
            var stats = AccountUsers.Get().GetUserStats();
            // The session counters restart from zero for the new game.
            stats.SessionStats.Reset();
            stats.Rebase();

            // Determine game parameters
            int players = 1;
            GameState state = GameState.NewGame_Showcase;
            int scene = 2;
            if (settings.Mode == NewGameMode.Cooperative)
            {
                players = 2;
                state = GameState.NewGame_Create;
                scene = 3;
            }

            // Saved before starting, so the loaded scene can read it.
            Options.CustomSettings = new CustomSettings(settings);

            // Existing worlds start at once. A random world starts at once only if one was already
            // generated this session; otherwise the randomize dialogue runs first and starts the
            // game from its callback. Any other world mode starts nothing here.
            if (settings.World == NewGameWorldMode.Existing || 
                settings.World == NewGameWorldMode.Random && NEW_RANDOM_WORLD_CREATED)
            {
                // Starts with the mode's player count, state and scene.
                StartGame(players, state, scene);
            }
            else if (settings.World == NewGameWorldMode.Random)
            {
                // The callback captures the locals chosen above, so the game starts later with the
                // same mode.
                _cartographerMenuPresenter.ShowRandomizeWorldDialogue_NoInput(() => StartGame(players, state, scene));
            }
        }

        /// <summary>
        /// Restores time scale because the menu had paused it. It disables interaction so repeated
        /// clicks cannot start a second load, stores the player count and state on Game, then fades
        /// for 3 seconds before loading the scene additively.
        /// </summary>
        void StartGame(int players, GameState state, int scene)
        {
            // Un-pause the game if paused
            Time.timeScale = 1;

            // Prevents a second start while the fade runs.
            _view.CanvasGroup.Interactable = false;
            Game.PlayerCount = players;
            // The state is set before the fade, so the rest of the game sees the new state during
            // loading.
            Game.State = state;

            // The custom fade uses the background image last given to the fader. It is chosen only
            // for the LoadGame state, and only when a 1p background file was found.
            var mode = state == GameState.LoadGame && _customBgd ? FadeMode.Custom : FadeMode.Solid;

            // The level loads only after the fade out has finished.
            Fader.Instance.FadeOut(3, mode, () => {            
                LoadLevel(scene, LoadSceneMode.Additive);
            });
        }

        /// <summary>
        /// Clears the random-world flag so the next new game asks again. It also sets _suspend,
        /// which blocks escape during the 3-second fade before Game.QuitToMenu runs.
        /// </summary>
        public void QuitToMenu()
        {
            NEW_RANDOM_WORLD_CREATED = false;
            _view.CanvasGroup.Interactable = false;
            // Escape is ignored from here on, while the menu is leaving.
            _suspend = true;

            // Hands off to Game.QuitToMenu once the screen is covered.
            Fader.Instance.FadeOut(3, FadeMode.Solid, Game.QuitToMenu);
        }

        /// <summary>
        /// Used as the Accept target in the quit and DRM dialogues.
        /// </summary>
        void QuitToDesktop()
        {
            Game.QuitToDesktop();
        }

        /// <summary>
        /// Locks and hides the cursor for gameplay, then hands the started and finished callbacks
        /// to LevelLoader.
        /// </summary>
        public void LoadLevel(int level, LoadSceneMode mode = LoadSceneMode.Additive)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;

            // LevelLoader calls these two handlers back as the load moves along.
            LevelLoader.LoadLevel(level, mode, SceneLoad_Started, SceneLoad_Finished);
        }

        /// <summary>
        /// Closes the menu, which restores time scale and inputs, and shows the loading screen
        /// while the scene loads.
        /// </summary>
        void SceneLoad_Started()
        {
            // Hides the menu before the loading screen is shown.
            Hide();

            _loadingScreenPresenter.Show();
        }

        /// <summary>
        /// Runs when LevelLoader reports the scene has finished loading.
        /// </summary>
        void SceneLoad_Finished()
        {
            // Hide the loading screen
            _loadingScreenPresenter.Hide();

            // Hide background texture if it is still active
            _view.BackgroundTexture.Enabled = false;
            // Turns off the whole background object as well as the component.
            _view.BackgroundTexture.transform.gameObject.SetActive(false);
        }

        /// <summary>
        /// Picks the pause group if it is active and the main-menu group otherwise, then selects
        /// its first child. That child must carry an IButtonViewAdapter.
        /// </summary>
        public void SelectFirstButton()
        {
            // Which group is active decides where focus goes.
            var rootTransform = _view.PauseMenuControlGroup.activeSelf ? _view.PauseMenuControlGroup.transform : _view.MainMenuControlGroup.transform;

            var firstObject = rootTransform.GetFirstChild(true);
            var buttonPresenter = firstObject.GetInterface<IButtonViewAdapter>();
            // Sets the focus for controller navigation.
            buttonPresenter.Select();
        }

        /// <summary>
        /// The default background is read from raw image bytes in the "default" TextAsset. If the
        /// resource is missing, null is passed on to the view. The single-player and co-op
        /// backgrounds come from files, and _customBgd depends only on the single-player one.
        /// </summary>
        void LoadBackgroundTextures()
        {
            var backgroundAsset = Resources.Load<TextAsset>("default");
            // Resources.Load returns null when the asset is missing, which leaves the default
            // texture null.
            if (backgroundAsset != null) _defaultBgd = LoadTextureBytes(backgroundAsset.bytes);
            SetBackgroundTexture(_defaultBgd);

            // Each per-mode background is null when its file is absent or its image fails to
            // decode.
            _1pBgd = LoadTextureBytes(FilePath.DYNAMIC_BACKGROUND_FILE);
            _2pBgd = LoadTextureBytes(FilePath.DYNAMIC_BACKGROUND_FILE_COOP);
            // Only the single-player background enables the custom fade.
            _customBgd = _1pBgd != null;
        }

        /// <summary>
        /// Reactivates the background object if something deactivated it, such as
        /// SceneLoad_Finished. It also passes the texture to the fader, which uses it for
        /// FadeMode.Custom.
        /// </summary>
        void SetBackgroundTexture(Texture2D texture)
        {
            if (!_view.BackgroundTexture.transform.gameObject.activeSelf)
            {
                // Turns the component back on when its object was inactive.
                _view.BackgroundTexture.Enabled = true;
                _view.BackgroundTexture.transform.gameObject.SetActive(true);
            }

            _view.BackgroundTexture.Texture = texture;
            // Keeps the fader's custom image the same as the displayed background.
            Fader.Instance.SetCustomTexture(texture);
        }

        /// <summary>
        /// Returns null when the file does not exist. Otherwise it reads the whole file into a
        /// buffer sized to the file length.
        /// </summary>
        Texture2D LoadTextureBytes(string path)
        {
            if (!System.IO.File.Exists(path)) return null;

            byte[] bytes;
            using (var fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                bytes = new byte[fs.Length];
                // Reads the file's bytes into the buffer.
                fs.Read(bytes, 0, (int)fs.Length);
            }

            return LoadTextureBytes(bytes);
        }

        /// <summary>
        /// Starts from a 1×1 texture that LoadImage replaces with the decoded image's size. Null
        /// bytes or a failed decode both give null.
        /// </summary>
        Texture2D LoadTextureBytes(byte[] bytes)
        {
            if (bytes == null) return null;

            var texture = new Texture2D(1, 1);
            // LoadImage decodes PNG or JPG data and returns false when the bytes are not a
            // decodable image.
            var loadSuccess = texture.LoadImage(bytes);
            if (!loadSuccess) return null;

            // Returns the decoded texture.
            return texture;
        }

    }
}
