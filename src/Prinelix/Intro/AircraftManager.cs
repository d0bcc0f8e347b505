/*
 * IPos pairs an aircraft-station prefab with a target Transform. AircraftManager meets ISaveable
 * with a Save that returns null and a Load that ignores its data.
 */
using System;
using Prinelix.Events;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix.Intro
{
    [Serializable]
    public class IPos
    {
        public Interactive_AIRCRAFT_STATION Prefab;
        public Transform Position;
    }
    
    public class AircraftManager : MonoBehaviour, ISaveable
    {
        public JObject Save() => null;

        public void Load(JObject data) { }
    }
}
