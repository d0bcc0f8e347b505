/*
 * A craftable with health points that can be checked, dismantled and compared with its maximum.
 */
namespace Prinelix
{
    public interface IConstructable : ICraftable
    {
        float HealthPoints { get; set; }

        void CheckHealth();
        void Dismantle();
        bool HasMaxHealth();
    }
}
