// Stand-in for Sirenix.OdinInspector.SerializedScriptableObject (Odin Serializer): a plain ScriptableObject base.
using UnityEngine;

namespace Sirenix.OdinInspector
{
    /// <summary>
    /// A ScriptableObject whose extra members Odin would serialize. Here a plain ScriptableObject.
    /// </summary>
    public abstract class SerializedScriptableObject : ScriptableObject
    {
    }
}
