// Stand-in for UnityEngine.SpringJoint (Unity engine): a springy joint (values kept).
namespace UnityEngine
{
    /// <summary>A spring joint.</summary>
    public class SpringJoint : Joint
    {
    }
}
