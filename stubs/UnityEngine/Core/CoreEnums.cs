// Stand-in for small UnityEngine enums of the object model (Unity engine): Space, HideFlags, SendMessageOptions, LogType.
using System;

namespace UnityEngine
{
    /// <summary>Coordinate space for Translate/Rotate.</summary>
    public enum Space
    {
        World = 0,
        Self = 1,
    }

    /// <summary>Editor visibility and saving flags of an object (kept only).</summary>
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = 52,
        HideAndDontSave = 61,
    }

    /// <summary>Whether SendMessage requires a receiver.</summary>
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    /// <summary>Kind of a log message.</summary>
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }
}
