/*
 * Indicator element that adds nothing to the base behaviour.
 */
using UnityEngine;

namespace Prinelix.UI
{
    public class IndicatorElement : IndicatorElementBase
    {

    }
}
