/*
 * Null game object adapter whose Active flag is just stored.
 */
namespace Prinelix.UI
{
	public class NullGameObjectViewAdapter : NullObject<NullGameObjectViewAdapter>, IGameObjectViewAdapter
	{
		public bool Active { get; set; }
	}
}
