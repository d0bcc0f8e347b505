/*
 * Dialogue icon choice. None is value 0, so an unset field holds None.
 */
namespace Prinelix.UI
{
	public enum DialogueIcon
	{
		None,
		Information,
		Warning,
	}
}
