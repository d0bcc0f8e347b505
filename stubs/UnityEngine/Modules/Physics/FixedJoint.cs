// Stand-in for UnityEngine.FixedJoint (Unity engine): a joint holding two bodies together (values kept).
namespace UnityEngine
{
    /// <summary>A fixed joint.</summary>
    public class FixedJoint : Joint
    {
    }
}
