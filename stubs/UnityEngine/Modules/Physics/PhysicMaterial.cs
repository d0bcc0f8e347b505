// Stand-in for UnityEngine.PhysicMaterial (Unity engine): a named surface material of a collider.
namespace UnityEngine
{
    /// <summary>A physic material; only its name is read by the game.</summary>
    public class PhysicMaterial : Object
    {
        /// <summary>Creates a material named "".</summary>
        public PhysicMaterial()
        {
        }

        /// <summary>Creates a material with the given name.</summary>
        public PhysicMaterial(string name)
        {
            this.name = name;
        }
    }
}
