using Prinelix;
using Prinelix.Serialization;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class AnimationData
{
    public float CallbackDelay = 0.3f;
    public float PlaybackSpeed = 1f;
}

// Used to handle character animations.
public class Animater : MonoBehaviour, ISerializationCallbackReceiver
{
    // -- Fields -----------------------
    [SerializeField]
    private Character _character;

    /// <summary>
    /// Dictionaries are not serialized by Unity, so they are mirrored into parallel key and value
    /// lists.
    /// </summary>
    [ShowInInspector]
    Dictionary<AnimationType, AnimationData> _animations = new Dictionary<AnimationType, AnimationData>();

    // these two are required to serialize the dictionary
    [SerializeField, HideInInspector]
    private List<AnimationType> _keys;
    [SerializeField, HideInInspector]
    private List<AnimationData> _values;

    // -- Methods ----------------------
    void ISerializationCallbackReceiver.OnBeforeSerialize()
    {
        // Keys and values are rebuilt together on each save so their indices stay paired.
        _keys.Clear();
        _values.Clear();
        if (_animations == null)
            return;

        foreach (var kv in _animations)
        {
            _keys.Add(kv.Key);
            _values.Add(kv.Value);
        }
    }
    void ISerializationCallbackReceiver.OnAfterDeserialize()
    {
        _animations = new Dictionary<AnimationType, AnimationData>();
        // Pairs only up to the shorter list's length; a duplicate key throws from Add.
        for (int i = 0; i < Mathf.Min(_keys.Count, _values.Count); i++)
            _animations.Add(_keys[i], _values[i]);
    }

    /// <summary>
    /// Get the default clip for a type (ex: Idle_Default) .. overrides can occur based off the animator.
    /// </summary>
    public AnimationClip GetAnimation(AnimationType type)
    {
        // get anim
        return _character.AnimatorOverrideController[type.ToString()];
    }

    public void PlayPickupAnimation()
    {
        _character.PlayPickupAnimation();
    }

    // 'speed', speed of character animation
    public Coroutine Play(AnimationType type, Action callback = null, float speed = 1f, float percentage = 1f, bool useAnimation = true)
    {
        return StartCoroutine(Play_Sequence(type, speed, percentage, useAnimation, callback));
    }

    private System.Collections.IEnumerator Play_Sequence(AnimationType type, float speed = 1f, float percentage = 1f, bool useAnimation = true, Action callback = null)
    {
        // get data
        _animations.TryGetValue(type, out var data);

        // play the use animation and wait for it
        yield return StartCoroutine(_character.PlayUseAnimation(
            type,
            data?.PlaybackSpeed ?? speed,
            percentage,
            data?.CallbackDelay ?? 0.3f,
            useAnimation,
            callback));
    }
}
