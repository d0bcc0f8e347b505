/*
 * Tracks progress toward achievements and raises an AchievementUnlockEvent through EventManager
 * when a counter or flag reaches its goal. SetPlayer subscribes handlers to the player's crafting,
 * eating and effect events, the day tick, tutorial completion, zone camp fire and crop events, and
 * two EventManager events; OnDestroy removes them. The handlers share counter and one-shot flag
 * fields, and Save and Load round-trip ten of them as JSON fields. Many handlers return early when
 * AchievementTools.IsCheating is true for this transform's position.
 */
using Steamworks;
using System;
using System.Linq;
using Prinelix;
using Prinelix.Crafting;
using Prinelix.Obfuscated.Users;
using Prinelix.Serialization.Json;
using UnityEngine;
using Prinelix.Events;
using Prinelix.Utilities;

public class Achievements : MonoBehaviour, INeedPlayerComponent, ISaveable
{
	/// <summary>
	/// Every goal is checked with exact equality except the four day goals, which use &gt;=, so
	/// each other unlock is raised only when its count lands exactly on the goal.
	/// </summary>
	private const int FISH_ARE_FRIENDS_GOAL = 10;
	private const int VEGETARIAN_GOAL = 10;
	private const int ISLAND_HERMIT_GOAL = 10;
	private const int DAY_10_GOAL = 10;
	private const int DAY_20_GOAL = 20;
	private const int DAY_50_GOAL = 50;
	private const int DAY_100_GOAL = 100;
	private const int FISHING_SEASON_OPEN_GOAL = 1;
	private const int SEA_HARVEST_GOAL = 10;
	private const int ISLAND_HOPPER_GOAL = 1;
	private const int ANOTHER_DAY_SHORE_GOAL = 5;
	private const int COLUMBUS_GOAL = 10;
	private const int WORKING_WITH_HANDS_GOAL = 20;
	private const int LEAN_MEAN_CRAFTING_GOAL = 40;
	private const int CALL_ME_AHAB_GOAL = 3;
	private const int INDUSTRIAL_FASHION_GOAL = 10;

	/// <summary>
	/// Stays unset when SetPlayer receives a player with a positive Id.
	/// </summary>
	private IPlayer _player;

	/// <summary>
	/// The first three are latches that keep GREEN_THUMB, NEW_THREADS and GOTTA_CRAFT_EM_ALL from
	/// being raised twice; _usedCompass records compass use for AwardEndGameAchievement.
	/// </summary>
	private bool _cropPlanted;
	private bool _usedLoom;
	private bool _craftedThemAllAwarded;
	private bool _usedCompass;

    /// <summary>
    /// Streak counters: each non-cheating day tick adds one, eating meat or hopping islands resets
    /// the matching counter to 0, and the unlock fires on the tick where a counter equals 10.
    /// Example: ten meat-free ticks raise VEGETARIAN on the tenth; the eleventh raises nothing
    /// until a reset starts a new streak.
    /// </summary>
    private int _daysWithoutHop;
    private int _daysWithoutFish;
    private int _daysWithoutMeat;

	/// <summary>
	/// Latches so each day-count unlock is raised at most once by this instance.
	/// </summary>
	private bool _survived10days;
	private bool _survived20days;
	private bool _survived50days;
	private bool _survived100days;

	private int _toolsCrafted;
	private int _missionTrophiesCrafted;
	private int _corrugatedFurnitureCrafted;
	private int _sheltersScavenged;


	IPlayer INeedPlayerComponent.Player
	{
		get { return _player; }
	}

