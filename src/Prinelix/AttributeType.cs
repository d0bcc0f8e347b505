/*
 * Declares an int-backed set of attribute kinds covering sizes, materials, tree and fish species
 * and more, each tagged with a two-argument Description attribute. Named values run without gaps
 * from 1 to 42, with -1 and 0 kept for the two special entries. Every value is written out
 * explicitly, so reordering members leaves their numbers unchanged.
 */
namespace Prinelix
{
    public enum AttributeType : int
    {
        /// <summary>
        /// INVALID sits at -1, below None, so a default-initialized field (0) reads as None rather
        /// than INVALID. Both carry empty Description strings.
        /// </summary>
        [Description("", "")]
        INVALID = -1,
        [Description("", "")]
        None = 0,
        /// <summary>
        /// From here on, each Description's first argument is ATTRIBUTE_TYPE_ plus the upper-cased
        /// member name, and the second is empty. GreatWhite alone keeps an inner underscore
        /// (GREAT_WHITE), while BoltAction becomes BOLTACTION.
        /// </summary>
        [Description("ATTRIBUTE_TYPE_CRUDE", "")]
        Crude = 1,
        [Description("ATTRIBUTE_TYPE_REFINED", "")]
        Refined = 2,
        [Description("ATTRIBUTE_TYPE_SMALL", "")]
        Small = 3,
        [Description("ATTRIBUTE_TYPE_MEDIUM", "")]
        Medium = 4,
        [Description("ATTRIBUTE_TYPE_LARGE", "")]
        Large = 5,
        [Description("ATTRIBUTE_TYPE_GIANT", "")]
        Giant = 6,
        [Description("ATTRIBUTE_TYPE_FIBROUS", "")]
        Fibrous = 7,
        [Description("ATTRIBUTE_TYPE_DRIFTWOOD", "")]
        Driftwood = 8,
        [Description("ATTRIBUTE_TYPE_WOOD", "")]
        Wood = 9,
        [Description("ATTRIBUTE_TYPE_PLANK", "")]
        Plank = 10,
        [Description("ATTRIBUTE_TYPE_CORRUGATED", "")]
        Corrugated = 11,
        [Description("ATTRIBUTE_TYPE_CONTAINER", "")]
        Container = 12,
        [Description("ATTRIBUTE_TYPE_STEEL", "")]
        Steel = 13,
        [Description("ATTRIBUTE_TYPE_FLARE", "")]
        Flare = 14,
        [Description("ATTRIBUTE_TYPE_SPEAR", "")]
        Spear = 15,
        [Description("ATTRIBUTE_TYPE_BOLTACTION", "")]
        BoltAction = 16,
        [Description("ATTRIBUTE_TYPE_KURA", "")]
        Kura = 17,
        [Description("ATTRIBUTE_TYPE_QUWAWA", "")]
        Quwawa = 18,
        [Description("ATTRIBUTE_TYPE_YUCCA", "")]
        Yucca = 19,
        [Description("ATTRIBUTE_TYPE_PALM", "")]
        Palm = 20,
        [Description("ATTRIBUTE_TYPE_PINE", "")]
        Pine = 21,
        [Description("ATTRIBUTE_TYPE_FICUS", "")]
        Ficus = 22,
        [Description("ATTRIBUTE_TYPE_TARP", "")]
        Tarp = 23,
        [Description("ATTRIBUTE_TYPE_BARREL", "")]
        Barrel = 24,
        [Description("ATTRIBUTE_TYPE_BUOYBALLS", "")]
        BuoyBalls = 25,
        [Description("ATTRIBUTE_TYPE_TYRES", "")]
        Tyres = 26,
        [Description("ATTRIBUTE_TYPE_ARCHER", "")]
        Archer = 27,
        [Description("ATTRIBUTE_TYPE_CLOWN", "")]
        Clown = 28,
        [Description("ATTRIBUTE_TYPE_COD", "")]
        Cod = 29,
        [Description("ATTRIBUTE_TYPE_DISCUS", "")]
        Discus = 30,
        [Description("ATTRIBUTE_TYPE_LION", "")]
        Lion = 31,
        [Description("ATTRIBUTE_TYPE_SARDINE", "")]
        Sardine = 32,
        [Description("ATTRIBUTE_TYPE_PILCHARD", "")]
        Pilchard = 33,
        [Description("ATTRIBUTE_TYPE_GROUPER", "")]
        Grouper = 34,
        [Description("ATTRIBUTE_TYPE_MARLIN", "")]
        Marlin = 35,
        [Description("ATTRIBUTE_TYPE_GOBLIN", "")]
        Goblin = 36,
        [Description("ATTRIBUTE_TYPE_GREAT_WHITE", "")]
        GreatWhite = 37,
        [Description("ATTRIBUTE_TYPE_HAMMERHEAD", "")]
        Hammerhead = 38,
        [Description("ATTRIBUTE_TYPE_TIGER", "")]
        Tiger = 39,
        [Description("ATTRIBUTE_TYPE_WHALE", "")]
        Whale = 40,
        [Description("ATTRIBUTE_TYPE_ROCK", "")]
        Rock = 41,
        /// <summary>
        /// Clay at 42 is the highest named value; casting an integer above 42 or below -1 gives an
        /// unnamed value rather than an error.
        /// </summary>
        [Description("ATTRIBUTE_TYPE_CLAY", "")]
        Clay = 42,
    }
}
