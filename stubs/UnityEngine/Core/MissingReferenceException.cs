// Stand-in for UnityEngine.MissingReferenceException (Unity engine): use of a destroyed object.
using System;

namespace UnityEngine
{
    /// <summary>Thrown when a destroyed object is used.</summary>
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }
}
