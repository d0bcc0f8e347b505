/*
 * Keeps every registered LandingSpot and answers nearest-free-spot queries for a species.
 */
using System;
using System.Collections.Generic;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix
{
    public class LandingSpotController : Singleton<LandingSpotController>
    {
        private List<LandingSpot> _landingSpots = new List<LandingSpot>(100);

        public void AddLandingSpot(LandingSpot landingSpot)
        {
            _landingSpots.Add(landingSpot);
        }

        public void RemoveLandingSpot(LandingSpot landingSpot)
        {
            _landingSpots.Remove(landingSpot);
        }

        /// <summary>
        /// Returns the closest unoccupied spot of the species within maxDistance that passes the
        /// optional predicate, or null. Squared distances are compared against the squared bound:
        /// with 30 the bound is 900, so a spot 20 away (400) qualifies and one 31 away does not.
        /// Shuffling first varies the pick among equally distant spots, since only a strictly
        /// closer spot replaces the current one.
        /// </summary>
        public LandingSpot FindLandingSpot(FlockSpecies species, Vector3 position, float maxDistance, Predicate<LandingSpot> predicate)
        {
            _landingSpots.Shuffle();

            LandingSpot closestLandingSpot = null;
            float closestDistance = PrinelixMath.Sqr(maxDistance);

            for (int i = 0; i < _landingSpots.Count; i++)
            {
                if(_landingSpots[i].Species != species || _landingSpots[i].Occupied)
                {
                    continue;
                }

                if(predicate != null && !predicate(_landingSpots[i]))
                {
                    continue;
                }

                float distance = (_landingSpots[i].transform.position - position).sqrMagnitude;
                if (distance < closestDistance)
                {
                    closestLandingSpot = _landingSpots[i];
                    closestDistance = distance;
                }
            }

            return closestLandingSpot;
        }
    }
}
