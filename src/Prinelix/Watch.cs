namespace Prinelix
{
    /// <summary>
    /// The watch's 2D view modes, by their index in the view's mode list.
    /// </summary>
    public static class Watch
    {
        public enum Mode
        {
            /// <summary>The first mode: the vitals graph the watch opens on.</summary>
            Graph
        }
    }
}
