/*
 * String keys for status effects, each spelled exactly like its constant name, so
 * HEALTH_REGENERATION holds "HEALTH_REGENERATION". Because the constants are const, the strings
 * are compiled into every referencing assembly. Renaming a constant leaves its value unchanged
 * unless the literal is edited too.
 */
namespace Prinelix
{
	public static class StatusEffectName
	{
		#region Names

		public const string HEALTH_REGENERATION = "HEALTH_REGENERATION";

		public const string SUNBLOCK = "SUNBLOCK";

		public const string SHARK_REPELLENT = "SHARK_REPELLENT";

		public const string BOOST_BREATH = "BOOST_BREATH";

		public const string SPLINT = "SPLINT";

		public const string TIRED = "TIRED";

		public const string BLEEDING = "BLEEDING";

		public const string STARVING = "STARVING";

		public const string DEHYDRATION = "DEHYDRATION";

		public const string BROKEN_BONES = "BROKEN_BONES";

		public const string ILLNESS = "ILLNESS";

		public const string HYPOTHERMIA = "HYPOTHERMIA";

		public const string POISON = "POISON";

		public const string DROWNING = "DROWNING";

		public const string SUNSTROKE = "SUNSTROKE";

		public const string DIARRHOEA = "DIARRHOEA";

		public const string MALNUTRITION = "MALNUTRITION";

        #endregion
	}
}
