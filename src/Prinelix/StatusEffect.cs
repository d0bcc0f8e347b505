/*
 * Holds the shared definition of each player status effect in static fields, which stay null until
 * CreateEffects fills them for the current difficulty. Each definition takes a name, a
 * localization term, a flag, a duration and four per-hour values. The flag is true for the five
 * effects the difficulty never scales and false for the others.
 */
using Prinelix.Language;

namespace Prinelix
{
    /// <summary>
    /// The status effects a player can have. Per-hour values are in vital points (700 is a full
    /// meter, 100 one bar); durations are in game hours, -1 lasting until the effect is removed.
    /// </summary>
    public static class StatusEffect
    {
        /// <summary>
        /// Every call to CreateEffects assigns each field a new instance; existing instances are
        /// not updated in place.
        /// </summary>
        public static PlayerEffect HEALTH_REGENERATION;
        public static PlayerEffect SUNBLOCK;
        public static PlayerEffect SHARK_REPELLENT;
        public static PlayerEffect BOOST_BREATH;
        public static PlayerEffect SPLINT;
        public static PlayerEffect BLEEDING;
        public static PlayerEffect STARVATION;
        public static PlayerEffect DEHYDRATION;
        public static PlayerEffect BROKEN_BONES;
        public static PlayerEffect ILLNESS;
        public static PlayerEffect POISON;
        public static PlayerEffect DROWNING;
        public static PlayerEffect SUNSTROKE;
        public static PlayerEffect DIARRHOEA;
        public static PlayerEffect MALNUTRITION;

        /// <summary>
        /// Builds every effect for the current difficulty; on hard, what harmful effects take per
        /// hour is doubled. Effects already on a player keep the values they were applied with.
        /// </summary>
        public static void CreateEffects()
        {
            // The factor is 2 on HARD and 1 for any other difficulty. It is read only when this
            // method runs, so a change of difficulty takes effect at the next call.
            float harm = Options.CustomSettings.Difficulty == GameDifficulty.HARD ? 2f : 1f;

            // Adds 25 per hour in the first per-hour slot with no end time, so by itself it fills
            // an empty 700-point meter in 28 game hours.
            HEALTH_REGENERATION = new PlayerEffect(StatusEffectName.HEALTH_REGENERATION, LocalizationTerms.PLAYER_STATUS_EFFECT_HEALTHY, true, -1f, 25f, 0f, 0f, 0f);
            // This and the three effects after it have a fixed duration and all four per-hour
            // values at zero, so none of them changes a vital through these values.
            SUNBLOCK = new PlayerEffect(StatusEffectName.SUNBLOCK, LocalizationTerms.PLAYER_STATUS_EFFECT_SUNBLOCK, true, 8f, 0f, 0f, 0f, 0f);
            SHARK_REPELLENT = new PlayerEffect(StatusEffectName.SHARK_REPELLENT, LocalizationTerms.PLAYER_STATUS_EFFECT_SHARK_REPELLENT, true, 2f, 0f, 0f, 0f, 0f);
            BOOST_BREATH = new PlayerEffect(StatusEffectName.BOOST_BREATH, LocalizationTerms.PLAYER_STATUS_EFFECT_BREATH_BOOST, true, 1f, 0f, 0f, 0f, 0f);
            SPLINT = new PlayerEffect(StatusEffectName.SPLINT, LocalizationTerms.PLAYER_STATUS_EFFECT_SPLINT, true, 24f, 0f, 0f, 0f, 0f);

            // Bleeding lasts 2 hours at -50 per hour, taking 100 points in total (one bar); on
            // hard it takes -100 per hour, 200 in total.
            BLEEDING = new PlayerEffect(StatusEffectName.BLEEDING, LocalizationTerms.PLAYER_STATUS_EFFECT_BLEEDING, false, 2f, -50f * harm, 0f, 0f, 0f);
            // With no end time, -25 per hour empties a full 700-point meter in 28 hours by itself,
            // or 14 hours on hard.
            STARVATION = new PlayerEffect(StatusEffectName.STARVING, LocalizationTerms.PLAYER_STATUS_EFFECT_STARVATION, false, -1f, -25f * harm, 0f, 0f, 0f);
            DEHYDRATION = new PlayerEffect(StatusEffectName.DEHYDRATION, LocalizationTerms.PLAYER_STATUS_EFFECT_DEHYDRATION, false, -1f, -50f * harm, 0f, 0f, 0f);
            // All per-hour values are zero, so the harm factor has nothing to scale here or in
            // DROWNING and MALNUTRITION.
            BROKEN_BONES = new PlayerEffect(StatusEffectName.BROKEN_BONES, LocalizationTerms.PLAYER_STATUS_EFFECT_BROKEN_BONES, false, -1f, 0f, 0f, 0f, 0f);
            // At -10 per hour, illness alone empties 700 points in 70 hours, or 35 hours on hard.
            ILLNESS = new PlayerEffect(StatusEffectName.ILLNESS, LocalizationTerms.PLAYER_STATUS_EFFECT_ILLNESS, false, -1f, -10f * harm, 0f, 0f, 0f);
            // Poison lasts 4 hours at -50 per hour, taking 200 points in total (two bars); on hard
            // it takes 400.
            POISON = new PlayerEffect(StatusEffectName.POISON, LocalizationTerms.PLAYER_STATUS_EFFECT_POISONING, false, 4f, -50f * harm, 0f, 0f, 0f);
            DROWNING = new PlayerEffect(StatusEffectName.DROWNING, LocalizationTerms.PLAYER_STATUS_EFFECT_DROWNING, false, -1f, 0f, 0f, 0f, 0f);
            // Sunstroke and diarrhoea use the second per-hour slot instead of the first.
            // Diarrhoea's 2 hours at -50 per hour take 100 points, or 200 on hard.
            SUNSTROKE = new PlayerEffect(StatusEffectName.SUNSTROKE, LocalizationTerms.PLAYER_STATUS_EFFECT_SUNSTROKE, false, -1f, 0f, -50f * harm, 0f, 0f);
            DIARRHOEA = new PlayerEffect(StatusEffectName.DIARRHOEA, LocalizationTerms.PLAYER_STATUS_EFFECT_DIARRHOEA, false, 2f, 0f, -50f * harm, 0f, 0f);
            MALNUTRITION = new PlayerEffect(StatusEffectName.MALNUTRITION, LocalizationTerms.PLAYER_STATUS_EFFECT_MALNUTRITION, false, -1f, 0f, 0f, 0f, 0f);
        }
    }
}
