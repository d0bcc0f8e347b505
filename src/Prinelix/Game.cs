using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Prinelix
{
    /// <summary>
    /// The state of the running game: what it is doing, how many play it, and leaving it.
    /// </summary>
    public static class Game
    {
        private const int MAIN_MENU_SCENE = 1;

        private static GameState _state;

        /// <summary>
        /// Setting the state keeps the one it replaces in PreviousState.
        /// </summary>
        public static GameState State
        {
            get { return _state; }
            set
            {
                PreviousState = _state;
                _state = value;
            }
        }

        public static GameState PreviousState { get; private set; }

        /// <summary>
        /// Two or more players make a co-op game, which has its own save file.
        /// </summary>
        public static GameMode Mode
        {
            get { return PlayerCount > 1 ? GameMode.Coop : GameMode.SinglePlayer; }
        }

        public static int PlayerCount { get; set; } = 1;

        /// <summary>
        /// True once QuitToDesktop has run, so singletons are not looked up again while the game
        /// shuts down.
        /// </summary>
        public static bool IsQuitting { get; private set; }

        public static event Action Quitting;

        /// <summary>
        /// Reloads the main menu scene, which unloads the game. The state is left for the main
        /// menu to set, so it still sees the state the game ended in as the previous one.
        /// </summary>
        public static void QuitToMenu()
        {
            SceneManager.LoadScene(MAIN_MENU_SCENE);
        }

        public static void QuitToDesktop()
        {
            IsQuitting = true;
            Quitting?.Invoke();
            Application.Quit();
        }

        /// <summary>
        /// One camera viewport per player, stacked top to bottom in player order across the full
        /// width: one player fills the screen, two split it into halves.
        /// </summary>
        public static Rect[] GetScreenLayoutForPlayers()
        {
            Rect[] rects = new Rect[PlayerCount];
            float height = 1f / PlayerCount;
            for (int i = 0; i < PlayerCount; i++)
            {
                rects[i] = new Rect(0f, 1f - (i + 1) * height, 1f, height);
            }
            return rects;
        }
    }
}
