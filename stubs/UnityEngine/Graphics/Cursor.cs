// Stand-in for UnityEngine.Cursor and CursorLockMode (Unity engine): no pointer device; the state is kept.
namespace UnityEngine
{
    /// <summary>How the cursor is held.</summary>
    public enum CursorLockMode
    {
        None = 0,
        Locked = 1,
        Confined = 2
    }

    /// <summary>Cursor visibility and lock state, kept as set.</summary>
    public static class Cursor
    {
        /// <summary>Whether the cursor is shown.</summary>
        public static bool visible { get; set; } = true;

        /// <summary>How the cursor is held.</summary>
        public static CursorLockMode lockState { get; set; } = CursorLockMode.None;
    }
}
