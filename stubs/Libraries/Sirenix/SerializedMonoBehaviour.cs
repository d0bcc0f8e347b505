// Stand-in for Sirenix.OdinInspector.SerializedMonoBehaviour (Odin Serializer): Odin serializes the members that Unity leaves out.
using System.Collections.Generic;
using Sirenix.Serialization;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    /// <summary>
    /// A MonoBehaviour whose members that Unity does not serialize Odin serializes around Unity's
    /// own serialization (so a copy made by Instantiate keeps them): into bytes and a list of engine
    /// objects before it, and back out of them after it.
    /// </summary>
    public abstract class SerializedMonoBehaviour : MonoBehaviour, ISerializationCallbackReceiver
    {
        [SerializeField]
        private byte[] _serializedBytes;

        [SerializeField]
        private Object[] _referencedUnityObjects;

        void ISerializationCallbackReceiver.OnBeforeSerialize()
        {
            List<Object> references = new List<Object>();
            _serializedBytes = UnitySerializationUtility.SerializeUnityObject(this, references);
            _referencedUnityObjects = references.ToArray();
        }

        void ISerializationCallbackReceiver.OnAfterDeserialize()
        {
            if (_serializedBytes != null)
            {
                UnitySerializationUtility.DeserializeUnityObject(this, _serializedBytes, _referencedUnityObjects);
            }
        }
    }
}
