/*
 * Supplies Ceto wave queries with an Active flag and an OutOfRange callback.
 */
using System.Collections.Generic;

namespace Prinelix
{
    public interface IQueryWaves
    {
        bool Active { get; }
        IEnumerable<Ceto.WaveQuery> WaveQueries { get; }

        void OutOfRange();
    }
}
