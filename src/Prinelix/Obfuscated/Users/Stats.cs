/*
 * Keeps a per-player set of thirteen integer counters that can be added, subtracted, reset, saved
 * to a JObject and loaded from one. It also defines an event that carries a player id together
 * with a Stats amount to add. Addition sums each counter, and subtraction floors each counter at
 * zero. Save and Load use the same field names, so a Stats written by Save can be read back by
 * Load. Both methods catch any exception and log it instead of throwing.
 */
using UnityEngine;
using Prinelix.Serialization.Json;
using Prinelix.Events;

namespace Prinelix.Obfuscated.Users
{
	/// <summary>
	/// Both values are set once in the constructor and exposed through read-only properties. The
	/// Stats reference is stored as given, so later changes to that object show through StatsToAdd.
	/// </summary>
	public class AddStatsEvent : IEvent
	{
		readonly int _playerId;
		readonly Stats _statsToAdd;

		public AddStatsEvent(int playerId, Stats statsToAdd)
		{
			_playerId = playerId;
			_statsToAdd = statsToAdd;
		}

		public int PlayerId
		{
			get { return _playerId; }
		}

		public Stats StatsToAdd
		{
			get { return _statsToAdd; }
		}
	}

	/// <summary>
	/// Serializable, so Unity can store the public counter fields. ISaveable adds the JSON
	/// Save/Load pair below.
	/// </summary>
	[System.Serializable]
	public class Stats : ISaveable
	{
		public int TimePlayed;
		public int DaysSurvived;
		public int IslandsHopped;
		public int IslandsExplored;
		public int FishFished;
		public int AnimalsKilled;
		public int AnimalsTrapped;
		public int ItemsCrafted;
		public int ItemsLooted;
		public int ShipsScavenged;
		public int StatusEffects;
		public int IslandsInserted;
		public int IslandsCreated;

		/// <summary>
		/// Zeroes every counter. Load calls it first, so fields that are not read from the data end
		/// up at zero instead of keeping old values.
		/// </summary>
		public void Reset()
		{
			TimePlayed = 0;
			DaysSurvived = 0;
			IslandsHopped = 0;
			IslandsExplored = 0;
			FishFished = 0;
			AnimalsKilled = 0;
			AnimalsTrapped = 0;
			ItemsCrafted = 0;
			ItemsLooted = 0;
			ShipsScavenged = 0;
			StatusEffects = 0;
			IslandsInserted = 0;
			IslandsCreated = 0;
		}

		/// <summary>
		/// Returns a new Stats and leaves both operands unchanged. A null operand throws as soon as
		/// its fields are read.
		/// </summary>
		public static Stats operator +(Stats a, Stats b)
		{
			Stats c = new Stats();
			c.TimePlayed = a.TimePlayed + b.TimePlayed;
			c.DaysSurvived = a.DaysSurvived + b.DaysSurvived;
			c.IslandsHopped = a.IslandsHopped + b.IslandsHopped;
			c.IslandsExplored = a.IslandsExplored + b.IslandsExplored;
			c.FishFished = a.FishFished + b.FishFished;
			c.AnimalsKilled = a.AnimalsKilled + b.AnimalsKilled;
			c.AnimalsTrapped = a.AnimalsTrapped + b.AnimalsTrapped;
			c.ItemsCrafted = a.ItemsCrafted + b.ItemsCrafted;
			c.ItemsLooted = a.ItemsLooted + b.ItemsLooted;
			c.ShipsScavenged = a.ShipsScavenged + b.ShipsScavenged;
			c.StatusEffects = a.StatusEffects + b.StatusEffects;
			c.IslandsInserted = a.IslandsInserted + b.IslandsInserted;
			c.IslandsCreated = a.IslandsCreated + b.IslandsCreated;
			return c;
		}

