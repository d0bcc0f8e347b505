/*
 * A menu panel with an Active flag that can select its first button.
 */
namespace Prinelix
{
    public interface IMenuPanel
    {
        bool Active { get; }

        void SelectFirstButton();
    }
}
