/*
 * A trigger contract reduced to one query, IsVisible, which returns a bool.
 */
namespace LS_LevelStreaming {

	public interface LS_ITrigger {
		bool IsVisible();
	}

}
