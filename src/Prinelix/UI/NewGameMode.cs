/*
 * Single or Cooperative, each carrying a Description with a name key and a _DESC key.
 */
using System;

namespace Prinelix.UI {

    public enum NewGameMode {
        [Description("NEW_GAME_MODE_SINGLE_PLAYER", "NEW_GAME_MODE_SINGLE_PLAYER_DESC")]
        Single,

        [Description("NEW_GAME_MODE_COOP_PLAYER", "NEW_GAME_MODE_COOP_PLAYER_DESC")]
        Cooperative
    }

}
