/*
 * Saves and restores the physics state of each child of any IRagdoll. SaveRagdoll writes one
 * serialized Rigidbody per child, and LoadRagdoll reads the entries back by position, so both
 * depend on RagdollChildren keeping the same order and length between save and load.
 */
using System;
using Prinelix.Serialization.Json;
using UnityEngine;
using Prinelix.Utilities;

public static class IRagdollMixins
{
    public static JObject SaveRagdoll(this IRagdoll ragdoll)
    {
        var data = new JObject();
        for (var i = 0; i < ragdoll.RagdollChildren.Length; i++)
        {
            var child = ragdoll.RagdollChildren[i];
            var ragdollData = child.Rigidbody.Serialize();
            // Keys run [0]Ragdoll, [1]Ragdoll and so on, but LoadRagdoll ignores them and pairs
            // entries with children by index.
            data.AddField(String.Format("[{0}]Ragdoll", i), ragdollData);
        }
        return data;
    }

    public static void LoadRagdoll(this IRagdoll ragdoll, JObject ragdollData)
    {
        try
        {
            for (var i = 0; i < ragdoll.RagdollChildren.Length; i++)
            {
                var childData = ragdollData.Children[i];
                var child = ragdoll.RagdollChildren[i];
                try
                {
                    // The transform is tried first. Only a JSerializerException falls back to the
                    // rigidbody; any other exception goes to the outer catch.
                    childData.DeserializeInto(child.transform);
                }
                catch (Prinelix.Serialization.Json.JSerializerException)
                {
                    Debug.Log("IRagdollMixins::LoadRagdoll:: Couldn't load transform, trying rigidbody...");
                    childData.DeserializeInto(child.Rigidbody);
                }
            }
        }
        catch(Exception e)
        {
            // Any exception that escapes the loop destroys the whole ragdoll object, even when
            // earlier children had already loaded.
            Debug.LogError("IRagdollMixins::LoadRagdoll:: Error loading ragdoll. Object has now been destroyed. \n\nName: " + ragdoll.gameObject.name + "\nReference Id: " + ragdoll.ReferenceId + "\nMessage: " + e);
            BravaNia.Destroy(ragdoll.gameObject);
        }
    }
}
