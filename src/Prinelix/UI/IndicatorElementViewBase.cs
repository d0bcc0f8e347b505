/*
 * Contract exposing the image an indicator element tints and fades.
 */
using Prinelix.UI;
using UnityEngine;

namespace Prinelix.UI
{
    public abstract class IndicatorElementViewBase : ViewAdapterBase
    {
        public abstract IImageViewAdapter IndicatorImage { get; }
    }
}
