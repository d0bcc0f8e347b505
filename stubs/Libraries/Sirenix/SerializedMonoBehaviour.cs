// Stand-in for Sirenix.OdinInspector.SerializedMonoBehaviour (Odin Serializer): a plain MonoBehaviour base.
using UnityEngine;

namespace Sirenix.OdinInspector
{
    /// <summary>
    /// A MonoBehaviour whose extra members Odin would serialize. Here a plain MonoBehaviour.
    /// </summary>
    public abstract class SerializedMonoBehaviour : MonoBehaviour
    {
    }
}
