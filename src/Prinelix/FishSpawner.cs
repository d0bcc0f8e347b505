/*
 * Binds the generic cell spawner to FishBase objects and adds no members of its own.
 */
using UnityEngine;
using SharpNeatLib.Maths;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Prinelix.Utilities;
using Prinelix.Events;
using Prinelix.Serialization;
using Prinelix.Serialization.Json;

namespace Prinelix
{
    public class FishSpawner : CellObjectSpawner<FishBase>
    {
    }
}
