// Stand-in for UnityEngine.TrailRenderer (Unity engine): a trail behind a moving object; no trail points are made, so Clear has nothing to remove.
namespace UnityEngine
{
    /// <summary>A trail behind a moving object. Nothing is drawn, so it holds no points.</summary>
    public class TrailRenderer : Renderer
    {
        /// <summary>Removes the trail's points (there are none, as nothing is drawn).</summary>
        public void Clear()
        {
        }
    }
}
