/*
 * Untyped counterpart of IComponentSerializer: it maps any object to a JObject, and Deserialize
 * returns an object rather than filling one.
 */
using Prinelix;
using Prinelix.Serialization.Json;
using UnityEngine;

public interface ISerializer
{
    JObject Serialize(object instance);
    object Deserialize(JObject data);
}
