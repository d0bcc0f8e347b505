// Stand-in for UnityEngine.UI.UserInterfaceContext (the game's multi-user addition to Unity UI): a scope that ties new selectables to one interface.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    /// <summary>
    /// While this scope is open (a <c>using</c> block), selectables that wake up join its
    /// <see cref="UserInterface"/>. Scopes nest; the innermost open one counts.
    /// </summary>
    public sealed class UserInterfaceContext : IDisposable
    {
        private static readonly List<UserInterfaceContext> s_open = new List<UserInterfaceContext>();

        private readonly UserInterface _userInterface;
        private bool _disposed;

        public UserInterfaceContext(UserInterface userInterface)
        {
            _userInterface = userInterface;
            s_open.Add(this);
        }

        /// <summary>The interface of the innermost open scope, or null when none is open.</summary>
        internal static UserInterface Current
        {
            get { return s_open.Count > 0 ? s_open[s_open.Count - 1]._userInterface : null; }
        }

        /// <summary>Closes the scope.</summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            s_open.Remove(this);
        }
    }
}
