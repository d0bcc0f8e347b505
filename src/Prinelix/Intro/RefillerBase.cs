/*
 * The base for refill strategies, kept as ScriptableObject assets. Each subclass decides an item's
 * prompt key and its effect on a fuelable station.
 */
using UnityEngine;

namespace Prinelix.Intro
{
    public abstract class RefillerBase : ScriptableObject
    {
        public abstract string GetInteractionDescription(IHaveFuel fuelable, IBase obj);
        public abstract bool DoRefill(IHaveFuel fuelable, IBase obj);
    }
}
