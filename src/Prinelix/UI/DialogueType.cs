/*
 * Dialogue kinds Base and Input, with Base as the default value 0.
 */
namespace Prinelix.UI
{
	public enum DialogueType
	{
		Base,
		Input,
	}
}
