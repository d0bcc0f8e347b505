// Stand-in for UnityEngine.UI.GraphicRaycaster (Unity UI): finds the graphics under the pointer; no raycasting here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>The raycaster of a Canvas; here only its enabled state is kept.</summary>
    public class GraphicRaycaster : UIBehaviour
    {
    }
}
