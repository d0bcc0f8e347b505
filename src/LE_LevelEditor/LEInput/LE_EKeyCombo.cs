/*
 * Key combos as bit flags, so FOCUS | DUPLICATE gives 3.
 */
using System;

namespace LE_LevelEditor.LEInput {

	[Flags]
	public enum LE_EKeyCombo {
		FOCUS = 1,
		DUPLICATE = 2
	}

}
