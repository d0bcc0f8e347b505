// Stand-in state for the Steamworks API (Steamworks.NET): the local user, the app id and the in-memory stats.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Steamworks
{
    /// <summary>
    /// What the stand-in knows: whether it was started, who the user is, and the stats and
    /// achievements set during this run.
    /// </summary>
    internal static class SteamState
    {
        private const ulong IndividualPublicBase = 0x0110000100000000UL;

        public static bool Initialized;
        public static bool StatsLoaded;
        public static readonly Dictionary<string, int> Stats = new Dictionary<string, int>();
        public static readonly Dictionary<string, bool> Achievements = new Dictionary<string, bool>();
        public static readonly List<string> UnstoredAchievements = new List<string>();

        public static void RequireInitialized()
        {
            if (!Initialized)
                throw new InvalidOperationException("Steamworks is not initialized.");
        }

        public static void Clear()
        {
            StatsLoaded = false;
            Stats.Clear();
            Achievements.Clear();
            UnstoredAchievements.Clear();
        }

        /// <summary>
        /// The user name of this machine's user.
        /// </summary>
        public static string UserName => Environment.UserName;

        /// <summary>
        /// A Steam id of an individual account whose account number is the FNV-1a hash of the user name.
        /// </summary>
        public static ulong UserSteamId
        {
            get
            {
                uint hash = 2166136261;
                foreach (byte b in Encoding.UTF8.GetBytes(UserName ?? string.Empty))
                {
                    hash ^= b;
                    hash *= 16777619;
                }

                if (hash == 0)
                    hash = 1;

                return IndividualPublicBase | hash;
            }
        }

        /// <summary>
        /// The app id as Steam finds it: the SteamAppId environment variable, else steam_appid.txt in
        /// the working folder, else 0.
        /// </summary>
        public static uint AppId
        {
            get
            {
                string text = Environment.GetEnvironmentVariable("SteamAppId");
                if (string.IsNullOrWhiteSpace(text))
                {
                    string file = Path.Combine(Directory.GetCurrentDirectory(), "steam_appid.txt");
                    if (File.Exists(file))
                        text = File.ReadAllText(file);
                }

                return uint.TryParse(text?.Trim(), out uint id) ? id : 0u;
            }
        }
    }
}
