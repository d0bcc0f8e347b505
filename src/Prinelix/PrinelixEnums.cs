/*
 * Shared enumerations, string constants and one delegate type for the Prinelix namespace, holding
 * no logic of their own. InteractiveType and MeatProvenance tag each member with a Description
 * attribute whose first argument is an upper-case key and whose second is always empty. Their
 * sentinel members also carry an empty key. INVALID and UNSET sit at -1, below the zero that a
 * default-initialized enum field holds, so an unassigned InteractiveType reads as None and an
 * unassigned MeatProvenance as Other rather than -1. LandType, LandSpecies and InteractiveType
 * after INVALID count implicitly from their first member, while LandAnimalState, MeatProvenance,
 * PlantType, PlayerCameraMode and RaycastMode pin every value explicitly.
 */
namespace Prinelix
{
	/// <summary>
	/// Only INVALID has an explicit value, and every later member takes the previous value plus
	/// one, so None is 0, DOOR is 1 and CONTAINER is 2. Inserting, removing or reordering a member
	/// anywhere before TROPHY renumbers every member after it, and any integer already stored for
	/// this enum would then name a different member.
	/// </summary>
	public enum InteractiveType
	{
		/// <summary>
		/// INVALID and None both carry empty keys, so their Description text alone doesn't tell
		/// them apart; only their values, -1 and 0, do.
		/// </summary>
		[Description("", "")]
		INVALID = -1,
		[Description("", "")]
		None,
		/// <summary>
		/// Keys are formed as INTERACTIVE_TYPE_ followed by the member name, but not uniformly. A
		/// few members below use a key spelled differently from their name, so the key can't be
		/// rebuilt from the member's ToString() and has to be read from the attribute.
		/// </summary>
		[Description("INTERACTIVE_TYPE_DOOR", "")]
		DOOR,
		[Description("INTERACTIVE_TYPE_CONTAINER", "")]
		CONTAINER,
		[Description("INTERACTIVE_TYPE_CONTAINER_SHELF", "")]
		CONTAINER_SHELF,
		[Description("INTERACTIVE_TYPE_BUILDING_FOUNDATION", "")]
		BUILDING_FOUNDATION,
		[Description("INTERACTIVE_TYPE_BUILDING_FOUNDATION_WEDGE", "")]
		BUILDING_FOUNDATION_WEDGE,
		[Description("INTERACTIVE_TYPE_BUILDING_FLOOR", "")]
		BUILDING_FLOOR,
		[Description("INTERACTIVE_TYPE_BUILDING_FLOOR_WEDGE", "")]
		BUILDING_FLOOR_WEDGE,
		[Description("INTERACTIVE_TYPE_BUILDING_PANEL", "")]
		BUILDING_PANEL,
		[Description("INTERACTIVE_TYPE_BUILDING_PANEL_DOOR", "")]
		BUILDING_PANEL_DOOR,
		[Description("INTERACTIVE_TYPE_BUILDING_WALL", "")]
		BUILDING_WALL,
		[Description("INTERACTIVE_TYPE_BUILDING_WALL_HALF", "")]
		BUILDING_WALL_HALF,
		[Description("INTERACTIVE_TYPE_BUILDING_WALL_WINDOW", "")]
		BUILDING_WALL_WINDOW,
		[Description("INTERACTIVE_TYPE_BUILDING_DOOR", "")]
		BUILDING_DOOR,
		[Description("INTERACTIVE_TYPE_BUILDING_ARCH", "")]
		BUILDING_ARCH,
		[Description("INTERACTIVE_TYPE_BUILDING_STEPS", "")]
		BUILDING_STEPS,
		[Description("INTERACTIVE_TYPE_BUILDING_ROOF_MIDDLE", "")]
		BUILDING_ROOF_MIDDLE,
		[Description("INTERACTIVE_TYPE_BUILDING_ROOF_CAP", "")]
		BUILDING_ROOF_CAP,
		[Description("INTERACTIVE_TYPE_BUILDING_ROOF_WEDGE", "")]
		BUILDING_ROOF_WEDGE,
		[Description("INTERACTIVE_TYPE_BUILDING_ROOF_CORNER", "")]
		BUILDING_ROOF_CORNER,
		[Description("INTERACTIVE_TYPE_BUILDING_RAFT_BASE", "")]
		BUILDING_RAFT_BASE,
		[Description("INTERACTIVE_TYPE_BUILDING_RAFT_FLOOR", "")]
		BUILDING_RAFT_FLOOR,
		[Description("INTERACTIVE_TYPE_BUILDING_RAFT_CANOPY", "")]
		BUILDING_RAFT_CANOPY,
		[Description("INTERACTIVE_TYPE_BUILDING_RAFT_MOTOR", "")]
		BUILDING_RAFT_MOTOR,
		[Description("INTERACTIVE_TYPE_BUILDING_RAFT_SAIL", "")]
		BUILDING_RAFT_SAIL,
		[Description("INTERACTIVE_TYPE_BUILDING_RAFT_ANCHOR", "")]
		BUILDING_RAFT_ANCHOR,
		[Description("INTERACTIVE_TYPE_BUILDING_RAFT_RUDDER", "")]
		BUILDING_RAFT_RUDDER,
		[Description("INTERACTIVE_TYPE_BUILDING_FARMING_PLOT", "")]
		BUILDING_FARMING_PLOT,
		[Description("INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO", "")]
		BUILDING_VEHICLE_GYRO,
		[Description("INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_BASE", "")]
		BUILDING_VEHICLE_GYRO_BASE,
		[Description("INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_COCKPIT", "")]
		BUILDING_VEHICLE_GYRO_COCKPIT,
		[Description("INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_MOTOR", "")]
		BUILDING_VEHICLE_GYRO_MOTOR,
		[Description("INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_ROTORS", "")]
		BUILDING_VEHICLE_GYRO_ROTORS,
		[Description("INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_SEAT", "")]
		BUILDING_VEHICLE_GYRO_SEAT,
		[Description("INTERACTIVE_TYPE_BUILDING_VEHICLE_GYRO_STRUCTURE", "")]
		BUILDING_VEHICLE_GYRO_STRUCTURE,
		[Description("INTERACTIVE_TYPE_BUILDING_VEHICLE_LIFERAFT", "")]
		BUILDING_VEHICLE_LIFERAFT,
		[Description("INTERACTIVE_TYPE_SCRAP", "")]
		SCRAP,
		[Description("INTERACTIVE_TYPE_SCRAP_BUOYANT", "")]
		SCRAP_BUOYANT,
		[Description("INTERACTIVE_TYPE_CRAFTING_STICK", "")]
		CRAFTING_STICK,
		[Description("INTERACTIVE_TYPE_CRAFTING_LOG", "")]
		CRAFTING_LOG,
		[Description("INTERACTIVE_TYPE_CRAFTING_ROCK", "")]
		CRAFTING_ROCK,
		[Description("INTERACTIVE_TYPE_CRAFTING_LEAVES", "")]
		CRAFTING_LEAVES,
		[Description("INTERACTIVE_TYPE_CRAFTING_LASHING", "")]
		CRAFTING_LASHING,
		[Description("INTERACTIVE_TYPE_CRAFTING_CLAY", "")]
		CRAFTING_CLAY,
		[Description("INTERACTIVE_TYPE_CRAFTING_FIRE", "")]
		CRAFTING_FIRE,
		[Description("INTERACTIVE_TYPE_CRAFTING_FIRE_PIT", "")]
		CRAFTING_FIRE_PIT,
		[Description("INTERACTIVE_TYPE_CRAFTING_FIRE_SPIT", "")]
		CRAFTING_FIRE_SPIT,
		[Description("INTERACTIVE_TYPE_CRAFTING_PALM_FROND", "")]
		CRAFTING_PALM_FROND,
		[Description("INTERACTIVE_TYPE_CRAFTING_CLOTH", "")]
		CRAFTING_CLOTH,
		[Description("INTERACTIVE_TYPE_CRAFTING_RAWHIDE", "")]
		CRAFTING_RAWHIDE,
		[Description("INTERACTIVE_TYPE_CRAFTING_LEATHER", "")]
		CRAFTING_LEATHER,
		[Description("INTERACTIVE_TYPE_CRAFTING_FIRE_TORCH", "")]
		CRAFTING_FIRE_TORCH,
		[Description("INTERACTIVE_TYPE_CRAFTING_ENGINE_PART", "")]
		CRAFTING_ENGINE_PART,
		[Description("INTERACTIVE_TYPE_CRAFTING_FILTER_PART", "")]
		CRAFTING_FILTER_PART,
		/// <summary>
		/// The key says ELECTRICAL while the member name says ELECTRIC.
		/// </summary>
		[Description("INTERACTIVE_TYPE_CRAFTING_ELECTRICAL_PART", "")]
		CRAFTING_ELECTRIC_PART,
		[Description("INTERACTIVE_TYPE_CRAFTING_FUEL_PART", "")]
		CRAFTING_FUEL_PART,
		[Description("INTERACTIVE_TYPE_CRAFTING_GYRO_PART", "")]
		CRAFTING_GYRO_PART,
		[Description("INTERACTIVE_TYPE_CRAFTING_BED", "")]
		CRAFTING_BED,
		[Description("INTERACTIVE_TYPE_CRAFTING_BED_SHELTER", "")]
		CRAFTING_BED_SHELTER,
		[Description("INTERACTIVE_TYPE_CRAFTING_WATER_STILL", "")]
		CRAFTING_WATER_STILL,
		[Description("INTERACTIVE_TYPE_CRAFTING_WATER_STILL_COLLECTOR", "")]
		CRAFTING_WATER_STILL_COLLECTOR,
		[Description("INTERACTIVE_TYPE_CRAFTING_HOBO_STOVE", "")]
		CRAFTING_HOBO_STOVE,
		[Description("INTERACTIVE_TYPE_CRAFTING_SMOKER", "")]
		CRAFTING_SMOKER,
		[Description("INTERACTIVE_TYPE_CRAFTING_FUEL_STILL", "")]
		CRAFTING_FUEL_STILL,
		[Description("INTERACTIVE_TYPE_CRAFTING_FUEL_STILL_COLLECTOR", "")]
		CRAFTING_FUEL_STILL_COLLECTOR,
		[Description("INTERACTIVE_TYPE_CRAFTING_TRAP_FISH", "")]
		CRAFTING_TRAP_FISH,
		[Description("INTERACTIVE_TYPE_CRAFTING_TRAP_BIRD", "")]
		CRAFTING_TRAP_BIRD,
		[Description("INTERACTIVE_TYPE_STATION_LOOM", "")]
		STATION_LOOM,
		[Description("INTERACTIVE_TYPE_STATION_TANNING_RACK", "")]
		STATION_TANNING_RACK,
		[Description("INTERACTIVE_TYPE_STATION_BRICK", "")]
		STATION_BRICK,
		[Description("INTERACTIVE_TYPE_STATION_FURNACE", "")]
		STATION_FURNACE,
		[Description("INTERACTIVE_TYPE_STATION_PLANK", "")]
		STATION_PLANK,
		[Description("INTERACTIVE_TYPE_HOOK", "")]
		HOOK,
		[Description("INTERACTIVE_TYPE_SHELF", "")]
		SHELF,
		[Description("INTERACTIVE_TYPE_CHAIR", "")]
		CHAIR,
		[Description("INTERACTIVE_TYPE_TABLE", "")]
		TABLE,
		[Description("INTERACTIVE_TYPE_FOOD_COCONUT_GREEN", "")]
		FOOD_COCONUT_GREEN,
		[Description("INTERACTIVE_TYPE_FOOD_COCONUT_DRINKABLE", "")]
		FOOD_COCONUT_DRINKABLE,
		[Description("INTERACTIVE_TYPE_FOOD_COCONUT_HALF", "")]
		FOOD_COCONUT_HALF,
		[Description("INTERACTIVE_TYPE_FOOD_COCONUT_FLASK", "")]
		FOOD_COCONUT_FLASK,
		[Description("INTERACTIVE_TYPE_FOOD_CAN_BEANS", "")]
		FOOD_CAN_BEANS,
		[Description("INTERACTIVE_TYPE_FOOD_POTATO", "")]
		FOOD_POTATO,
		[Description("INTERACTIVE_TYPE_FOOD_WATER_BOTTLE", "")]
		FOOD_WATER_BOTTLE,
		[Description("INTERACTIVE_TYPE_FOOD_WATER_SKIN", "")]
		FOOD_WATER_SKIN,
		[Description("INTERACTIVE_TYPE_FOOD_MEAT", "")]
		FOOD_MEAT,
		[Description("INTERACTIVE_TYPE_FOOD_FRUIT", "")]
		FOOD_FRUIT,
		[Description("INTERACTIVE_TYPE_TREES_TREE", "")]
		TREES_TREE,
		[Description("INTERACTIVE_TYPE_TREES_SAPLING", "")]
		TREES_SAPLING,
		[Description("INTERACTIVE_TYPE_TREES_BUSH", "")]
		TREES_BUSH,
		[Description("INTERACTIVE_TYPE_MEDICAL_BANDAGE", "")]
		MEDICAL_BANDAGE,
		[Description("INTERACTIVE_TYPE_MEDICAL_AJUGA", "")]
		MEDICAL_AJUGA,
		[Description("INTERACTIVE_TYPE_MEDICAL_BREATH_BOOST", "")]
		MEDICAL_BREATH_BOOST,
		[Description("INTERACTIVE_TYPE_MEDICAL_REPELLENT", "")]
		MEDICAL_REPELLENT,
		[Description("INTERACTIVE_TYPE_MEDICAL_WAVULAVULA", "")]
		MEDICAL_WAVULAVULA,
		[Description("INTERACTIVE_TYPE_MEDICAL_ALOE", "")]
		MEDICAL_ALOE,
		[Description("INTERACTIVE_TYPE_MEDICAL_ALOE_SALVE", "")]
		MEDICAL_ALOE_SALVE,
		[Description("INTERACTIVE_TYPE_MEDICAL_GAUZE", "")]
		MEDICAL_GAUZE,
		[Description("INTERACTIVE_TYPE_MEDICAL_ANTIDOTE", "")]
		MEDICAL_ANTIDOTE,
		[Description("INTERACTIVE_TYPE_MEDICAL_PIPI", "")]
		MEDICAL_PIPI,
		[Description("INTERACTIVE_TYPE_MEDICAL_SPLINT", "")]
		MEDICAL_SPLINT,
		[Description("INTERACTIVE_TYPE_TOOLS_STONE_TOOL", "")]
		TOOLS_STONE_TOOL,
		[Description("INTERACTIVE_TYPE_TOOLS_KNIFE", "")]
		TOOLS_KNIFE,
		[Description("INTERACTIVE_TYPE_TOOLS_AXE", "")]
		TOOLS_AXE,
		[Description("INTERACTIVE_TYPE_TOOLS_HAMMER", "")]
		TOOLS_HAMMER,
		[Description("INTERACTIVE_TYPE_TOOLS_SPEAR", "")]
		TOOLS_SPEAR,
		[Description("INTERACTIVE_TYPE_TOOLS_FISHING_SPEAR", "")]
		TOOLS_FISHING_SPEAR,
		[Description("INTERACTIVE_TYPE_TOOLS_HOE", "")]
		TOOLS_HOE,
		[Description("INTERACTIVE_TYPE_TOOLS_BOW", "")]
		TOOLS_BOW,
		[Description("INTERACTIVE_TYPE_TOOLS_ARROW", "")]
		TOOLS_ARROW,
		[Description("INTERACTIVE_TYPE_TOOLS_SPEARGUN_ARROW", "")]
		TOOLS_SPEARGUN_ARROW,
		/// <summary>
		/// The member name is spelled MACHETTE, but its key uses MACHETE.
		/// </summary>
		[Description("INTERACTIVE_TYPE_TOOLS_MACHETE", "")]
		TOOLS_MACHETTE,
		[Description("INTERACTIVE_TYPE_TOOLS_TORCH", "")]
		TOOLS_TORCH,
		[Description("INTERACTIVE_TYPE_TOOLS_LANTERN", "")]
		TOOLS_LANTERN,
		[Description("INTERACTIVE_TYPE_TOOLS_GUN", "")]
		TOOLS_GUN,
		[Description("INTERACTIVE_TYPE_TOOLS_DUCTTAPE", "")]
		TOOLS_DUCTTAPE,
		[Description("INTERACTIVE_TYPE_TOOLS_COMPASS", "")]
		TOOLS_COMPASS,
		[Description("INTERACTIVE_TYPE_TOOLS_PADDLE", "")]
		TOOLS_PADDLE,
		[Description("INTERACTIVE_TYPE_TOOLS_FISHINGROD", "")]
		TOOLS_FISHINGROD,
		[Description("INTERACTIVE_TYPE_TOOLS_LABEL_MAKER", "")]
		TOOLS_LABEL_MAKER,
		[Description("INTERACTIVE_TYPE_TOOLS_KINDLING", "")]
		TOOLS_KINDLING,
		/// <summary>
		/// The member is TOOLS_AIRTANK, while its key splits the word as AIR_TANK.
		/// </summary>
		[Description("INTERACTIVE_TYPE_TOOLS_AIR_TANK", "")]
		TOOLS_AIRTANK,
		[Description("INTERACTIVE_TYPE_TOOLS_JERRYCAN", "")]
		TOOLS_JERRYCAN,
		[Description("INTERACTIVE_TYPE_TOOLS_PICK", "")]
		TOOLS_PICK,
		[Description("INTERACTIVE_TYPE_TOOLS_BOBBER", "")]
		TOOLS_BOBBER,
		[Description("INTERACTIVE_TYPE_TOOLS_SPYGLASS", "")]
		TOOLS_SPYGLASS,
		[Description("INTERACTIVE_TYPE_ANIMALS_SEAGULL", "")]
		ANIMALS_SEAGULL,
		[Description("INTERACTIVE_TYPE_ANIMALS_BAT", "")]
		ANIMALS_BAT,
		[Description("INTERACTIVE_TYPE_ANIMALS_FISH", "")]
		ANIMALS_FISH,
		[Description("INTERACTIVE_TYPE_ANIMALS_CRAB", "")]
		ANIMALS_CRAB,
		[Description("INTERACTIVE_TYPE_ANIMALS_STINGRAY", "")]
		ANIMALS_STINGRAY,
		[Description("INTERACTIVE_TYPE_ANIMALS_SHARK", "")]
		ANIMALS_SHARK,
		[Description("INTERACTIVE_TYPE_ANIMALS_BOAR", "")]
		ANIMALS_BOAR,
		[Description("INTERACTIVE_TYPE_ANIMALS_HOG", "")]
		ANIMALS_HOG,
		[Description("INTERACTIVE_TYPE_ANIMALS_SNAKE", "")]
		ANIMALS_SNAKE,
		[Description("INTERACTIVE_TYPE_EASTEREGG_WOLLIE", "")]
		EASTEREGG_WOLLIE,
		[Description("INTERACTIVE_TYPE_EASTEREGG_DEADEX", "")]
		EASTEREGG_DEADEX,
		[Description("INTERACTIVE_TYPE_AIRCRAFT_ENGINE_PART", "")]
		AIRCRAFT_ENGINE_PART,
		[Description("INTERACTIVE_TYPE_AIRCRAFT_RUDDER_PART", "")]
		AIRCRAFT_RUDDER_PART,
		[Description("INTERACTIVE_TYPE_AIRCRAFT_PROPELLER_PART", "")]
		AIRCRAFT_PROPELLER_PART,
		/// <summary>
		/// TROPHY is the last and highest member, so new members appended after it leave every
		/// existing value unchanged.
		/// </summary>
		[Description("INTERACTIVE_TYPE_TROPHY", "")]
		TROPHY,
	}

