/*
 * Saves and restores a box collider's center and size on top of the shared collider data handled
 * by the base serializer, casting the generic collider to BoxCollider.
 */
using Prinelix.Serialization.Json;
using UnityEngine;

[ComponentSerializerFor(typeof(BoxCollider))]
public class BoxColliderSerializer : ColliderSerializer
{
    public override JObject Save(Collider instance)
    {
        JObject jobject = base.Save(instance);
        jobject.AddField("center", JSerializer.Serialize(((BoxCollider)instance).center));
        jobject.AddField("size", JSerializer.Serialize(((BoxCollider)instance).size));
        return jobject;
    }

    public override void Load(JObject data, Collider instance)
    {
        // Base data is loaded first. Center and size are then read without a presence check, so
        // both must be in the data.
        base.Load(data, instance);
        ((BoxCollider)instance).center = JSerializer.Deserialize<Vector3>(data.GetField("center"));
        ((BoxCollider)instance).size = JSerializer.Deserialize<Vector3>(data.GetField("size"));
    }
}
