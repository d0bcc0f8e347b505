/*
 * Wraps a fixed string as text: ToString returns it unchanged, with no localization.
 */
using UnityEngine;

namespace Prinelix.Language
{
    public class SimpleText : TextBase
    {
        [SerializeField] string _text = string.Empty;

        public SimpleText(string text)
        {
            _text = text;
        }

        public string Text
        {
            get
            {
                return _text;
            }
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
