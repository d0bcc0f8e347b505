using System;
using System.Text;
using Prinelix;
using Prinelix.Obfuscated.Users;
using UnityEngine;
using Steamworks;

/// <summary>
/// Defines a Monobehaviour wrapper for the Steamworks API.
/// </summary>
[DisallowMultipleComponent]
class SteamManager : MonoBehaviour, IDRM, IUserDataProvider
{
    public string Name => "Steam";

    /// <summary>
    /// The singleton instance of the <see cref="SteamManager"/>.
    /// </summary>
    public static SteamManager Instance { get; private set; }

    bool m_bInitialized;
    SteamAPIWarningMessageHook_t m_SteamAPIWarningMessageHook;

    /// <summary>
    /// Gets whether the Steam API was initialized properly.
    /// </summary>
    public bool Initialized => m_bInitialized;

    /// <summary>
    /// Raised when the Steam debug text hook has been called.
    /// </summary>
    /// <param name="nSeverity">Level of the message.</param>
    /// <param name="pchDebugText">Debug text message content.</param>
    static void SteamAPIDebugTextHook(int nSeverity, StringBuilder pchDebugText)
    {
        // if you're running in the debugger, only warnings (nSeverity >= 1) will be sent
        // if you add -debug_steamapi to the command-line, a lot of extra informational messages will also be sent
        Debug.LogWarning(pchDebugText);
    }

    /// <summary>
    /// Executes when the instance of this behaviour script is being loaded.
    /// </summary>
    void Awake()
    {
        // A second copy destroys its own object and returns before touching Steam, so the API is
        // initialised and shut down by one instance only.
        if (Instance != null)
        {
            UnityEngine.Object.Destroy(gameObject);
            return;
        }

        Instance = this;

        // Only one instance of SteamManager at a time!
        if (!Packsize.Test())
            Debug.LogError("[Steamworks.NET] Packsize Test returned false, the wrong version of Steamworks.NET is being run in this platform.", this);

        // Both version checks only log; initialisation is still attempted after a failure.
        if (!DllCheck.Test())
            Debug.LogError("[Steamworks.NET] DllCheck Test returned false, One or more of the Steamworks binaries seems to be the wrong version.", this);

        // Every Steam call in this class and in SteamWorkshop is gated on this flag, so a failed
        // Init leaves the game running without Steam features.
        m_bInitialized = SteamAPI.Init();
        if (!m_bInitialized)
            Debug.LogError("[Steamworks.NET] SteamAPI_Init() failed. Refer to Valve's documentation or the comment above this line for more information.", this);
    }

    /// <summary>
    /// Executes after <see cref="Awake"/> and right before any <see cref="Update"/> methods are called.
    /// </summary>
    void OnEnable()
    {
        // Re-claims the singleton when this instance is re-enabled after the slot was cleared.
        if (Instance == null)
            Instance = this;

        if (!m_bInitialized)
            return;

        // The delegate is kept in a field so it stays referenced while native code holds the hook,
        // and it is registered once per instance.
        if (m_SteamAPIWarningMessageHook == null)
        {
            m_SteamAPIWarningMessageHook = new SteamAPIWarningMessageHook_t(SteamAPIDebugTextHook);
            SteamClient.SetWarningMessageHook(m_SteamAPIWarningMessageHook);
        }
    }

    /// <summary>
    /// Executes when the behaviour is marked for desctruction.
    /// </summary>
    void OnDestroy()
    {
        // A duplicate destroyed in Awake must not clear the live instance or shut Steam down.
        if (Instance != this)
            return;

        Instance = null;

        if (!m_bInitialized)
            return;

        SteamAPI.Shutdown();
    }

    /// <summary>
    /// Executes every engine tick.
    /// </summary>
    void Update()
    {
        // Steam callbacks and call results, including the Workshop query, are only delivered while
        // RunCallbacks is pumped here each frame.
        if (!m_bInitialized)
            return;

        // Run Steam client callbacks
        SteamAPI.RunCallbacks();
    }
    
    /// <summary>
    /// Determines whether the user is in licensed ownership of the content.
    /// </summary>
    /// <returns><c>True</c> if user is licensed owner; other wise <c>False</c>.</returns>
    public bool Authenticate() => SteamApps.BIsAppInstalled(SteamUtils.GetAppID());

    /// <summary>
    /// Gets the current user name.
    /// </summary>
    /// <returns>A user name.</returns>
    public string GetUserName()
    {
        // Someone forgot to initialize the behaviour.
        if (!m_bInitialized)
            return Prinelix.Utilities.UGUI.UGUITools.FormatColor("Error: Cannot connect to Steam", "953019");

        // Returns an error string instead of a name when Steam is not initialised, so callers can
        // show it directly.
        return SteamFriends.GetPersonaName();
    }

    /// <summary>
    /// Gets the current user id.
    /// </summary>
    /// <returns>A unique user id.</returns>
    public string GetUserId()
    {
        // Someone forgot to initialize the behaviour.
        if (!m_bInitialized)
            return string.Empty;

        // Empty string means no Steam identity is available.
        return SteamUser.GetSteamID().ToString();
    }
}
