/*
 * Contract exposing a LayerMask plus one method that performs aim assist and one that resets it.
 */
using UnityEngine;

public interface IAimAssist
{
    LayerMask AimAssistLayerMask { get; }
    void DoAimAssist();
    void ResetAimAssist();
}