	/// <summary>
	/// Only a player with Id 0 or below is tracked; a positive Id disables this component and
	/// leaves _player unset.
	/// </summary>
	public void SetPlayer(IPlayer player)
	{
		if(player.Id > 0)
		{
			enabled = false;
		}
		else
		{
			_player = player;
			// Handlers are wired only when SetPlayer runs while a new or loaded game is played; a
			// call in any other state stores the player but subscribes nothing.
			if((Game.State == GameState.NewGame_Create || Game.State == GameState.LoadGame))
			{
				_player.Crafter.Crafted += Crafter_Crafted;
				_player.Statistics.Ate += Statistics_Ate;

				_player.Statistics.PlayerEffectApplied += Statistics_PlayerEffectApplied;

				Singleton<GameTime>.Instance.DayTick += GameTime_DayTick;
				Tutorial.Instance.Completed += Tutorial_Completed;
				Singleton<StrandedWorld>.Instance.ZoneEvents.CampFirePlaced += ZoneEvents_CampFirePlaced;
				Singleton<StrandedWorld>.Instance.ZoneEvents.CropPlanted += ZoneEvents_CropPlanted;

                // These are registered through static EventManager methods, and OnDestroy removes
                // them even when the state check above skipped adding them.
                Prinelix.Events.EventManager.AddListener<Prinelix.Obfuscated.Users.AddStatsEvent>(EventManager_AddStatsEvent);
                Prinelix.Events.EventManager.AddListener<ScavengedShelterEvent>(EventManager_ScavengedShelterEvent);
			}
		}
	}

	/// <summary>
	/// Removes every subscription made in SetPlayer from whichever of its sources still exist.
	/// </summary>
	private void OnDestroy()
	{
		Prinelix.Events.EventManager.RemoveListener<Prinelix.Obfuscated.Users.AddStatsEvent>(EventManager_AddStatsEvent);
		Prinelix.Events.EventManager.RemoveListener<ScavengedShelterEvent>(EventManager_ScavengedShelterEvent);

		// Guards against a player that was never set or has been destroyed.
		if(!_player.IsNullOrDestroyed())
		{
			_player.Crafter.Crafted -= Crafter_Crafted;
			_player.Statistics.Ate -= Statistics_Ate;
			_player.Statistics.PlayerEffectApplied -= Statistics_PlayerEffectApplied;
		}
		// Each source is null-checked because it may already be gone when this component is
		// destroyed.
		if(Singleton<GameTime>.Instance != null)
			Singleton<GameTime>.Instance.DayTick -= GameTime_DayTick;
		if(Tutorial.Instance != null)
			Tutorial.Instance.Completed -= Tutorial_Completed;
		if(Singleton<StrandedWorld>.Instance != null && Singleton<StrandedWorld>.Instance.ZoneEvents != null)
		{
			Singleton<StrandedWorld>.Instance.ZoneEvents.CropPlanted -= ZoneEvents_CropPlanted;
			Singleton<StrandedWorld>.Instance.ZoneEvents.CampFirePlaced -= ZoneEvents_CampFirePlaced;
		}
	}

