// Stand-in for UnityEngine.Mesh (Unity engine): vertex and index data kept in memory; bounds, normals and tangents computed for real.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A mesh: vertices, uvs, normals, tangents and indices are kept; bounds, normals and tangents
    /// are computed from them. Nothing is uploaded.
    /// </summary>
    public sealed class Mesh : Object
    {
        private Vector3[] _vertices = new Vector3[0];
        private Vector3[] _normals = new Vector3[0];
        private Vector4[] _tangents = new Vector4[0];
        private Vector2[] _uv = new Vector2[0];
        private int[] _indices = new int[0];
        private MeshTopology _topology = MeshTopology.Triangles;

        /// <summary>An empty mesh.</summary>
        public Mesh()
        {
            name = string.Empty;
        }

        /// <summary>The box around the vertices (as last computed or set).</summary>
        public Bounds bounds { get; set; }

        /// <summary>The vertex positions.</summary>
        public Vector3[] vertices
        {
            get { return (Vector3[])_vertices.Clone(); }
            set
            {
                _vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0];
                FitVertexData();
            }
        }

        /// <summary>The first uv channel.</summary>
        public Vector2[] uv
        {
            get { return (Vector2[])_uv.Clone(); }
            set { _uv = CheckLength(value); }
        }

        /// <summary>The triangle indices (three per triangle); setting them recomputes the bounds, as Unity does.</summary>
        public int[] triangles
        {
            get { return _topology == MeshTopology.Triangles ? (int[])_indices.Clone() : QuadsToTriangles(); }
            set
            {
                int[] indices = value ?? new int[0];
                if (indices.Length % 3 != 0)
                {
                    throw new ArgumentException("Triangle index count must be a multiple of 3.");
                }

                CheckIndices(indices);
                _indices = (int[])indices.Clone();
                _topology = MeshTopology.Triangles;
                RecalculateBounds();
            }
        }

        /// <summary>Replaces the vertex positions.</summary>
        public void SetVertices(List<Vector3> inVertices)
        {
            vertices = inVertices.ToArray();
        }

        /// <summary>Replaces a uv channel (only channel 0 is kept).</summary>
        public void SetUVs(int channel, List<Vector2> uvs)
        {
            // Unity keeps several uv channels and accepts channel numbers other than 0 here; this
            // stub keeps only channel 0 and throws an ArgumentException for any other channel.
            if (channel != 0)
            {
                throw new ArgumentException("Only uv channel 0 is kept by the stand-in.");
            }

            uv = uvs.ToArray();
        }

        /// <summary>Replaces the indices of submesh 0 with the given topology.</summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh, bool calculateBounds)
        {
            // Unity meshes can hold several submeshes and accept any index below the mesh's
            // subMeshCount here; this stub keeps a single index list and throws an
            // ArgumentException for any submesh other than 0.
            if (submesh != 0)
            {
                throw new ArgumentException("Only submesh 0 is kept by the stand-in.");
            }

            int perPrimitive = topology == MeshTopology.Quads ? 4 : 3;
            if (indices.Length % perPrimitive != 0)
            {
                throw new ArgumentException("Index count does not fit the topology.");
            }

            CheckIndices(indices);
            _indices = (int[])indices.Clone();
            _topology = topology;
            if (calculateBounds)
            {
                RecalculateBounds();
            }
        }

        /// <summary>Nothing to upload; the data stays readable.</summary>
        public void UploadMeshData(bool markNoLongerReadable)
        {
        }

        /// <summary>Removes all vertex data and indices.</summary>
        public void Clear()
        {
            _vertices = new Vector3[0];
            _normals = new Vector3[0];
            _tangents = new Vector4[0];
            _uv = new Vector2[0];
            _indices = new int[0];
            _topology = MeshTopology.Triangles;
            bounds = default(Bounds);
        }

        /// <summary>Sets <see cref="bounds"/> to the box around the vertices.</summary>
        public void RecalculateBounds()
        {
            if (_vertices.Length == 0)
            {
                bounds = default(Bounds);
                return;
            }

            Vector3 min = _vertices[0];
            Vector3 max = _vertices[0];
            foreach (Vector3 v in _vertices)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }

            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        /// <summary>Sets each vertex normal to the normalised sum of the area-weighted normals of its triangles.</summary>
        public void RecalculateNormals()
        {
            Vector3[] sums = new Vector3[_vertices.Length];
            int[] tris = triangles;
            for (int i = 0; i < tris.Length; i += 3)
            {
                int a = tris[i];
                int b = tris[i + 1];
                int c = tris[i + 2];
                Vector3 face = Vector3.Cross(_vertices[b] - _vertices[a], _vertices[c] - _vertices[a]);
                sums[a] += face;
                sums[b] += face;
                sums[c] += face;
            }

            for (int i = 0; i < sums.Length; i++)
            {
                sums[i] = sums[i].normalized;
            }

            _normals = sums;
        }

        /// <summary>Computes tangents from positions, uvs and normals (per-triangle uv derivatives, orthogonalised against the normal).</summary>
        public void RecalculateTangents()
        {
            int count = _vertices.Length;
            if (_uv.Length != count)
            {
                throw new InvalidOperationException("RecalculateTangents needs uvs for every vertex.");
            }

            if (_normals.Length != count)
            {
                RecalculateNormals();
            }

            Vector3[] tan = new Vector3[count];
            Vector3[] bitan = new Vector3[count];
            int[] tris = triangles;
            for (int i = 0; i < tris.Length; i += 3)
            {
                int a = tris[i];
                int b = tris[i + 1];
                int c = tris[i + 2];
                Vector3 e1 = _vertices[b] - _vertices[a];
                Vector3 e2 = _vertices[c] - _vertices[a];
                float s1 = _uv[b].x - _uv[a].x;
                float t1 = _uv[b].y - _uv[a].y;
                float s2 = _uv[c].x - _uv[a].x;
                float t2 = _uv[c].y - _uv[a].y;
                float det = s1 * t2 - s2 * t1;
                if (Math.Abs(det) < 1e-12f)
                {
                    continue;
                }

                float r = 1f / det;
                Vector3 sdir = (e1 * t2 - e2 * t1) * r;
                Vector3 tdir = (e2 * s1 - e1 * s2) * r;
                tan[a] += sdir;
                tan[b] += sdir;
                tan[c] += sdir;
                bitan[a] += tdir;
                bitan[b] += tdir;
                bitan[c] += tdir;
            }

            Vector4[] result = new Vector4[count];
            for (int i = 0; i < count; i++)
            {
                Vector3 n = _normals[i];
                Vector3 t = (tan[i] - n * Vector3.Dot(n, tan[i])).normalized;
                float w = Vector3.Dot(Vector3.Cross(n, t), bitan[i]) < 0f ? -1f : 1f;
                result[i] = new Vector4(t.x, t.y, t.z, w);
            }

            _tangents = result;
        }

        internal Mesh Copy()
        {
            Mesh copy = new Mesh();
            copy.name = name + " Instance";
            copy._vertices = (Vector3[])_vertices.Clone();
            copy._normals = (Vector3[])_normals.Clone();
            copy._tangents = (Vector4[])_tangents.Clone();
            copy._uv = (Vector2[])_uv.Clone();
            copy._indices = (int[])_indices.Clone();
            copy._topology = _topology;
            copy.bounds = bounds;
            return copy;
        }

        private void FitVertexData()
        {
            // Per-vertex channels that no longer match the vertex count are dropped.
            if (_normals.Length != _vertices.Length)
            {
                _normals = new Vector3[0];
            }

            if (_tangents.Length != _vertices.Length)
            {
                _tangents = new Vector4[0];
            }

            if (_uv.Length != _vertices.Length)
            {
                _uv = new Vector2[0];
            }
        }

        private T[] CheckLength<T>(T[] values)
        {
            if (values == null || values.Length == 0)
            {
                return new T[0];
            }

            if (values.Length != _vertices.Length)
            {
                throw new ArgumentException("Per-vertex data must have one entry per vertex.");
            }

            return (T[])values.Clone();
        }

        private void CheckIndices(int[] indices)
        {
            foreach (int index in indices)
            {
                if (index < 0 || index >= _vertices.Length)
                {
                    throw new ArgumentException("Mesh index " + index + " is out of the vertex range.");
                }
            }
        }

        private int[] QuadsToTriangles()
        {
            List<int> tris = new List<int>();
            for (int i = 0; i + 3 < _indices.Length; i += 4)
            {
                tris.Add(_indices[i]);
                tris.Add(_indices[i + 1]);
                tris.Add(_indices[i + 2]);
                tris.Add(_indices[i]);
                tris.Add(_indices[i + 2]);
                tris.Add(_indices[i + 3]);
            }

            return tris.ToArray();
        }
    }
}
