/*
 * A fixed-step tick callback with a rate and an Active flag.
 */
namespace Prinelix
{
    public interface IFixedTick
    {
        FixedTickRate Rate { get; }
        bool Active { get; }

        void FixedTick();
    }
}
