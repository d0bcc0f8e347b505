/*
 * Tests bounds against two frustums: the viewing camera's and a caching camera's. Update rebuilds
 * both plane sets from each camera's projection matrix times its world-to-camera matrix. It must
 * run before IsVisible or IsVisibleInCache in a frame, or those tests use planes from the camera's
 * earlier pose.
 */
using UnityEngine;
using Prinelix.Utilities;

public class ImpostorCameraData : IImpostorCameraData
{
    #region Implementation of IImpostorCameraData
    readonly     Camera     _camera;
    readonly     Camera     _cachingCamera;
    /// <summary>
    /// Both six-plane arrays are allocated once and refilled in place by Update, so culling
    /// allocates nothing per frame.
    /// </summary>
    public       Plane[]    CameraPlanes     { get; } = new Plane[6];
    public       Plane[]    CachingCameraPlanes     { get; } = new Plane[6];

    public ImpostorCameraData(Camera camera, Camera cachingCamera)
    {
        _camera = camera;
        _cachingCamera = cachingCamera;
    }
    public Camera Camera
    {
        get { return _camera; }
    }

    public Camera CachingCamera
    {
        get { return _cachingCamera; }
    }

    public void Update()
    {
        PrinelixGeometryUtility.CalculateFrustumPlanes(CameraPlanes, Camera.projectionMatrix * Camera.worldToCameraMatrix);
        PrinelixGeometryUtility.CalculateFrustumPlanes(CachingCameraPlanes, CachingCamera.projectionMatrix * CachingCamera.worldToCameraMatrix);
    }

    public bool IsVisible(Bounds bounds)
    {
        return GeometryUtility.TestPlanesAABB(CameraPlanes, bounds);
    }

    public bool IsVisibleInCache(Bounds bounds)
    {
        return GeometryUtility.TestPlanesAABB(CachingCameraPlanes, bounds);
    }


    #endregion
}
