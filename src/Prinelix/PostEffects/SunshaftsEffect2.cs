/*
 * Subclass with no changes, so the second settings type can reuse the same rendering.
 */
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
    public class SunshaftsEffect2 : SunshaftsEffect
    {
    }
}
