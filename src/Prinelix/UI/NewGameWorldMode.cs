/*
 * Existing or Random world, each with Description keys; Existing is the zero default.
 */
using System;

namespace Prinelix.UI {

    public enum NewGameWorldMode {
        [Description("NEW_GAME_MODE_WORLD_EXISTING", "NEW_GAME_MODE_WORLD_EXISTING_DESC")]
        Existing,

        [Description("NEW_GAME_MODE_WORLD_RANDOM", "NEW_GAME_MODE_WORLD_RANDOM_DESC")]
        Random
    }

}