	/// <summary>
	/// Implicitly numbered: Ground is 0 and Water is 1, so an unassigned field holds Ground.
	/// </summary>
	public enum LandType
	{
		Ground,
		Water
	}

	/// <summary>
	/// None is 0 and therefore the default. The species share names with MeatProvenance but not
	/// values: Snake is 1 here and 4 there, Boar is 2 here and 3 there, and Crab is 3 here and 2
	/// there. An integer cast between the two enums therefore changes the species.
	/// </summary>
	public enum LandSpecies
	{
		None,
		Snake,
		Boar,
		Crab
	}

	/// <summary>
	/// Values are fixed explicitly from 0 to 7, so reordering the members in source leaves each
	/// state's number unchanged.
	/// </summary>
	public enum LandAnimalState{
		Idle = 0,
		Explore = 1,
		AttackStance = 2,
		Flee = 3,
		Hide = 4,
		Chase = 5,
		Dying = 6,
		Climb = 7
	}

	/// <summary>
	/// Explicit values run from -1 to 6, and each key is ITEM_MEAT_PROVENANCE_ plus the upper-cased
	/// member name. Fish, Seagull and Bat have no LandSpecies counterpart.
	/// </summary>
	public enum MeatProvenance
	{
		/// <summary>
		/// Food that is not meat; setting it leaves the display name alone.
		/// </summary>
		[Description("", "")]
		UNSET = -1,
		/// <summary>
		/// Other is 0, so a MeatProvenance field that is never assigned holds Other, not UNSET.
		/// </summary>
		[Description("ITEM_MEAT_PROVENANCE_OTHER", "")]
		Other = 0,
		[Description("ITEM_MEAT_PROVENANCE_FISH", "")]
		Fish = 1,
		[Description("ITEM_MEAT_PROVENANCE_CRAB", "")]
		Crab = 2,
		[Description("ITEM_MEAT_PROVENANCE_BOAR", "")]
		Boar = 3,
		[Description("ITEM_MEAT_PROVENANCE_SNAKE", "")]
		Snake = 4,
		[Description("ITEM_MEAT_PROVENANCE_SEAGULL", "")]
		Seagull = 5,
		[Description("ITEM_MEAT_PROVENANCE_BAT", "")]
		Bat = 6,
	}
	
