using Prinelix.Serialization.Json;
using UnityEngine;

/// <summary>
/// Saves and restores the fields every collider shares; the serializers of the collider shapes
/// add their own on top.
/// </summary>
public abstract class ColliderSerializer : IComponentSerializer
{
    public virtual JObject Save(Collider instance)
    {
        JObject jobject = new JObject();
        jobject.AddField("enabled", JSerializer.Serialize(instance.enabled));
        jobject.AddField("isTrigger", JSerializer.Serialize(instance.isTrigger));
        return jobject;
    }

    public virtual void Load(JObject data, Collider instance)
    {
        instance.enabled = data.GetField("enabled").GetValue<bool>();
        instance.isTrigger = data.GetField("isTrigger").GetValue<bool>();
    }

    public JObject Serialize(Component component)
    {
        return Save((Collider)component);
    }

    public void Deserialize(JObject data, Component instance)
    {
        Load(data, (Collider)instance);
    }
}
