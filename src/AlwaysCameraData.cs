/*
 * Reports every bounds as visible to both the camera and the cache, and keeps no frustum state, so
 * Update does nothing.
 */
using UnityEngine;

public class AlwaysCameraData : IImpostorCameraData
{
    #region Implementation of IImpostorCameraData
    readonly     Camera     _camera;
    public AlwaysCameraData(Camera camera)
    {
        _camera = camera;
    }
    public Camera Camera
    {
        get { return _camera; }
    }
    public void Update()
    {
    }

    public bool IsVisible(Bounds bounds)
    {
        return true;
    }

    public bool IsVisibleInCache(Bounds bounds)
    {
        return true;
    }


    #endregion
}
