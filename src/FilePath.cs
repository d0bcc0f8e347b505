using System.IO;
using Prinelix.Utilities;
using UnityEngine;

/// <summary>
/// Where the game keeps its files. User data lives in the "Data" folder under
/// Application.persistentDataPath; maps and asset bundles shipped with the game lie beside the
/// program (Application.dataPath). Each path is worked out when read, so a changed
/// persistentDataPath is followed.
/// </summary>
public static class FilePath
{
    private static string DATA_FOLDER => PathTools.Combine(Application.persistentDataPath, "Data");

    public static string OPTIONS_FILE => PathTools.Combine(DATA_FOLDER, "options.json");

    /// <summary> Holds one folder per user id. </summary>
    public static string SAVE_FOLDER => PathTools.Combine(DATA_FOLDER, "Saves");

    public static string WORLD_FOLDER => PathTools.Combine(DATA_FOLDER, "World");

    /// <summary> Ends with a separator, since map folder names are appended to it directly. </summary>
    public static string LOCAL_MAPS_FOLDER => PathTools.Combine(DATA_FOLDER, "Maps") + Path.DirectorySeparatorChar;

    public static string SCREENSHOTS_FOLDER => PathTools.Combine(DATA_FOLDER, "Screenshots");

    /// <summary> The capture Cameras writes on saving as "dynamic" (single player). </summary>
    public static string DYNAMIC_BACKGROUND_FILE => PathTools.Combine(SCREENSHOTS_FOLDER, "dynamic.bytes");

    /// <summary> The capture Cameras writes on saving as "dynamic_COOP" (coop). </summary>
    public static string DYNAMIC_BACKGROUND_FILE_COOP => PathTools.Combine(SCREENSHOTS_FOLDER, "dynamic_COOP.bytes");

    public static string DEFAULT_MAPS_FOLDER => PathTools.Combine(Application.dataPath, "Maps");

    public static string ASSET_BUNDLES_FOLDER => PathTools.Combine(Application.dataPath, "AssetBundles");
}
