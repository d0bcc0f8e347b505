/*
 * Localized text that also puts controller glyphs in. GetLocalizedText first resolves the term as
 * the base class does, then the platform handler substitutes glyphs using the player id and the
 * Rewired action ids. The inspector edits wrapped ids in _actions so each one gets a dropdown,
 * while the plain int array _rewiredActions is the one that is serialized and used at runtime. The
 * serialization callbacks copy between the two.
 */
using System;
using System.Linq;

using UnityEngine;
using Sirenix.OdinInspector;

namespace Prinelix.Language
{
    [BoxGroup("Localization")]
    public class PlatformLocalizedText : LocalizedText, ISerializationCallbackReceiver
    {
        [Serializable]
        public struct RewiredActionIdWrapper
        {
            [RewiredActionDropdown]
            [LabelText("Action Id")]
            public int Id;

            public RewiredActionIdWrapper(int id)
            {
                Id = id;
            }
        }

        /// <summary>
        /// The copy the inspector shows; it starts with one entry of -1.
        /// </summary>
        [SerializeField]
        [LabelText("[PLATFORM] Terms")]
        private RewiredActionIdWrapper[] _actions = 
            new RewiredActionIdWrapper[] { new RewiredActionIdWrapper(-1) };

        /// <summary>
        /// The serialized ids that glyph substitution reads; hidden from the inspector.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private int[] _rewiredActions = new int[]{-1};

        /// <summary>
        /// Defaults to 0 until SetPlayer is called.
        /// </summary>
        private int _playerId;

        public PlatformLocalizedText() { }

        void ISerializationCallbackReceiver.OnBeforeSerialize()
        {
            // Copies only when _actions has entries. A null or empty _actions leaves the earlier
            // ids in _rewiredActions.
            if (_actions != null && _actions.Length > 0)
            {
                _rewiredActions = _actions.Select(a => a.Id).ToArray();
            }
        }
        void ISerializationCallbackReceiver.OnAfterDeserialize()
        {
            // Rebuilds the wrapped list from the stored ids; null stays null.
            _actions = _rewiredActions == null ?
                null :
                _rewiredActions.Select(r => new RewiredActionIdWrapper(r)).ToArray();
        }

        /// <summary>
        /// Writes only the runtime array, so the new ids apply on the next GetLocalizedText call.
        /// </summary>
        public void SetActions(params int[] actionIds)
        {
            _rewiredActions = actionIds;
        }

        public void SetPlayer(int playerId)
        {
            _playerId = playerId;
        }

        public override string GetLocalizedText()
        {
            string localizedText = base.GetLocalizedText();

            localizedText = PlatformLocalization.GetHandler().SubstituteControllerGlyphs(
                localizedText, 
                _playerId, 
                _rewiredActions);

            return localizedText;
        }
    }
}
