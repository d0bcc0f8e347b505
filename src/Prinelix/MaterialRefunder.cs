/*
 * Refunds construction materials to a player by id. It spawns an optional gib, raises a
 * physical-skill deconstruction experience event, then spawns one prefab kind for each distinct
 * material id in _materialsList. Duplicate ids are counted, and each count is scaled by the
 * player's craftsmanship multiplier before spawning.
 */
using Prinelix.Crafting;
using Prinelix.Events;
using Prinelix.Serialization;
using UnityEngine;

namespace Prinelix
{
    [DisallowMultipleComponent]
    public class MaterialRefunder : MonoBehaviour
    {
        [SerializeField]
        private string nameToLookup;

        [SerializeField]
        private GameObject _gib;

        [SerializeField]
        private System.Collections.Generic.List<string> _materialsList;

        public void RefundMaterials(int playerID)
        {
            if (_gib != null)
            {
                Instantiate(_gib, transform.position, transform.rotation);
            }

            IPlayer player = PlayerRegistry.AllPlayers[playerID];
            EventManager.RaiseEvent(new ExperienceEvent(playerID, PlayerSkills.Skills.PHYSICAL, PlayerSkills.ExpSource.DECONSTRUCTION_HIT));

            // The gib and the experience event happen even when there are no materials to refund.
            if (_materialsList.Count <= 0) return;

            System.Collections.Generic.Dictionary<string, int> count = new System.Collections.Generic.Dictionary<string, int>();

            // Counts repeats, so the list A, A, B gives A = 2 and B = 1.
            foreach (string material in _materialsList)
            {
                if (!count.ContainsKey(material))
                {
                    count.Add(material, 0);
                }
                count[material]++;
            }

            BaseObject obj = GetComponent<BaseObject>();
            foreach (string key in count.Keys)
            {
                float amount = player.PlayerSkills.CraftsmanshipMultiplier * count[key];

                if (obj as Construction_CAMPFIRE)
                {
                    // A campfire's refund is scaled by its attribute value clamped to 0.2..1, so
                    // an attribute of 0.5 halves it and anything at or below 0.2 keeps a fifth.
                    amount *= Mathf.Clamp((obj as IHaveAttribute).GetValue(), 0.2f, 1f);
                }

                // Rounds up and spawns at least one, so a multiplier of 1.2 with a count of 2
                // gives 2.4 and spawns 3.
                int amountToSpawn = Mathf.Max(1, Mathf.CeilToInt(amount));
                float _height = 1.0f;

                for (int i = 0; i < amountToSpawn; i++)
                {
                    SaveablePrefab saveable = Prefabs.CreatePrefabFromId(key);
                    // Each item is placed one unit above this object plus a random offset inside a
                    // unit sphere, so the items scatter.
                    saveable.transform.position = transform.position + Vector3.up * _height + Random.insideUnitSphere;

                    if (obj as Constructing_FUEL_STILL_BOILER)
                    {
                        InteractiveObject_FUELCAN fuelCan = saveable as InteractiveObject_FUELCAN;
                        if (fuelCan)
                        {
                        }
                    }
                }
            }
        }
    }
}
