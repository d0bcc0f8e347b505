/*
 * Immutable event naming a player Id, a skill and an amount of experience, given either as an
 * ExpSource or as a raw float.
 */
using Prinelix.Events;

namespace Prinelix
{
    public class ExperienceEvent : IEvent
    {
        private readonly int _Id;
        private readonly PlayerSkills.ExpSource _expSource;
        private readonly float _customExp;
        private readonly PlayerSkills.Skills _skill;

        public ExperienceEvent(int Id, PlayerSkills.Skills skill, PlayerSkills.ExpSource expSource)
        {
            _Id = Id;
            _skill = skill;
            _expSource = expSource;
        }
        
        /// <summary>
        /// In this float form ExpSource keeps its enum default, just as CustomExp stays 0 with the
        /// other constructor.
        /// </summary>
        public ExperienceEvent(int Id, PlayerSkills.Skills skill, float experience)
        {
            _Id = Id;
            _skill = skill;
            _customExp = experience;
        }

        public int Id { get { return _Id; } }
        public PlayerSkills.ExpSource ExpSource { get { return _expSource; } }
        public float CustomExp { get { return _customExp; } }
        public PlayerSkills.Skills Skill { get { return _skill; } }
    }
}
