/*
 * Extends LS_ITrigger with Update, which receives a new Vector3 position.
 */
using UnityEngine;

namespace LS_LevelStreaming {

	public interface LS_ITriggerByUpdatedPosition : LS_ITrigger {
		void Update(Vector3 p_newPosition);
	}

}
