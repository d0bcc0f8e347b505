// Stand-in helper for Rewired (Rewired input library): reads the plain JSON that controller maps are saved as.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Rewired
{
    /// <summary>
    /// A small JSON reader: objects become <c>Dictionary&lt;string, object&gt;</c>, arrays
    /// <c>List&lt;object&gt;</c>, numbers <c>double</c>, plus strings, booleans and null.
    /// </summary>
    internal sealed class MiniJson
    {
        private readonly string _text;
        private int _pos;

        private MiniJson(string text)
        {
            _text = text;
        }

        public static object Parse(string text)
        {
            if (text == null)
            {
                throw new FormatException("JSON text is null.");
            }
            MiniJson reader = new MiniJson(text);
            object value = reader.ReadValue();
            reader.SkipSpace();
            if (reader._pos != text.Length)
            {
                throw new FormatException("Unexpected text after JSON value at " + reader._pos + ".");
            }
            return value;
        }

        public static string Quote(string value)
        {
            StringBuilder builder = new StringBuilder("\"");
            foreach (char c in value ?? string.Empty)
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            builder.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            builder.Append(c);
                        }
                        break;
                }
            }
            return builder.Append('"').ToString();
        }

        private void SkipSpace()
        {
            while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
            {
                _pos++;
            }
        }

        private object ReadValue()
        {
            SkipSpace();
            if (_pos >= _text.Length)
            {
                throw new FormatException("Unexpected end of JSON.");
            }
            char c = _text[_pos];
            switch (c)
            {
                case '{': return ReadObject();
                case '[': return ReadArray();
                case '"': return ReadString();
                case 't': Expect("true"); return true;
                case 'f': Expect("false"); return false;
                case 'n': Expect("null"); return null;
                default: return ReadNumber();
            }
        }

        private void Expect(string word)
        {
            if (string.CompareOrdinal(_text, _pos, word, 0, word.Length) != 0)
            {
                throw new FormatException("Expected '" + word + "' at " + _pos + ".");
            }
            _pos += word.Length;
        }

        private Dictionary<string, object> ReadObject()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            _pos++;
            SkipSpace();
            if (_pos < _text.Length && _text[_pos] == '}')
            {
                _pos++;
                return result;
            }
            while (true)
            {
                SkipSpace();
                string key = ReadString();
                SkipSpace();
                Expect(":");
                result[key] = ReadValue();
                SkipSpace();
                if (_pos < _text.Length && _text[_pos] == ',')
                {
                    _pos++;
                    continue;
                }
                Expect("}");
                return result;
            }
        }

        private List<object> ReadArray()
        {
            List<object> result = new List<object>();
            _pos++;
            SkipSpace();
            if (_pos < _text.Length && _text[_pos] == ']')
            {
                _pos++;
                return result;
            }
            while (true)
            {
                result.Add(ReadValue());
                SkipSpace();
                if (_pos < _text.Length && _text[_pos] == ',')
                {
                    _pos++;
                    continue;
                }
                Expect("]");
                return result;
            }
        }

        private string ReadString()
        {
            if (_pos >= _text.Length || _text[_pos] != '"')
            {
                throw new FormatException("Expected a string at " + _pos + ".");
            }
            _pos++;
            StringBuilder builder = new StringBuilder();
            while (_pos < _text.Length)
            {
                char c = _text[_pos++];
                if (c == '"')
                {
                    return builder.ToString();
                }
                if (c != '\\')
                {
                    builder.Append(c);
                    continue;
                }
                if (_pos >= _text.Length)
                {
                    break;
                }
                char escape = _text[_pos++];
                switch (escape)
                {
                    case 'n': builder.Append('\n'); break;
                    case 'r': builder.Append('\r'); break;
                    case 't': builder.Append('\t'); break;
                    case 'b': builder.Append('\b'); break;
                    case 'f': builder.Append('\f'); break;
                    case 'u':
                        builder.Append((char)int.Parse(_text.Substring(_pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
                        _pos += 4;
                        break;
                    default: builder.Append(escape); break;
                }
            }
            throw new FormatException("Unterminated string in JSON.");
        }

        private double ReadNumber()
        {
            int start = _pos;
            while (_pos < _text.Length && "+-0123456789.eE".IndexOf(_text[_pos]) >= 0)
            {
                _pos++;
            }
            if (start == _pos)
            {
                throw new FormatException("Unexpected character '" + _text[_pos] + "' in JSON at " + _pos + ".");
            }
            return double.Parse(_text.Substring(start, _pos - start), NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
