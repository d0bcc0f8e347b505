/*
 * Abstract view for the about panel, exposing the transform that holds its category entries.
 */
namespace Prinelix.UI
{
	public abstract class AboutMenuView : ViewAdapterBase
	{
		public abstract UnityEngine.Transform CategoriesContainer { get; }
	}
}
