/*
 * Serializes a sphere collider's center and radius after the base collider fields, casting the
 * generic collider to SphereCollider.
 */
using Prinelix.Serialization.Json;
using UnityEngine;

[ComponentSerializerFor(typeof(SphereCollider))]
public class SphereColliderSerializer : ColliderSerializer
{
    public override JObject Save(Collider instance)
    {
        JObject jobject = base.Save(instance);
        jobject.AddField("center", JSerializer.Serialize(((SphereCollider)instance).center));
        jobject.AddField("radius", JSerializer.Serialize(((SphereCollider)instance).radius));
        return jobject;
    }

    public override void Load(JObject data, Collider instance)
    {
        // The base fields load first, then center and radius are read without a presence check, so
        // both must be in the data.
        base.Load(data, instance);
        ((SphereCollider)instance).center = JSerializer.Deserialize<Vector3>(data.GetField("center"));
        ((SphereCollider)instance).radius = data.GetField("radius").GetValue<float>();
    }
}
