/*
 * Looks up animation clips by a pair of interaction types. The outer list holds one combo per
 * primary type, and each combo has an idle clip plus an inner list of clips keyed by a secondary
 * type. GetAnimation takes the first combo whose Type matches the primary, then the first inner
 * entry matching the secondary. If that entry is missing or has no clip, it falls back to the
 * combo's inner entry of type None. GetIdleAnimation uses the same primary lookup. Both log an
 * error and return null when nothing fits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Smooth.Slinq;
using UnityEngine;

public class AnimationManager : Prinelix.Singleton<AnimationManager> {
    [Serializable]
    public class AnimationCombo {
        [SerializeField] private Prinelix.InteractiveType _type;
        [SerializeField] private string _typeId;

        [SerializeField] private AnimationClip _idleAnimation;

        [SerializeField] private List<AnimationTypeCombo> _combos;

        /// <summary>
        /// Every new combo starts with one inner entry of type None, which is the entry
        /// GetAnimation falls back to.
        /// </summary>
        public AnimationCombo() {
            _combos = new List<AnimationTypeCombo>() {
                new AnimationTypeCombo() {
                    Type = Prinelix.InteractiveType.None,
                    TypeId = Prinelix.InteractiveType.None.ToString()
                }
            };
        }

        public Prinelix.InteractiveType Type {
            get => _type;
            set => _type = value;
        }

        public string TypeId {
            get => _typeId;
            set => _typeId = value;
        }

        public AnimationClip IdleAnimation {
            get => _idleAnimation;
            set => _idleAnimation = value;
        }

        public List<AnimationTypeCombo> Combos {
            get => _combos;
            set => _combos = value;
        }
    }

    [Serializable]
    public class AnimationTypeCombo {
        [SerializeField] private Prinelix.InteractiveType _type;
        [SerializeField] private string _typeId;

        [SerializeField] private AnimationClip _value;

        public Prinelix.InteractiveType Type {
            get => _type;
            set => _type = value;
        }

        public string TypeId {
            get => _typeId;
            set => _typeId = value;
        }

        public AnimationClip Value {
            get => _value;
            set => _value = value;
        }
    }

    /// <summary>
    /// Hidden from the inspector; Combos hands out this same list, so edits made through it change
    /// the lookup data directly.
    /// </summary>
    [SerializeField] [HideInInspector] private List<AnimationCombo> _combos = new List<AnimationCombo>();

    public List<AnimationCombo> Combos => _combos;

    public AnimationClip GetAnimation(Prinelix.InteractiveType primary, Prinelix.InteractiveType secondary) {
        // Only the first combo with a matching primary Type is read; later duplicates of that type
        // are never used.
        var msg = _combos.Slinq().FirstOrDefault(combo => combo.Type == primary);
        if (msg != null) {
            var contains = msg.Combos.Slinq().FirstOrDefault(combo => combo.Type == secondary);
            // An entry whose clip is unassigned counts as missing. For example, with primary P and
            // secondary S, an S entry with no clip falls through to P's None entry.
            if (contains != null && contains.Value != null) {
                return contains.Value;
            }

            // Get the none type
            contains = msg.Combos.Slinq().FirstOrDefault(combo => combo.Type == Prinelix.InteractiveType.None);
            if (contains != null && contains.Value != null) {
                return contains.Value;
            }
        }

        // Reached when no combo matches the primary, or when neither the secondary entry nor the
        // None entry has a clip.
        Debug.LogError($"AnimationManager::GetAnimation(): No animation combo found for [{primary}] [{secondary}]");
        return null;
    }

    public AnimationClip GetIdleAnimation(Prinelix.InteractiveType primary) {
        var msg = _combos.Slinq().FirstOrDefault(combo => combo.Type == primary);
        if (msg != null && msg.IdleAnimation != null) {
            return msg.IdleAnimation;
        }

        Debug.LogError($"AnimationManager::GetIdleAnimation(): No idle animation found for [{primary}]");
        return null;
    }
}
