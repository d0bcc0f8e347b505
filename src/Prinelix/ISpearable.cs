/*
 * A spearable target with a type and a flag that yields a speared instance at a position.
 */
using UnityEngine;

namespace Prinelix
{
    public interface ISpearable
    {
        InteractiveType Type { get; }
        bool CanSpear { get; }

        ISpearedInstance GetSpearedInstance(Vector3 position);
    }
}
