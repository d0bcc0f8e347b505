/*
 * Extends the base collider serialization with a capsule's center, radius, height and direction,
 * casting each collider to CapsuleCollider. The attribute ties this serializer to that component
 * type.
 */
using Prinelix.Serialization.Json;
using UnityEngine;

[ComponentSerializerFor(typeof(CapsuleCollider))]
public class CapsuleColliderSerializer : ColliderSerializer
{
    public override JObject Save(Collider instance)
    {
        JObject jobject = base.Save(instance);
        jobject.AddField("center", JSerializer.Serialize(((CapsuleCollider)instance).center));
        jobject.AddField("radius", JSerializer.Serialize(((CapsuleCollider)instance).radius));
        jobject.AddField("height", JSerializer.Serialize(((CapsuleCollider)instance).height));
        // Direction is Unity's integer axis index (0, 1 or 2 for X, Y, Z), so it is saved and read
        // back as an int.
        jobject.AddField("direction", JSerializer.Serialize(((CapsuleCollider)instance).direction));
        return jobject;
    }

    public override void Load(JObject data, Collider instance)
    {
        // The base load runs first, then all four capsule fields are read without a guard, so the
        // data written by Save is required.
        base.Load(data, instance);
        ((CapsuleCollider)instance).center = JSerializer.Deserialize<Vector3>(data.GetField("center"));
        ((CapsuleCollider)instance).radius = data.GetField("radius").GetValue<float>();
        ((CapsuleCollider)instance).height = data.GetField("height").GetValue<float>();
        ((CapsuleCollider)instance).direction = data.GetField("direction").GetValue<int>();
    }
}
