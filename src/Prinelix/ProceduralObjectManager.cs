/*
 * Holds inspector-edited generation settings: one shelter set, object lists keyed by biome, and
 * object lists grouped under free-form names. The Serializable classes let Unity show these lists
 * in the inspector.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

namespace Prinelix 
{
    [Serializable]
    public class BiomeCategory
    {
        public Zone.BiomeType Biome;
        public List< ZoneObjects> ProceduralObjects;
    }

    [Serializable]
    public class ObjectCategory
    {
        public string Name;
        public List< ZoneObjects> ProceduralObjects;
    }

	public class ProceduralObjectManager : MonoBehaviour
	{
        public GameObject WolliePrefab;

        [SerializeField]
        private ZoneObjects _sheltersGeneration;

        [SerializeField]
        private List<BiomeCategory> _biomeGeneration;

        [SerializeField]
        private List<ObjectCategory> _objectGeneration;

        public ZoneObjects SheltersGeneration
        {
            get { return _sheltersGeneration; }
        }

        public IList<BiomeCategory> BiomeGeneration
        {
            // This returns the serialized list itself, so changes made through it also change the
            // stored settings.
            get { return _biomeGeneration; }
        }

        public IList<ObjectCategory> ObjectGeneration
        {
            get { return _objectGeneration; }
        }
	}
}
