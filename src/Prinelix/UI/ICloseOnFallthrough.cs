/*
 * Marks a UI element that can be told to Close.
 */
namespace Prinelix.UI
{
	public interface ICloseOnFallthrough
	{
		void Close();
	}
}
