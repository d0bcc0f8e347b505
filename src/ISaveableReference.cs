using Prinelix.Serialization;
using Prinelix.Serialization.Json;
using System;
using UnityEngine;

/// The interface for saving references.
public interface ISaveableReference : ISaveable
{
    String ReferenceId { get; set; }
}
