/*
 * Refresh takes a mode; Clear is zero, so it is the enum default.
 */
namespace Prinelix.UI {

    public enum RefreshUIMode { Clear, Refresh }

    public interface IRefresh {
        void Refresh(RefreshUIMode mode);
    }

}
