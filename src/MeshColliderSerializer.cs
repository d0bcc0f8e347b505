/*
 * Adds a mesh collider's convex flag to the shared collider data that the base serializer writes
 * and reads.
 */
using Prinelix.Serialization.Json;
using UnityEngine;

[ComponentSerializerFor(typeof(MeshCollider))]

public class MeshColliderSerializer : ColliderSerializer
{
    public override JObject Save(Collider instance)
    {
        JObject jobject = base.Save(instance);
        jobject.AddField("convex", JSerializer.Serialize(((MeshCollider)instance).convex));
        return jobject;
    }

    public override void Load(JObject data, Collider instance)
    {
        // Base data is loaded before the convex flag, which must be present in the data.
        base.Load(data, instance);
        ((MeshCollider)instance).convex = data.GetField("convex").GetValue<bool>();
    }
}
