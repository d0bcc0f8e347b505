// Stand-in for UnityEngine.Video.VideoClip (Unity engine): a video asset; no frames are decoded.
namespace UnityEngine.Video
{
    /// <summary>A video clip; a placeholder clip holds no frames, so its length is 0.</summary>
    public class VideoClip : Object
    {
        /// <summary>Length in seconds.</summary>
        public double length { get; internal set; }
    }
}
