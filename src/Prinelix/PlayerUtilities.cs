/*
 * Static helpers that find players in PlayerRegistry.AllPlayers by id or by distance from a point.
 * The distance searches compare squared distances against a squared limit, so no square root is
 * taken per player.
 */
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix
{
    public static class PlayerUtilities
    {
        /// <summary>
        /// Returns -1 for a null or destroyed player, so the result can be compared against ids
        /// without a separate check.
        /// </summary>
        public static int GetPlayerId_Safe(IPlayer player)
        {
            if (player.IsNullOrDestroyed())
            {
                return -1;
            }

            return player.Id;
        }

        /// <summary>
        /// This extension on int returns the first registered player whose safe id equals id. The
        /// id is passed to IdMatches as an argument rather than captured by a lambda.
        /// </summary>
        public static IPlayer GetPlayerFromId(this int id)
        {
            return PlayerRegistry.AllPlayers.FirstOrDefault_NonAlloc(IdMatches, id);
        }

        /// <summary>
        /// Only compares the interface reference against null.
        /// </summary>
        public static bool IsLocalPlayer(this IPlayer player)
        {
            return player != null;
        }

        public static IPlayer FindClosestPlayer(Vector3 position, float maxDistance = float.PositiveInfinity)
        {
            float distance;
            return FindClosestPlayer(position, out distance, maxDistance);
        }

        public static IPlayer FindClosestPlayer(Vector3 position, bool includeDeadPlayers)
        {
            float dist;
            float maxDistance = float.PositiveInfinity;
            return FindClosestPlayer(position, out dist, maxDistance, includeDeadPlayers);
        }

        /// <summary>
        /// Skips null entries and, unless includeDeadPlayers is set, knocked-out players. Only
        /// players strictly inside maxDistance count, because the search starts at maxDistance
        /// squared. If no player qualifies, the result is null and distance equals maxDistance, for
        /// example 10 for a limit of 10, or infinity by default.
        /// </summary>
        public static IPlayer FindClosestPlayer(Vector3 position, out float distance, float maxDistance = float.PositiveInfinity, bool includeDeadPlayers = false)
        {
            IPlayer closestPlayer = null;
            float smallestDistance = maxDistance * maxDistance;

            for (int i = 0; i < PlayerRegistry.AllPlayers.Count; ++i)
            {
                var player = PlayerRegistry.AllPlayers[i];
                if (player == null)
                {
                    continue;
                }

                if (!includeDeadPlayers && player.Statistics.KnockedOut)
                {
                    continue;
                }

                var delta = player.transform.position - position;
                var sqrDistance = delta.sqrMagnitude;
                if (sqrDistance < smallestDistance)
                {
                    closestPlayer = player;
                    smallestDistance = sqrDistance;
                }
            }

            distance = Mathf.Sqrt(smallestDistance);

            return closestPlayer;
        }

        /// <summary>
        /// Fills the caller's array in registry order with players strictly within maxDistance and
        /// returns how many were written. It stops when the array is full, leaves slots past the
        /// count unchanged, and does not skip knocked-out players. A null or empty array returns 0.
        /// </summary>
        public static int FindPlayers_NonAlloc(ref IPlayer[] players, Vector3 position, float maxDistance = float.PositiveInfinity)
        {
            if (players == null || players.Length == 0)
            {
                return 0;
            }

            float maxDistanceSqr = maxDistance * maxDistance;

            int playerCount = 0;

            for (int i = 0; i < PlayerRegistry.AllPlayers.Count; ++i)
            {
                if (playerCount >= players.Length)
                {
                    break;
                }

                var player = PlayerRegistry.AllPlayers[i];
                if (player == null)
                {
                    continue;
                }

                var delta = player.transform.position - position;
                var sqrDistance = delta.sqrMagnitude;

                if (sqrDistance < maxDistanceSqr)
                {
                    players[playerCount] = player;
                    playerCount++;
                }
            }

            return playerCount;
        }

        static bool IdMatches(IPlayer player, int id)
        {
            return GetPlayerId_Safe(player) == id;
        }
    }
}
