/*
 * Reports whether something is alive and kills it, given a killer id.
 */
namespace Prinelix
{
    public interface IKillable
    {
        bool IsAlive { get; }

        void Kill(int killerId);
    }
}
