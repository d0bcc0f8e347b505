// Stand-in for the UnityEngine physics enums (Unity engine): QueryTriggerInteraction, ForceMode, RigidbodyConstraints, CollisionFlags, RigidbodyInterpolation, CollisionDetectionMode.
using System;

namespace UnityEngine
{
    /// <summary>Whether a physics query reports trigger colliders.</summary>
    public enum QueryTriggerInteraction
    {
        UseGlobal = 0,
        Ignore = 1,
        Collide = 2
    }

    /// <summary>How a force passed to Rigidbody.AddForce changes the velocity.</summary>
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    /// <summary>Axes along and around which a Rigidbody may not move.</summary>
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    /// <summary>Which sides of a CharacterController touched something during Move.</summary>
    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    /// <summary>Rigidbody interpolation setting (kept only).</summary>
    public enum RigidbodyInterpolation
    {
        None = 0,
        Interpolate = 1,
        Extrapolate = 2
    }

    /// <summary>Rigidbody collision detection setting (kept only).</summary>
    public enum CollisionDetectionMode
    {
        Discrete = 0,
        Continuous = 1,
        ContinuousDynamic = 2,
        ContinuousSpeculative = 3
    }
}
