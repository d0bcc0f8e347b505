using System.Collections.Generic;
using UnityEngine;

namespace Prinelix
{
    /// <summary>
    /// Tells subscribed handlers when a player comes within their ProximityDistance of their
    /// Position and when the last one leaves it, checked once a frame. Instance is the manager in
    /// the scene, null when there is none.
    /// </summary>
    public class PlayerProximityManager : MonoBehaviour
    {
        public static PlayerProximityManager Instance { get; private set; }

        private readonly List<IPlayerProximityHandler> _handlers = new List<IPlayerProximityHandler>();
        private readonly Dictionary<IPlayerProximityHandler, IPlayer> _playersInProximity = new Dictionary<IPlayerProximityHandler, IPlayer>();

        private void Awake()
        {
            Instance = this;
        }

        private void OnDestroy()
        {
            if (Instance == this)
                Instance = null;
        }

        public void Subcribe(IPlayerProximityHandler handler)
        {
            if (!_handlers.Contains(handler))
                _handlers.Add(handler);
        }

        public void Unsubscribe(IPlayerProximityHandler handler)
        {
            _handlers.Remove(handler);
            _playersInProximity.Remove(handler);
        }

        private void Update()
        {
            // Backwards, so a handler may unsubscribe from its own callback.
            for (int i = _handlers.Count - 1; i >= 0; i--)
            {
                if (i >= _handlers.Count)
                    continue;

                IPlayerProximityHandler handler = _handlers[i];
                IPlayer closest = GetClosestPlayer(handler);

                if (closest != null && !handler.InProximity)
                {
                    handler.InProximity = true;
                    _playersInProximity[handler] = closest;
                    handler.OnEnteredPlayerProximity(new PlayerData(closest));
                }
                else if (closest == null && handler.InProximity)
                {
                    IPlayer player;
                    _playersInProximity.TryGetValue(handler, out player);
                    _playersInProximity.Remove(handler);
                    handler.InProximity = false;
                    handler.OnLeftPlayerProximity(new PlayerData(player));
                }
            }
        }

        /// <summary>
        /// The nearest player within the handler's distance, or null.
        /// </summary>
        private static IPlayer GetClosestPlayer(IPlayerProximityHandler handler)
        {
            IPlayer closest = null;
            float closestDistance = handler.ProximityDistance;
            IList<IPlayer> players = PlayerRegistry.AllPlayers;
            for (int i = 0; i < players.Count; i++)
            {
                float distance = Vector3.Distance(players[i].transform.position, handler.Position);
                if (distance <= closestDistance)
                {
                    closest = players[i];
                    closestDistance = distance;
                }
            }
            return closest;
        }
    }
}
