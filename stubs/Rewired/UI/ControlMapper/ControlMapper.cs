// Stand-in for Rewired.UI.ControlMapper.ControlMapper (Rewired input library): src only imports its namespace.
using UnityEngine;

namespace Rewired.UI.ControlMapper
{
    /// <summary>Rewired's ready-made control remapping screen; the game uses its own menu, so nothing here is called.</summary>
    public class ControlMapper : MonoBehaviour
    {
    }
}
