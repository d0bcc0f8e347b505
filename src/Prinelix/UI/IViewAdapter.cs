/*
 * Base view contract: a transform, a Visible state, a settable Enabled flag, Show and Hide
 * methods, and ShowView and HideView events.
 */
using UnityEngine;

namespace Prinelix.UI {

    public interface IViewAdapter {
        Transform transform { get; }
        bool Visible { get; }
        bool Enabled { get; set; }

        void Show();
        void Hide();

        event EmptyEventHandler ShowView;
        event EmptyEventHandler HideView;
    }

}
