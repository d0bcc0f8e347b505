// Stand-in for UnityEngine.AnimationClip (Unity engine): a clip asset; no curves are stored, so its length is 0.
namespace UnityEngine
{
    /// <summary>An animation clip.</summary>
    public class AnimationClip : Object
    {
        /// <summary>Length in seconds; a clip without curves is 0 long.</summary>
        public float length
        {
            get { return 0f; }
        }
    }
}
