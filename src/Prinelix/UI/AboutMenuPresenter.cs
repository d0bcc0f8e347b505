/*
 * Option panel that passes Show and the categories container straight to its view, skips Hide when
 * the view is not visible, and leaves Apply empty.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class AboutMenuPresenter : MonoBehaviour, IOptionPanel
    {
        [SerializeField]
        private AboutMenuView _view;

        public Transform GetCategoriesContainer()
        {
            return _view.CategoriesContainer;
        }

        public void Show()
        {
            _view.Show();
        }

        public void Hide()
        {
            if (!_view.Visible) return;

            _view.Hide();
        }

        public void Apply()
        {

        }
    }
}
