/*
 * DamageUnityEventArgs carries a damage amount and the object that caused it. Shootable exposes a
 * serialized DamageUnityEvent, and ProjectileMovement invokes it with its projectile damage. The
 * event classes are concrete, [Serializable] subclasses of UnityEvent<T> so that Unity can
 * serialize them and show them in the Inspector.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class DamageUnityEventArgs
{
    public float Damage;
    public Prinelix.IBase Damager;

    public DamageUnityEventArgs(float damage, Prinelix.IBase damager)
    {
        Damage = damage;
        Damager = damager;
    }
}

[Serializable]
public class FloatUnityEvent : UnityEvent<float>
{
}

[Serializable]
public class DamageUnityEvent : UnityEvent<DamageUnityEventArgs>
{
}

/// <summary>
/// An object that can be shot.
/// </summary>
public class Shootable : MonoBehaviour
{
    [SerializeField]
    private DamageUnityEvent _shot;

    /// <summary>
    /// Callers invoke this with ?.Invoke, so a missing event is skipped.
    /// </summary>
    public DamageUnityEvent Shot => _shot;
}
