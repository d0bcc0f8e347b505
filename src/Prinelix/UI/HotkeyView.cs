/*
 * Contract for a slot bar. `Initialize` binds the slot data, and three callbacks report an
 * assignment being created, removed or failed.
 */
using System.Collections.Generic;

namespace Prinelix.UI
{
	public abstract class HotkeyView : ViewAdapterBase
	{
		public abstract void OnAssignmentCreated();
		public abstract void OnAssignmentRemoved();
		public abstract void OnAssignmentFailed();
		
		public abstract void Initialize(IEnumerable<HotkeyData> hotkeys);
	}
}
