/*
 * Contract that turns a Component into a JObject and writes a JObject back onto an existing
 * instance rather than creating one.
 */
using Prinelix.Serialization.Json;
using UnityEngine;

public interface IComponentSerializer
{
    JObject Serialize(Component component);
    void Deserialize(JObject data, Component instance);
}
