// Stand-in for UnityEngine.MeshFilter (Unity engine): holds the mesh a MeshRenderer draws; mesh gives this filter its own copy.
namespace UnityEngine
{
    /// <summary>Holds the mesh that the MeshRenderer on the same object draws.</summary>
    public class MeshFilter : Component
    {
        private Mesh _sharedMesh;
        private bool _instanced;

        /// <summary>The mesh as assigned (not copied).</summary>
        public Mesh sharedMesh
        {
            get { return _sharedMesh; }
            set
            {
                _sharedMesh = value;
                _instanced = false;
            }
        }

        /// <summary>The mesh, copied for this filter on first use (as Unity does).</summary>
        public Mesh mesh
        {
            get
            {
                if (!_instanced)
                {
                    _sharedMesh = _sharedMesh != null ? _sharedMesh.Copy() : new Mesh();
                    _instanced = true;
                }

                return _sharedMesh;
            }
            set
            {
                _sharedMesh = value;
                _instanced = true;
            }
        }
    }
}
