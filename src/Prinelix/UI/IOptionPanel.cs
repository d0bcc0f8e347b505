/*
 * An options panel with a categories container and Show, Hide and Apply actions.
 */
using UnityEngine;

namespace Prinelix.UI {

    public interface IOptionPanel {
        Transform GetCategoriesContainer();

        void Show();
        void Hide();
        void Apply();
    }

}
