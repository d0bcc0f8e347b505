/*
 * Wraps an option button and records the device instance id passed in when the wrapper was
 * created.
 */
namespace Prinelix.UI
{
	public class JoystickOptionButton : OptionButtonDecoratorBase
	{
		public JoystickOptionButton(IOptionButtonViewAdapter button, string deviceInstanceId) : base(button)
		{
			DeviceInstanceId = deviceInstanceId;
		}

		public string DeviceInstanceId { get; }
	}
}
