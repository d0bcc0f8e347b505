/*
 * Projectile event payload: a position and a PhysicMaterial from the global namespace.
 */
namespace Prinelix
{
    public interface IProjectileEventData
    {
        UnityEngine.Vector3 Position { get; }
        global::PhysicMaterial Material { get; }
    }
}
