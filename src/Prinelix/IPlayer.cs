/*
 * Collects the per-player subsystems behind one saveable interface: camera, movement, Rewired
 * input, UI, character, statistics, inventory, holder, crafter, game input, audio, developer mode,
 * skills, experience, spyglass and achievements. Id and Gender are settable integers. Input,
 * camera and UI are assigned through setter methods, the other components are read-only, and
 * InitializeComponents is a separate call.
 */
using UnityEngine;
using Prinelix.Crafting;

namespace Prinelix
{
    public interface IPlayer : ISaveable
    {
        Transform transform { get; }
        int Id { get; set; }
        int Gender { get; set; }
        PlayerCamera PlayerCamera { get; }
        Movement Movement { get; }
        Rewired.Player Input { get; }
        PlayerUI PlayerUI { get; }
        Character Character { get; }
        Statistics Statistics { get; }
        Inventory Inventory { get; }
        Holder Holder { get; }
        Crafter Crafter { get; }
        GameInputController GameInput { get; }
        Audio Audio { get; }
        DeveloperMode DeveloperMode { get; }
        PlayerSkills PlayerSkills { get; }
        /// <summary>
        /// The global qualifier resolves these types outside the Prinelix namespace.
        /// </summary>
        global::PlayerExperience PlayerExperience { get; }
        Renmelia.SpyGlass SpyGlass { get; }
        global::Achievements Achievements { get; }

        void InitializeComponents();
        void SetInput(Rewired.Player input);
        void SetCamera(PlayerCamera playerCamera);
        void SetUI(PlayerUI playerUI);
    }
}
