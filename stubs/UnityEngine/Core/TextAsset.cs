// Stand-in for UnityEngine.TextAsset (Unity engine): the contents of a text or binary file loaded by Resources.
using System.Text;

namespace UnityEngine
{
    /// <summary>A file's contents as text and bytes.</summary>
    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        internal TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        /// <summary>The contents decoded as UTF-8 (a byte order mark is dropped).</summary>
        public string text
        {
            get
            {
                int start = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(_bytes, start, _bytes.Length - start);
            }
        }

        public byte[] bytes
        {
            get { return (byte[])_bytes.Clone(); }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
