using System;
using System.Collections.Generic;
using Prinelix.Crafting;

namespace Prinelix
{
    /// <summary>
    /// Generic storage container: it holds a list of items, opens and closes, and supports push,
    /// pop, pop-next, membership tests and selection. The Get overloads return an IPickupable
    /// reference type found by type alone, by crafting type or by reference id. Events report
    /// selection changes, pops, pushes with a bool flag, opening and closing.
    /// </summary>
    public interface IStorage<TStoredType>
    {
        IList<TStoredType> Storage { get; }
        string Name { get; }
        bool IsOpened { get; }

        void Open();
        void Close();
        bool CanPush(TStoredType obj);
        bool Push(TStoredType obj);
        void Pop(TStoredType obj);
        void PopNext(TStoredType obj);
        bool Has(TStoredType obj);
        void Select(TStoredType obj);
        T Get<T>() where T : class, IPickupable;
        T Get<T>(CraftingType craftingType) where T : class, IPickupable;
        T Get<T>(string referenceId) where T : class, IPickupable;

        event Action<TStoredType> SelectionChanged;
        event Action<TStoredType> Popped;
        event Action<TStoredType, bool> Pushed;
        event Action Opened;
        event Action Closed;
    }
}
