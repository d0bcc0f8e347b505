// Stand-in for Steamworks.SteamAPI (Steamworks.NET): starts the local sign-in stand-in and pumps its callbacks.
namespace Steamworks
{
    /// <summary>
    /// Starts and stops the Steam stand-in. There is no Steam client: the user is this machine's user,
    /// stats and achievements live in memory and server calls complete with a failure.
    /// </summary>
    public static class SteamAPI
    {
        /// <summary>
        /// Starts the stand-in. Always succeeds.
        /// </summary>
        public static bool Init()
        {
            SteamState.Initialized = true;
            return true;
        }

        /// <summary>
        /// Stops the stand-in: pending results are dropped, registrations and in-memory stats cleared.
        /// </summary>
        public static void Shutdown()
        {
            SteamState.Initialized = false;
            SteamState.Clear();
            CallbackDispatcher.Clear();
        }

        /// <summary>
        /// Delivers the callbacks and call results that are pending.
        /// </summary>
        public static void RunCallbacks()
        {
            if (!SteamState.Initialized)
                return;

            CallbackDispatcher.RunPending();
        }
    }
}
