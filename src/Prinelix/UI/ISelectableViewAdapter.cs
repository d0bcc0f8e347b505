/*
 * Adds Selected, MouseEnter and MouseLeave events, each passing the sender adapter, plus a
 * settable Interactable flag.
 */
using System;

namespace Prinelix.UI {

    public interface ISelectableViewAdapter : IViewAdapter {
        event Action<ISelectableViewAdapter> Selected;
        event Action<ISelectableViewAdapter> MouseEnter;
        event Action<ISelectableViewAdapter> MouseLeave;

        bool Interactable { get; set; }
    }

}