	private void Tutorial_Completed()
	{
        EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.HORRIFIC_PACIFIC, this.transform.position));
	}

	/// <summary>
	/// Day-count unlocks are checked before the cheating test, so they are raised even while
	/// cheating; only the streaks are gated. If DaysElapsed jumps from 9 to 55 in one tick, DAY_10,
	/// DAY_20 and DAY_50 are all raised on that tick.
	/// </summary>
	private void GameTime_DayTick()
	{
		if(Singleton<GameCalendar>.Instance.DaysElapsed >= DAY_10_GOAL && !_survived10days)
		{
            EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.DAY_10));
			_survived10days = true;
		}

		if(Singleton<GameCalendar>.Instance.DaysElapsed >= DAY_20_GOAL && !_survived20days)
		{
            EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.DAY_20));
			_survived20days = true;
		}

		if(Singleton<GameCalendar>.Instance.DaysElapsed >= DAY_50_GOAL && !_survived50days)
		{
            EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.DAY_50));
			_survived50days = true;
		}

		if(Singleton<GameCalendar>.Instance.DaysElapsed >= DAY_100_GOAL && !_survived100days)
		{
            EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.DAY_100));
			_survived100days = true;
		}

        // Returning here means a tick spent cheating neither lengthens nor resets any streak.
        if (AchievementTools.IsCheating(transform.position))
        {
            return;
        }

		_daysWithoutFish++;
		_daysWithoutMeat++;
		_daysWithoutHop++;

		if(_daysWithoutFish == FISH_ARE_FRIENDS_GOAL)
		{
            EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.FISH_ARE_FRIENDS));
        }

		if(_daysWithoutMeat == VEGETARIAN_GOAL)
		{
            EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.VEGETARIAN));
        }

		if(_daysWithoutHop == ISLAND_HERMIT_GOAL)
		{
			EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.HERMIT));
		}
	}

	/// <summary>
	/// Ignores the zone argument and recounts over the whole world the zones with at least one camp
	/// fire. The first fire on a fifth distinct island makes the count 5 and raises
	/// ANOTHER_DAY_ANOTHER_SHORE.
	/// </summary>
	public void ZoneEvents_CampFirePlaced(Zone zone)
	{
        if (AchievementTools.IsCheating(transform.position))
        {
            return;
        }

        int islandsCrafted = Singleton<StrandedWorld>.Instance.Zones.Sum(z => { return z.Attributes.CampFires > 0 ? 1 : 0; });

		if(islandsCrafted == ANOTHER_DAY_SHORE_GOAL)
		{
            EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.ANOTHER_DAY_ANOTHER_SHORE));
		}

		if(islandsCrafted == COLUMBUS_GOAL)
		{
			EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.COLUMBUS));
		}
	}

	public void ZoneEvents_CropPlanted(Zone zone, PlantType plantType)
	{
        if (AchievementTools.IsCheating(transform.position))
        {
            return;
        }

        if (!_cropPlanted)
		{
			EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.GREEN_THUMB));
			_cropPlanted = true;
		}

		// HORTICULTURALIST needs every crop entry of the planted zone to have a value above 0 and
		// is checked on each planting, with no latch.
		bool cropPlanted = zone.Attributes.Crops.All_NonAlloc(c => c.Value > 0);
		if(cropPlanted)
		{
			EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.HORTICULTURALIST));
		}
	}

	/// <summary>
	/// Drops stats for any other player, then merges them into the session stats before the fish
	/// and hop checks read those totals. Example: session FishFished 0 plus an event adding 1 gives
	/// 1, so FishFished raises FISHING_SEASON_IS_OPEN.
	/// </summary>
	private void EventManager_AddStatsEvent(AddStatsEvent e)
	{
        if (e.PlayerId != _player.Id)
            return;

        if(AchievementTools.IsCheating(transform.position))
        {
            return;
        }

        AccountUsers.Get().GetUserStats().SessionStats += e.StatsToAdd;

		if (e.StatsToAdd.FishFished > 0)
		{
			FishFished();
		}

		if(e.StatsToAdd.IslandsHopped > 0)
		{
			IslandHopped();
		}
	}

	private void EventManager_ScavengedShelterEvent(ScavengedShelterEvent e)
	{
        if (AchievementTools.IsCheating(transform.position))
        {
            return;
        }

        this._sheltersScavenged++;

        // With 3 shelters in the world, the third scavenge event is the first to reach this
        // unlock.
        if (this._sheltersScavenged < Singleton<StrandedWorld>.Instance.ShelterCount)
            return;

        EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.ARCHAEOLOGIST, transform.position));
	}

	/// <summary>
	/// The else-if chain puts each craft in at most one category, tested in order: corrugated shelf
	/// or table, loom extension, trophy, then any type whose enum name contains TOOL.
	/// CheckCraftedThemAll runs after every non-cheating craft.
	/// </summary>
	private void Crafter_Crafted(CraftingCombination combination)
	{
        if (AchievementTools.IsCheating(transform.position))
        {
            return;
        }

        if (combination.CraftingType.AttributeType == AttributeType.Corrugated
			&& (combination.CraftingType.InteractiveType == InteractiveType.SHELF || combination.CraftingType.InteractiveType == InteractiveType.TABLE))
		{
			CorrugatedFurnitureCrafted();
		}
		else if(combination.IsExtension && combination.Materials.FirstOrDefault_NonAlloc()?.InteractiveType == InteractiveType.STATION_LOOM)
		{
			UsedLoom();
		}
		else if(combination.CraftingType.InteractiveType == InteractiveType.TROPHY)
		{
			TrophyCrafted(combination.CraftingType.InteractiveType);
		}
		else
		{
			// Tool detection is a case-sensitive substring test on the enum member's name.
			string itemCrafted = combination.CraftingType.InteractiveType.ToString();
			if (itemCrafted.Contains("TOOL"))
			{
				ToolCrafted();
			}
		}

		CheckCraftedThemAll();
	}

	/// <summary>
	/// Not gated by cheating; any meat resets the meat streak, and fish-provenance meat also resets
	/// the fish streak.
	/// </summary>
	public void Statistics_Ate(InteractiveType type, MeatProvenance provenance)
	{
		if(type == InteractiveType.FOOD_MEAT)
		{
			_daysWithoutMeat = 0;
            if (provenance == MeatProvenance.Fish)
            {
                _daysWithoutFish = 0;
            }
        }
	}

	/// <summary>
	/// Counts one status effect in the session stats per applied effect, with no cheating check.
	/// </summary>
	private void Statistics_PlayerEffectApplied(PlayerEffect effect)
	{
		Stats stats = AccountUsers.Get().GetUserStats().SessionStats;
		stats.StatusEffects++;
	}

	#region PrivateMethods

	private void UsedLoom()
	{
		if (!_usedLoom)
		{
			EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.NEW_THREADS, transform.position));
            _usedLoom = true;
		}
	}

	/// <summary>
	/// Scans every crafting combination after each craft until latched; awarded once all have a
	/// CraftedCount above 0.
	/// </summary>
	private void CheckCraftedThemAll()
	{
		if (_craftedThemAllAwarded)
		{
			return;
		}

        bool craftedThemAll = _player.Crafter.CraftingCombinations.Combinations.All_NonAlloc(c => c.CraftedCount > 0);

		if (craftedThemAll)
		{
			EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.GOTTA_CRAFT_EM_ALL, transform.position));
			_craftedThemAllAwarded = true;
		}
	}

	/// <summary>
	/// Raises WORKING_WITH_MY_HANDS on the 20th tool and LEAN_MEAN_CRAFTING_MACHINE on the 40th.
	/// </summary>
	private void ToolCrafted()
	{
		_toolsCrafted++;
		if(_toolsCrafted == WORKING_WITH_HANDS_GOAL)
		{
            EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.WORKING_WITH_MY_HANDS));
        }

		if(_toolsCrafted == LEAN_MEAN_CRAFTING_GOAL)
		{
            EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.LEAN_MEAN_CRAFTING_MACHINE));
        }
	}

	private void TrophyCrafted(InteractiveType type)
	{
		// Pre-increment, so the count includes this trophy: the third one raises CALL_ME_AHAB.
		if(++_missionTrophiesCrafted == CALL_ME_AHAB_GOAL)
		{
			EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.CALL_ME_AHAB));
		}
	}

	private void CorrugatedFurnitureCrafted()
	{
		if(++_corrugatedFurnitureCrafted == INDUSTRIAL_FASHION_GOAL)
		{
			EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.INDUSTRIAL_FASHION));
		}
	}

	#endregion PrivateMethods

	#region UsedMethods

	/// <summary>
	/// Reads totals already merged by the AddStats handler; an unlock is raised only when a total
	/// equals 1 or 10 after an add.
	/// </summary>
	public void FishFished()
	{
        if (AchievementTools.IsCheating(transform.position))
        {
            return;
        }

        Stats stats = AccountUsers.Get().GetUserStats().SessionStats;

		if (stats.FishFished == FISHING_SEASON_OPEN_GOAL)
		{
            EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.FISHING_SEASON_IS_OPEN));
        }

		if (stats.FishFished == SEA_HARVEST_GOAL)
		{
            EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.THE_SEAS_HARVEST));
        }
	}

	/// <summary>
	/// Resets the hop streak, then needs the session IslandsHopped total to equal exactly 1. It has
	/// no cheating check; the AddStats handler tests that before calling.
	/// </summary>
	public void IslandHopped()
	{
		_daysWithoutHop = 0;

		Stats stats = AccountUsers.Get().GetUserStats().SessionStats;

		if(stats.IslandsHopped == ISLAND_HOPPER_GOAL)
		{
            EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.ISLAND_HOPPER));
        }
	}

	/// <summary>
	/// Not gated by cheating. MAGNETS is raised only if UsedCompass never ran in this game or its
	/// loaded save; OUT_OF_THE_FRYING_PAN is always raised, and the session DaysSurvived goes to
	/// the QUICKEST_ESCAPE leaderboard.
	/// </summary>
	public void AwardEndGameAchievement()
	{
		if(!_usedCompass)
		{
            EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.MAGNETS));
        }

        EventManager.RaiseEvent<AchievementUnlockEvent>(new AchievementUnlockEvent(EAchievement.OUT_OF_THE_FRYING_PAN));

        AccountUserStats stats = AccountUsers.Get().GetUserStats();

        GLeaderboardHandler.Get().SubmitScore("QUICKEST_ESCAPE", stats.SessionStats.DaysSurvived);
	}

	public void UsedCompass()
	{
		_usedCompass = true;
	}

	#endregion UsedMethods

	public JObject Save()
	{
		JObject data = new JObject();
		data.AddField("cropPlanted", JSerializer.Serialize(_cropPlanted));
		data.AddField("usedLoom", JSerializer.Serialize(_usedLoom));
		data.AddField("usedCompass", JSerializer.Serialize(_usedCompass));
		data.AddField("daysWithoutHop", JSerializer.Serialize(_daysWithoutHop));
		data.AddField("daysWithoutFish", JSerializer.Serialize(_daysWithoutFish));
		data.AddField("daysWithoutMeat", JSerializer.Serialize(_daysWithoutMeat));
		data.AddField("toolsCrafted", JSerializer.Serialize(_toolsCrafted));
		data.AddField("missionTrophiesCrafted", JSerializer.Serialize(_missionTrophiesCrafted));
		data.AddField("corrugatedFurnitureCrafted", JSerializer.Serialize(_corrugatedFurnitureCrafted));
		data.AddField("sheltersScavenged", JSerializer.Serialize(_sheltersScavenged));
		return data;
	}

	/// <summary>
	/// Reads each key Save writes, so a renamed key must change in both methods.
	/// </summary>
	public void Load(JObject data)
	{
		bool cropPlanted = data.GetField("cropPlanted").GetValue<bool>();
		_cropPlanted = cropPlanted;

		bool usedLoom = data.GetField("usedLoom").GetValue<bool>();
		_usedLoom = usedLoom;

		bool usedCompass = data.GetField("usedCompass").GetValue<bool>();
		_usedCompass = usedCompass;

		int daysWithoutHop = data.GetField("daysWithoutHop").GetValue<int>();
		_daysWithoutHop = daysWithoutHop;

		int daysWithoutFish = data.GetField("daysWithoutFish").GetValue<int>();
		_daysWithoutFish = daysWithoutFish;

		int daysWithoutMeat = data.GetField("daysWithoutMeat").GetValue<int>();
		_daysWithoutMeat = daysWithoutMeat;

		int toolsCrafted = data.GetField("toolsCrafted").GetValue<int>();
		_toolsCrafted = toolsCrafted;

		int missionTrophiesCrafted = data.GetField("missionTrophiesCrafted").GetValue<int>();
		_missionTrophiesCrafted = missionTrophiesCrafted;

		int corrugatedFurnitureCrafted = data.GetField("corrugatedFurnitureCrafted").GetValue<int>();
		_corrugatedFurnitureCrafted = corrugatedFurnitureCrafted;

		int sheltersScavenged = data.GetField("sheltersScavenged").GetValue<int>();
		_sheltersScavenged = sheltersScavenged;
	}
}
