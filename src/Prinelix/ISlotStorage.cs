/*
 * A storage that also exposes its contents as a list of slots with a count.
 */
using System.Collections.Generic;

namespace Prinelix
{
    public interface ISlotStorage<TStoredType> : IStorage<TStoredType>
    {
        IList<StorageSlot<TStoredType>> SlotData { get; }
        int SlotCount { get; }
    }
}
