/*
 * Shows and hides a radial menu; Open is a read-only bool.
 */
namespace Prinelix.UI {

	public interface IRadialMenuController {
        bool Open { get; }

        void Show();
        void Hide();
    }

}
