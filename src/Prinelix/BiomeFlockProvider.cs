/*
 * Supplies flock definitions for the zone containing this provider, preferring a list stored under
 * the zone's name over the inspector-configured list for its biome. Start subscribes to the
 * world's ZoneEntered event and OnDestroy unsubscribes, each only when the StrandedWorld singleton
 * exists.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
namespace Prinelix
{
    public class BiomeFlockProvider : FlockProvider
    {
        [ShowInInspector]
        private Dictionary<global::Zone.BiomeType, List<FlockData>> _biomeFlocks;

        /// <summary>
        /// Keyed by zone name; an entry here overrides the biome lookup in GetFlocks.
        /// </summary>
        private Dictionary<string, List<FlockData>> _cachedFlocks = new Dictionary<string, List<FlockData>>();

        private string _previousZoneName;

        private void Start()
        {
            if ((bool)Singleton<StrandedWorld>.Instance)
            {
                Singleton<StrandedWorld>.Instance.ZoneEntered += StrandedWorld_ZoneEntered;
            }
        }

        /// <summary>
        /// Unsubscribing here keeps the world's event from calling into this component after it is
        /// destroyed.
        /// </summary>
        private void OnDestroy()
        {
            if ((bool)Singleton<StrandedWorld>.Instance)
            {
                Singleton<StrandedWorld>.Instance.ZoneEntered -= StrandedWorld_ZoneEntered;
            }
        }

        private void StrandedWorld_ZoneEntered(global::Zone zone)
        {
            if (_previousZoneName != null && _cachedFlocks.ContainsKey(_previousZoneName))
            {
                foreach (FlockData item in _cachedFlocks[_previousZoneName])
                {
                }
            }
        }

        public override IList<FlockData> GetFlocks()
        {
            global::Zone zone = StrandedWorld.GetZone(base.transform.position);
            if (_cachedFlocks.ContainsKey(zone.ZoneName))
            {
                return _cachedFlocks[zone.ZoneName];
            }
            // A biome with no key in _biomeFlocks makes this indexer throw KeyNotFoundException.
            return _biomeFlocks[zone.Biome];
        }

        public IDictionary<FlockSpecies, FlockData> GetFlockData()
        {
            Dictionary<FlockSpecies, FlockData> dictionary = new Dictionary<FlockSpecies, FlockData>();
            foreach (KeyValuePair<global::Zone.BiomeType, List<FlockData>> biomeFlock in _biomeFlocks)
            {
                foreach (FlockData item in biomeFlock.Value)
                {
                    // Add throws ArgumentException when a species repeats, so each species must
                    // appear only once across all biome lists.
                    dictionary.Add(item.Species, item);
                }
            }
            return dictionary;
        }
    }
}
