/*
 * Holds one public integer, the number of maps inserted.
 */
using Prinelix.Language;
namespace Prinelix.UI
{
	public class CartographerEventArgs
	{
		public int MapsInserted;
	}
}