		/// <summary>
		/// Each counter is a minus b, floored at zero. For example, FishFished 3 minus 5 gives 0,
		/// not -2. The result is a new object.
		/// </summary>
		public static Stats operator -(Stats a, Stats b)
		{
			Stats c = new Stats();
			c.TimePlayed = Mathf.Max(0, a.TimePlayed - b.TimePlayed);
			c.DaysSurvived = Mathf.Max(0, a.DaysSurvived - b.DaysSurvived);
			c.IslandsHopped = Mathf.Max(0, a.IslandsHopped - b.IslandsHopped);
			c.IslandsExplored = Mathf.Max(0, a.IslandsExplored - b.IslandsExplored);
			c.FishFished = Mathf.Max(0, a.FishFished - b.FishFished);
			c.AnimalsKilled = Mathf.Max(0, a.AnimalsKilled - b.AnimalsKilled);
			c.AnimalsTrapped = Mathf.Max(0, a.AnimalsTrapped - b.AnimalsTrapped);
			c.ItemsCrafted = Mathf.Max(0, a.ItemsCrafted - b.ItemsCrafted);
			c.ItemsLooted = Mathf.Max(0, a.ItemsLooted - b.ItemsLooted);
			c.ShipsScavenged = Mathf.Max(0, a.ShipsScavenged - b.ShipsScavenged);
			c.StatusEffects = Mathf.Max(0, a.StatusEffects - b.StatusEffects);
			c.IslandsInserted = Mathf.Max(0, a.IslandsInserted - b.IslandsInserted);
			c.IslandsCreated = Mathf.Max(0, a.IslandsCreated - b.IslandsCreated);
			return c;
		}

		/// <summary>
		/// Writes each counter under its own field name. On any exception it logs the error and
		/// returns null, so callers get null instead of a partly filled object.
		/// </summary>
		public JObject Save()
		{
			try
			{
				JObject data = new JObject();

				data.AddField("TimePlayed", JSerializer.Serialize(TimePlayed));
				data.AddField("DaysSurvived", JSerializer.Serialize(DaysSurvived));
				data.AddField("IslandsHopped", JSerializer.Serialize(IslandsHopped));
				data.AddField("IslandsExplored", JSerializer.Serialize(IslandsExplored));
				data.AddField("FishFished", JSerializer.Serialize(FishFished));
				data.AddField("AnimalsKilled", JSerializer.Serialize(AnimalsKilled));
				data.AddField("AnimalsTrapped", JSerializer.Serialize(AnimalsTrapped));
				data.AddField("ItemsCrafted", JSerializer.Serialize(ItemsCrafted));
				data.AddField("ItemsLooted", JSerializer.Serialize(ItemsLooted));
				data.AddField("ShipsScavenged", JSerializer.Serialize(ShipsScavenged));
				data.AddField("StatusEffects", JSerializer.Serialize(StatusEffects));
				data.AddField("IslandsInserted", JSerializer.Serialize(IslandsInserted));
				data.AddField("IslandsCreated", JSerializer.Serialize(IslandsCreated));

				return data;
			}
			catch (System.Exception e)
			{
				Debug.LogError("Stats::Save:: Error saving stats.\n" + e);
				return null;
			}
		}

		/// <summary>
		/// Reads the counters in the order written below. If a read throws, for example when data
		/// is null, the error is logged and the method returns normally. Counters read before the
		/// failure keep their loaded values, and the rest stay at zero from Reset.
		/// </summary>
		public void Load(JObject data)
		{
			Reset();

			try
			{
				int timePlayed = data.GetField("TimePlayed").GetValue<int>();
				TimePlayed = timePlayed;

				int daysSurvived = data.GetField("DaysSurvived").GetValue<int>();
				DaysSurvived = daysSurvived;

				int islandsHopped = data.GetField("IslandsHopped").GetValue<int>();
				IslandsHopped = islandsHopped;

				int islandsExplored = data.GetField("IslandsExplored").GetValue<int>();
				IslandsExplored = islandsExplored;

				int fishFished = data.GetField("FishFished").GetValue<int>();
				FishFished = fishFished;

				int animalsKilled = data.GetField("AnimalsKilled").GetValue<int>();
				AnimalsKilled = animalsKilled;

				int animalsTrapped = data.GetField("AnimalsTrapped").GetValue<int>();
				AnimalsTrapped = animalsTrapped;

				int itemsCrafted = data.GetField("ItemsCrafted").GetValue<int>();
				ItemsCrafted = itemsCrafted;

				int itemsLooted = data.GetField("ItemsLooted").GetValue<int>();
				ItemsLooted = itemsLooted;

				int shipsScavenged = data.GetField("ShipsScavenged").GetValue<int>();
				ShipsScavenged = shipsScavenged;

				int statusEffects = data.GetField("StatusEffects").GetValue<int>();
				StatusEffects = statusEffects;

				int islandsInserted = data.GetField("IslandsInserted").GetValue<int>();
				IslandsInserted = islandsInserted;

				int islandsCreated = data.GetField("IslandsCreated").GetValue<int>();
				IslandsCreated = islandsCreated;
			}
			catch (System.Exception e)
			{
				Debug.LogError("Stats::Load: Error loading stats.\n" + e);
			}
		}
	}
}
