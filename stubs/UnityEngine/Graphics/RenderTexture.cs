// Stand-in for UnityEngine.RenderTexture (Unity engine): a render target's description and state; nothing is drawn into it.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A render target. Its size, format and flags are kept; nothing is rendered into it.</summary>
    public class RenderTexture : Texture
    {
        private static readonly List<RenderTexture> _pool = new List<RenderTexture>();
        private bool _created;

        /// <summary>A render target of the given size, depth buffer bits and format.</summary>
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            base.width = width;
            base.height = height;
            this.depth = depth;
            this.format = format;
        }

        /// <summary>A render target of the given size and depth buffer bits in the default format.</summary>
        public RenderTexture(int width, int height, int depth)
            : this(width, height, depth, RenderTextureFormat.Default)
        {
        }

        /// <summary>The render target that reads and blits use (null = the screen).</summary>
        public static RenderTexture active { get; set; }

        /// <summary>Depth buffer bits.</summary>
        public int depth { get; set; }

        /// <summary>The pixel format.</summary>
        public RenderTextureFormat format { get; set; }

        /// <summary>Whether mipmaps are made.</summary>
        public bool useMipMap { get; set; }

        /// <summary>Whether mipmaps are regenerated after rendering.</summary>
        public bool autoGenerateMips { get; set; } = true;

        /// <summary>A render target from the pool (a released one of the same description, or a new one).</summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            for (int i = 0; i < _pool.Count; i++)
            {
                RenderTexture pooled = _pool[i];
                if (pooled != null && pooled.width == width && pooled.height == height && pooled.depth == depthBuffer && pooled.format == format)
                {
                    _pool.RemoveAt(i);
                    return pooled;
                }
            }

            _pool.RemoveAll(texture => texture == null);
            RenderTexture created = new RenderTexture(width, height, depthBuffer, format);
            created.Create();
            return created;
        }

        /// <summary>Returns a render target to the pool.</summary>
        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp != null && !_pool.Contains(temp))
            {
                _pool.Add(temp);
            }
        }

        internal static void ResetPool()
        {
            _pool.Clear();
            active = null;
        }

        /// <summary>Marks the target as created (there is no GPU resource).</summary>
        public bool Create()
        {
            _created = true;
            return true;
        }

        /// <summary>Whether <see cref="Create"/> was called since the last <see cref="Release"/>.</summary>
        public bool IsCreated()
        {
            return _created;
        }
    }
}
