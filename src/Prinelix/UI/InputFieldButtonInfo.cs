using Rewired;

namespace Prinelix.UI
{
	/// <summary>
	/// Which mapping an input field button edits: the controller map, the action and its axis
	/// range, and the element map to replace (left at 0 when the button adds a new one).
	/// </summary>
	public class InputFieldButtonInfo
	{
		public ControllerMap ControllerMap;
		public int ActionId;
		public AxisRange ActionRange;
		public int ActionElementMapId;
	}
}
