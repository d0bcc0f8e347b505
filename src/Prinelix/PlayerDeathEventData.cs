/*
 * Per-player data for a game-over event, holding that player's negative status effects.
 */
using System.Collections.Generic;
using Prinelix.Events;

namespace Prinelix
{
    public class PlayerDeathEventData
    {
        public IList<string> StatusEffects { get; set; }
    }
}
