/*
 * Extension helpers that set up, load, add and remove the rigidbody of a physical object. Every
 * method returns early for a null or destroyed object, and all except CheckRigidbody also return
 * early when the rigidbody is missing.
 */
using Prinelix.Serialization.Json;
using Prinelix.Utilities;

namespace Prinelix
{
    public static class IPhysicalMixins
    {
        public static void InitializeKinematic(this IPhysical physical, bool isKinematic)
        {
            if (physical.IsNullOrDestroyed() || physical.rigidbody == null) { return; }

            // While the loader is still loading this object, the body is stopped and held
            // kinematic whatever was requested, and gravity is left untouched.
            if (LevelLoader.IsLoading(physical.gameObject))
            {
                physical.rigidbody.velocity = UnityEngine.Vector3.zero;
                physical.rigidbody.isKinematic = true;
            }
            else
            {
                physical.SetKinematic(isKinematic);
            }
        }

        public static void SetKinematic(this IPhysical physical, bool isKinematic)
        {
            if (physical.IsNullOrDestroyed() || physical.rigidbody == null) { return; } 

            // Gravity is always set to the opposite of kinematic, so a kinematic body never uses
            // gravity.
            physical.rigidbody.useGravity = !isKinematic;
            physical.rigidbody.isKinematic = isKinematic;
        }

        public static void LoadRigidbody(this IPhysical physical, JObject data)
        {
            if (physical.IsNullOrDestroyed() || physical.rigidbody == null) { return; } 
            
            JObject rigidbodyData = data.GetField("Rigidbody");
            // The Rigidbody field is optional; without it, the body keeps its current settings.
            if (rigidbodyData != null)
            {
                rigidbodyData.DeserializeInto(physical.rigidbody);
            }
        }

        public static void CheckRigidbody(this IPhysical physical)
        {
            // A body is added only when none is present.
            if (physical.IsNullOrDestroyed() || physical.rigidbody != null) { return; } 

            physical.gameObject.AddComponent<UnityEngine.Rigidbody>();
        }

        public static void RemoveRigidbody(this IPhysical physical)
        {
            if (physical.IsNullOrDestroyed() || physical.rigidbody == null) { return; } 

            physical.rigidbody.Destroy();
        }
    }
}
