/*
 * Portable fuel container that holds up to 4 units and exchanges fuel with other IHaveFuel
 * objects. Refill takes fuel in, up to the free space, and raises Refilled. Fill offers all of its
 * fuel to another object's Refill, subtracts what was accepted and raises Filled. The fuel amount
 * is saved and loaded under "Fuel".
 */
using Prinelix.Serialization.Json;
using UnityEngine;
using UnityEngine.Events;

namespace Prinelix
{
    public class InteractiveObject_FUELCAN : InteractiveObject, IHaveFuel
    {
        [SerializeField]
        private float _fuel;

        [HideInInspector]
        public UnityEvent Refilled = new UnityEvent();

        [HideInInspector]
        public UnityEvent Filled = new UnityEvent();

        public float FuelCapacity
        {
            get
            {
                return 4f;
            }
        }

        public float Fuel
        {
            get
            {
                return this._fuel;
            }
        }

        public override string GetHealthTerm()
        {
            return "ITEM_DISPLAY_HEALTH_FUEL_LABEL";
        }

        public override float GetHealthUnits()
        {
            // Returns the fill fraction, for example 2 of 4 gives 0.5; a value near zero reports
            // exactly 0.
            return Mathf.Approximately(_fuel, 0.0f) ? 0.0f : Mathf.Clamp01(_fuel / FuelCapacity);
        }

        public override void OnDestroy()
        {
            Refilled.RemoveAllListeners();
            Filled.RemoveAllListeners();
            // The events are set to null, which the null-conditional invokes allow for.
            Refilled = null;
            Filled = null;
            base.OnDestroy();
        }

        public float Refill(float availableFuel)
        {
            float missingFuel = FuelCapacity - _fuel;
            // With 3 units held and 5 offered, 1 is transferred; a zero or negative result changes
            // nothing but is still returned.
            float transferred = Mathf.Min(missingFuel, availableFuel);
            if (transferred > 0.0f)
            {
                _fuel += transferred;
                _fuel = Mathf.Clamp(_fuel, 0.0f, FuelCapacity);
                Refilled?.Invoke();
            }
            return transferred;
        }

        public float Fill(IHaveFuel fuelable)
        {
            // The target decides how much it takes of everything this can holds.
            float transferred = fuelable.Refill(_fuel);
            if (transferred > 0.0f)
            {
                _fuel -= transferred;
                _fuel = Mathf.Clamp(_fuel, 0.0f, FuelCapacity);
                Filled?.Invoke();
            }
            return transferred;
        }

        public override JObject Save()
        {
            JObject jobject = base.Save();
            jobject.AddField("Fuel", _fuel);
            return jobject;
        }

        public override void Load(JObject data)
        {
            base.Load(data);
            JObject field = data.GetField("Fuel");
            // A missing field keeps the serialized starting amount.
            if (field == null)
                return;
            _fuel = field.GetValue<float>();
        }
    }
}
