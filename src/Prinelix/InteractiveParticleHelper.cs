/*
 * Shows a damage particle for the player who owns the other party in an interaction. An owner ID
 * of -1 stops it early, and a player that cannot be resolved or is destroyed is skipped.
 */
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix
{
    public class InteractiveParticleHelper : MonoBehaviour
    {
        #region Methods
        public virtual void PlayDamageParticle(IBase sender, IBaseActionEventData data)
        {
            int playerId = data.OtherOwnerID;
            if (playerId == -1)
            {
                return;
            }

            IPlayer player = PlayerUtilities.GetPlayerFromId(data.OtherOwnerID);
            if (!player.IsNullOrDestroyed())
            {
                ParticleManager.CreateDamageParticle(player);
            }
        }
        #endregion
    }
}
