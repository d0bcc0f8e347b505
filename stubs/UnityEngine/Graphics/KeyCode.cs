// Stand-in for UnityEngine.KeyCode (Unity engine): the key codes the game names, with Unity's values.
namespace UnityEngine
{
    /// <summary>Keyboard keys and mouse buttons (only those the game names; values as in Unity).</summary>
    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Slash = 47,
        Backslash = 92,
        E = 101,
        G = 103,
        H = 104,
        Q = 113,
        KeypadMinus = 269,
        KeypadPlus = 270,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }
}
