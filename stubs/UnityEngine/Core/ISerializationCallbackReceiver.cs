// Stand-in for UnityEngine.ISerializationCallbackReceiver (Unity engine): hooks around serialization, called by Instantiate.
namespace UnityEngine
{
    /// <summary>Called before an object's fields are copied out and after they are copied into a new copy.</summary>
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }
}
