/*
 * Plain data holders for skill progress: a per-level experience threshold, points gathered per
 * category, and a skill's point cost and unlocked flag.
 */
using Prinelix.Events;

namespace Prinelix
{
    public class SkillLevel
    {
        public int xPToAdvance;
    }

    public class SkillCategory
    {
        public int PointsAccumulated;
    }

    public class Skill
    {
        public int PointsRequired;
        public bool Unlocked;
    }
}
