/*
 * Combines IBase and ISaveablePrefab, so it carries PrefabId, ReferenceId, Save and Load, and adds
 * a RagdollChild array.
 */
using Prinelix;
using Prinelix.Serialization;
using UnityEngine;

public interface IRagdoll : IBase, ISaveablePrefab
{
    RagdollChild[] RagdollChildren { get; }
}
