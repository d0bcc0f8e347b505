/*
 * A localization term with optional format arguments, resolved through the global language
 * handler. Resolution happens on every GetLocalizedText or ToString call, so the current language
 * applies each time. Only _term is serialized.
 */
using UnityEngine;

using Sirenix.OdinInspector;

namespace Prinelix.Language
{
    [ BoxGroup("Localization") ]
    public class LocalizedText : TextBase
    {
        [SerializeField]
        [LocalizationTermDropdown]
        [LocalizationTermPreview]
        private string _term = "NONE";

        /// <summary>
        /// A private field without SerializeField, so Unity does not keep it. It stays null after
        /// the parameterless constructor until SetArgs or the other constructor sets it.
        /// </summary>
        private string[] _args;

        public LocalizedText(){}

        public LocalizedText(string term, params string[] args)
        {
            _term = term;
            _args = args;
        }

        public string Term
        {
            get
            {
                return _term;
            }
        }

        public string[] Args
        {
            get
            {
                return _args;
            }
        }

        public void SetTerm(string term)
        {
            _term = term;
        }

        public void SetArgs(params string[] args)
        {
            _args = args;
        }

        public virtual string GetLocalizedText() 
        {
            // Nothing is cached; each call localizes again, so a language change shows on the next
            // call.
            return Localization.GetLanguageHandler().Localize(_term, _args);
        }

        public override string ToString()
        {
            return GetLocalizedText();
        }
    }
}
