// Stand-in for UnityEngine.GUI (Unity engine): the immediate-mode GUI state; nothing is drawn.
namespace UnityEngine
{
    /// <summary>Immediate-mode GUI state; only the tint colour is used, and it is kept.</summary>
    public static class GUI
    {
        /// <summary>The global tint colour.</summary>
        public static Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }
}
