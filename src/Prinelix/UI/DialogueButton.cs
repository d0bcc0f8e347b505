/*
 * Button layouts for a dialogue, from Ok through Custom and None. Ok is value 0.
 */
namespace Prinelix.UI
{
	public enum DialogueButton
	{
		Ok,
		OkCancel,
		YesNo,
		YesNoCancel,
		Custom,
		None,
	}
}
