// Stand-in for UnityEngine.UnityException (Unity engine): an error raised by the engine.
using System;

namespace UnityEngine
{
    /// <summary>An error raised by the engine.</summary>
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
