// Stand-in for UnityEngine.AnimatorOverrideController (Unity engine): clip overrides by name over a controller, kept.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A controller that replaces clips of another controller, by clip name.</summary>
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        private readonly Dictionary<string, AnimationClip> _overrides = new Dictionary<string, AnimationClip>();

        public AnimatorOverrideController()
        {
        }

        public AnimatorOverrideController(RuntimeAnimatorController controller)
        {
            runtimeAnimatorController = controller;
        }

        /// <summary>The controller whose clips are overridden.</summary>
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>The clip that overrides the named clip (null when none was set).</summary>
        public AnimationClip this[string name]
        {
            get
            {
                AnimationClip clip;
                return name != null && _overrides.TryGetValue(name, out clip) ? clip : null;
            }
            set
            {
                _overrides[name] = value;
            }
        }
    }
}
