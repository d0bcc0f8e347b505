using Prinelix.Terrain;
using UnityEngine;

namespace Prinelix.UI
{
    /// <summary>
    /// The tooltip shown over a world map slot in the cartographer: the map's name, author,
    /// description, version number and status, placed at the pointer.
    /// </summary>
    public class CartographerWorldMapTooltipPresenter : MonoBehaviour
    {
        private ICartographerWorldMapTooltipViewAdapter _view;

        /// <summary>
        /// Called by the view from its Awake; the tooltip starts hidden.
        /// </summary>
        public void Initialize(ICartographerWorldMapTooltipViewAdapter view)
        {
            _view = view;
            _view.Hide();
        }

        public void Show(Map map, Vector2 screenPosition)
        {
            _view.NameLabel.Text = map.EditorData.Name;
            _view.AuthorLabel.Text = map.EditorData.Author;
            _view.DescriptionLabel.Text = map.EditorData.Description;
            _view.VersionNumberLabel.Text = map.EditorData.VersionNumber.ToString();
            _view.StatusLabel.Text = map.EditorData.Status;

            _view.SetPosition(screenPosition);
            _view.Show();
        }

        public void Hide()
        {
            _view.Hide();
        }
    }
}
