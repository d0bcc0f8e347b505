// Stand-in for UnityEngine.Gizmos (Unity engine): editor debug drawing; there is no editor view, so only the colour is kept.
namespace UnityEngine
{
    /// <summary>Editor debug drawing. There is no scene view: the colour is kept, the shapes draw nothing.</summary>
    public static class Gizmos
    {
        /// <summary>The colour of the next shapes.</summary>
        public static Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }
}
