/*
 * Button adapter that holds LeaderboardData, readable through the property and assigned through
 * SetLeaderboardData.
 */
using UnityEngine;

namespace Prinelix.UI
{
	public interface ILeaderboardElement : IButtonViewAdapter
	{
		LeaderboardData LeaderboardData { get; }

		void SetLeaderboardData( LeaderboardData leaderboardData );
	}
}