	/// <summary>
	/// Explicit values run from NONE = 0 to Yucca = 14 with no gaps. A new plant takes the next
	/// free number, 15, because reusing an existing number would make two names share one value.
	/// </summary>
	public enum PlantType {
		NONE = 0,
		Beachpea = 1,
		Kura = 2,
		Quwawa = 3,
		Luna = 4,
		Nightshade = 5,
		Wavulavula = 6,
		Coca = 7,
		Ganja = 8,
		Potato = 9,
		Pineappple = 10,
		Aloe = 11,
		Ajuga = 12,
		Pipi = 13,
		Yucca = 14
	}

	/// <summary>
	/// Explicit values 0 and 1, so the default is First.
	/// </summary>
	public enum PlayerCameraMode {
		First = 0,
		Third = 1
	}

	/// <summary>
	/// Each constant is its member name prefixed with STATUS_. Being const, the strings are copied
	/// into every compiled caller, so a changed value reaches other assemblies only once they are
	/// rebuilt.
	/// </summary>
	public static class PlayerSpeechTags {
		public const string HEALTH_REGENERATION = "STATUS_HEALTH_REGENERATION";
		public const string TIRED = "STATUS_TIRED";
		public const string STARVING = "STATUS_STARVING";
		public const string DIARRHOEA = "STATUS_DIARRHOEA";
		public const string DEHYDRATION = "STATUS_DEHYDRATION";
		public const string BROKEN_BONES = "STATUS_BROKEN_BONES";
		public const string ILLNESS = "STATUS_ILLNESS";
		public const string POISON = "STATUS_POISON";
		public const string BLEEDING = "STATUS_BLEEDING";
		public const string HYPOTHERMIA = "STATUS_HYPOTHERMIA";
		public const string SUNBURN = "STATUS_SUNBURN";
		public const string SUNBLOCK = "STATUS_SUNBLOCK";
		public const string REPELLENT = "STATUS_REPELLENT";
		public const string BREATH = "STATUS_BREATH";
		public const string END_OBJECTIVES_COMPLETED = "STATUS_END_OBJECTIVES_COMPLETED";
		public const string MALNUTRITION = "STATUS_MALNUTRITION";
	}

	/// <summary>
	/// Collider is 0 and therefore the value an unassigned field holds.
	/// </summary>
	public enum RaycastMode
	{
		Collider = 0,
		Rigidbody = 1,
	}

	/// <summary>
	/// Handlers take one IBase argument and return nothing. As a delegate type, it can combine
	/// several handlers, which run in the order they were added.
	/// </summary>
	public delegate void RaycasterEventHandler(IBase obj);
}
