using System;

namespace Prinelix
{
    /// <summary>
    /// A renderable with lower levels of detail: level 0 is Renderable, level n is Lods[n - 1].
    /// </summary>
    [Serializable]
    public class RenderableWithLods
    {
        public Renderable Renderable;
        public Renderable[] Lods;
    }
}
