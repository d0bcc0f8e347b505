/*
 * Adds a health term, units and range plus a classification to a displayable storable item.
 */
namespace Prinelix
{
    public interface ICraftingDisplayableStorable : IDisplayableStorable
    {
        string GetHealthTerm();
        float GetHealthUnits();
        float GetHealthRange();
        InteractiveObjectClassification GetClassification();
    }
}
