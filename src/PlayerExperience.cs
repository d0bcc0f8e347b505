/*
 * Routes experience events to one player's skills. The component subscribes in Start and
 * unsubscribes in OnDestroy, so SetPlayer must have been called before the first event arrives.
 */
using Prinelix;
using Prinelix.Events;
using UnityEngine;

public class PlayerExperience : MonoBehaviour
{
    private IPlayer _player;

    public void SetPlayer(IPlayer player)
    {
        _player = player;
    }

    void Start()
    {
        EventManager.AddListener<ExperienceEvent>(EventManager_AddExperience);
    }

    void OnDestroy()
    {
        EventManager.RemoveListener<ExperienceEvent>(EventManager_AddExperience);
    }
    void EventManager_AddExperience(ExperienceEvent Ee)
    {
        // Every instance hears every event, so the player Id check makes each one act only on
        // events meant for its own player.
        if (_player.Id == Ee.Id)
        {
            if (Ee.Skill == PlayerSkills.Skills.HUNTING)
            {
                _player?.PlayerSkills.AddHunting(Ee.ExpSource);
            }
            if (Ee.Skill == PlayerSkills.Skills.COOKING)
            {
                _player?.PlayerSkills.AddCooking(Ee.ExpSource);
            }
            if (Ee.Skill == PlayerSkills.Skills.PHYSICAL)
            {
                _player?.PlayerSkills.AddPhysical(Ee.ExpSource);
            }
            // Harvesting and craftsmanship take the event's CustomExp float, while hunting,
            // cooking and physical take its ExpSource value.
            if (Ee.Skill == PlayerSkills.Skills.HARVESTING)
            {
                _player?.PlayerSkills.AddHarvesting(Ee.CustomExp);
            }
            if (Ee.Skill == PlayerSkills.Skills.CRAFTSMANSHIP)
            {
                _player?.PlayerSkills.AddCraftsmanship(Ee.CustomExp);
            }
        }
    }
}
