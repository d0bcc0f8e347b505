/*
 * A base object that exposes an array of its renderers.
 */
using UnityEngine;

namespace Prinelix
{
    public interface IDisintegratable : IBase
    {
        Renderer[] renderers { get; }
    }
}
