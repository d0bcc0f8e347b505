/*
 * A named mission goal at a location that reports its completion percent, can be reset, and raises
 * UpdateCompletion and Completed.
 */
using System;
using UnityEngine;

namespace Prinelix
{
    public interface IMissionGoal
    {
        string Name { get; }
        Vector3 Location { get; }

        float GetCompletionPercent();
        void Reset();

        event Action UpdateCompletion;
        event Action Completed;
    }
}
