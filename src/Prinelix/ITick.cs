/*
 * Tick callback with an Active flag.
 */
namespace Prinelix
{
    public interface ITick
    {
        bool Active { get; }

        void Tick();
    }
}
