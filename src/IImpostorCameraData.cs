/*
 * Contract that wraps a Camera with an Update step and two Bounds visibility tests, one direct and
 * one against a cache.
 */
using UnityEngine;

public interface IImpostorCameraData
{
    Camera Camera { get; }
    
    void Update();

    bool IsVisible(Bounds bounds);
    bool IsVisibleInCache(Bounds bounds);
}
