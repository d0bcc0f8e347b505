/*
 * Static registry of IHashCollection instances grouped by their exact runtime type. It answers
 * whether any other collection of the same type already holds a hash. Instances register with Add
 * and leave with Remove, and Remove drops a type's entry once its list is empty. HasHash scans
 * only that type's list and skips the caller unless includeSelf is set.
 */
using System;
using System.Collections.Generic;

namespace Prinelix
{
    /// <summary>
    /// Maintains a lookup table for last known hash sets of particular types
    /// </summary>
    public static class HashCollectionCache
    {
        /// <summary>
        /// Unload sets this to null, so Add, Remove and HasHash need it assigned again before they
        /// are used.
        /// </summary>
        public static Dictionary<Type, IList<IHashCollection>> _hashCollections = new Dictionary<Type, IList<IHashCollection>>();

        public static void Unload()
        {
            _hashCollections.Clear();
            _hashCollections = null;
        }

        public static void Add(IHashCollection instance)
        {
            var type = instance.GetType();

            IList<IHashCollection> hashCollections;
            if (!_hashCollections.TryGetValue(type, out hashCollections))
            {
                hashCollections = new List<IHashCollection>();
                _hashCollections.Add(type, hashCollections);
            }

            // There is no duplicate check: adding an instance twice lists it twice, and each
            // Remove call takes out one entry.
            hashCollections.Add(instance);
        }

        public static void Remove(IHashCollection instance)
        {
            var type = instance.GetType();

            IList<IHashCollection> hashCollections;
            if (_hashCollections.TryGetValue(type, out hashCollections))
            {
                hashCollections.Remove(instance);

                if (_hashCollections[type].Count == 0)
                {
                    _hashCollections.Remove(type);
                }
            }
        }

        public static bool HasHash (IHashCollection instance, int hash, bool includeSelf = false)
        {
            var type = instance.GetType();

            IList<IHashCollection> hashCollections;
            if (_hashCollections.TryGetValue(type, out hashCollections))
            {
                for (int i = 0; i < hashCollections.Count; i++)
                {
                    var hashCollection = hashCollections[i];

                    if (!includeSelf)
                    {
                        // This is a reference comparison, so a different instance that holds the
                        // same hashes is still checked.
                        if (hashCollection == instance) continue;
                    }

                    if (hashCollection.HasHash(hash))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
