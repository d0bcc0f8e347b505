/*
 * Holds a serialized list of Objective entries, a checklist notification, a loaded flag, and two
 * UnityEvents for a single objective and for all objectives.
 */
using System.Collections.Generic;
using Prinelix.Serialization.Json;
using Prinelix.UI;
using UnityEngine;
using UnityEngine.Events;

namespace Prinelix.Intro
{
    public class AircraftObjectives : MonoBehaviour, ISaveable
    {
        [SerializeField]
        private List<Objective> _objectives = default;

        private ChecklistNotification _checklistNotification = default;
        private bool _loaded = false;

        [Header("EVENTS")]
        public UnityEvent ObjectiveCompleted = default;
        public UnityEvent ObjectivesCompleted = default;

        /// <summary>
        /// Save returns null and Load ignores its data, so ISaveable stores nothing for this
        /// component.
        /// </summary>
        public JObject Save() => null;

        public void Load(JObject data) { }
    }
}
