/*
 * A model that supplies a display name and a description as strings.
 */
namespace Prinelix.UI {

    public interface IRadialMenuModel {

        string GetDisplayName();
        string GetDescription();
    }

}
