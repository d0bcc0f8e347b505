/*
 * Forward selection and deselection to the object's Selecting component, doing nothing when it has
 * none.
 */
namespace Prinelix
{
    public static class ISelectableMixins
    {
        public static void Select(this ISelectable selectable)
        {
            selectable.Selecting?.Select();
        }
        
        public static void Deselect(this ISelectable selectable)
        {
            selectable.Selecting?.Deselect();
        }
    }
}
