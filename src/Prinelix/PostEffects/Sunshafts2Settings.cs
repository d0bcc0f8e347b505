/*
 * A second sunshafts settings type with the same fields, rendered by SunshaftsEffect2 under its
 * own menu entry.
 */
using System;
using UnityEngine.Rendering.PostProcessing;

namespace Prinelix.PostEffects
{
    [Serializable]
    [PostProcess(typeof(SunshaftsEffect2), PostProcessEvent.AfterStack, "Unity/Legacy/Sunshafts 2", true)]
    public class Sunshafts2Settings : SunshaftsSettings
    {

    }
}
