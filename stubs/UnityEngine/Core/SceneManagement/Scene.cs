// Stand-in for UnityEngine.SceneManagement.Scene (Unity engine): a handle to a loaded (or once loaded) scene.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>A scene: its name, build index and root objects. Scenes hold only what code creates in them.</summary>
    public struct Scene
    {
        private readonly int _handle;

        internal Scene(int handle)
        {
            _handle = handle;
        }

        public string name
        {
            get { return SceneManager.NameOf(_handle); }
        }

        public int buildIndex
        {
            get { return SceneManager.BuildIndexOf(_handle); }
        }

        public override bool Equals(object other)
        {
            return other is Scene scene && scene._handle == _handle;
        }

        public override int GetHashCode()
        {
            return _handle;
        }

        public static bool operator ==(Scene lhs, Scene rhs)
        {
            return lhs._handle == rhs._handle;
        }

        public static bool operator !=(Scene lhs, Scene rhs)
        {
            return lhs._handle != rhs._handle;
        }
    }
}
