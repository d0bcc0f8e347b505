/*
 * Collects IQueryWaves registrants and, every physics step, runs each active registrant's wave
 * queries against the ocean. Once a second it checks whether any query point lies far from both
 * its zone's position and every player. If so, it calls OutOfRange on that registrant.
 */
using System.Collections.Generic;
using Prinelix.Utilities;
using UnityEngine;

namespace Prinelix
{
  public class BuoyancyManager : Singleton<BuoyancyManager>
  {
    private const int POLL_INTERVAL_SECONDS = 1;

    private int _stepCount;
    private readonly HashSet<IQueryWaves> _queries = new HashSet<IQueryWaves>();

    public void Add(IQueryWaves query)
    {
      _queries.Add(query);
    }

    public void Remove(IQueryWaves query)
    {
      _queries.Remove(query);
    }

    private void Start()
    {
      InvokeRepeating("Poll_InvokeRepeating", POLL_INTERVAL_SECONDS, POLL_INTERVAL_SECONDS);
    }

    protected override void OnDestroy()
    {
      _queries.Clear();
      base.OnDestroy();
    }

    private void FixedUpdate()
    {
      _stepCount++;
      DoQueries();
      _stepCount = 0;
    }

    private void DoQueries()
    {
      // Inactive registrants are skipped, so their query results are not refreshed.
      foreach (IQueryWaves query in _queries)
      {
        if (!query.Active)
        {
          continue;
        }

        foreach (Ceto.WaveQuery waveQuery in query.WaveQueries)
        {
          Ceto.Ocean.Instance.QueryWaves(waveQuery);
        }
      }
    }

    /// <summary>
    /// A point is out of range only when it lies in a loaded zone at least 315 units from that
    /// zone's position and no player is within 315 units. With no players, any such point counts.
    /// Points with no zone are skipped.
    /// </summary>
    private void Poll_InvokeRepeating()
    {
      foreach (IQueryWaves query in _queries)
      {
        if (!query.Active)
        {
          continue;
        }

        foreach (Ceto.WaveQuery waveQuery in query.WaveQueries)
        {
          Vector3 query_pos = new Vector3(waveQuery.posX, 0, waveQuery.posZ);

          Zone zone = StrandedWorld.GetZone(query_pos);
          if (zone == null || zone.Loading)
          {
            continue;
          }

          float dist1 = (zone.transform.position - query_pos).sqrMagnitude;
          if (dist1 < PrinelixMath.Sqr(315))
          {
            continue;
          }

          bool playerInRange = true;
          for (int i = 0; i < PlayerRegistry.AllPlayers.Count; i++)
          {
            IPlayer player = PlayerRegistry.AllPlayers[i];
            float dist2 = (player.transform.position - query_pos).sqrMagnitude;
            if (dist2 < PrinelixMath.Sqr(315))
            {
              playerInRange = false;
            }
          }

          if (playerInRange)
          {
            query.OutOfRange();
            // Returns after the first OutOfRange, so at most one registrant is handled per poll.
            // The rest wait for the next second.
            return;
          }
        }
      }
    }
  }
}
