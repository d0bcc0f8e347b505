/*
 * Keeps camera state shared across the game: a registry of player cameras, the cached main and
 * currently rendering camera, the player field of view, and per-camera data for components. A
 * pre-cull hook records the camera about to render, raises OnPreCull and publishes its frustum
 * corners to shaders. The registry backs visibility and distance-culling queries and receives the
 * field of view whenever options are applied. Before each save, it renders a top-down screenshot
 * of the main camera's zone using temporary copies of the first player's camera and the post
 * camera. It writes that image to the screenshots folder and records where it was taken in the
 * save data.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using UnityEngine.Rendering.PostProcessing;
using Sirenix.OdinInspector;
using Ceto;
using Prinelix.PostEffects;
using Prinelix;
using Prinelix.Events;
using Prinelix.Serialization.Json;
using Prinelix.Utilities;
using System;
using Prinelix.UI;

namespace Prinelix
{
    public class Cameras : Singleton<Cameras>
    {
        /// <summary>
        /// A dictionary of ICameraData that components use to get data specific to the camera using it.
        /// </summary>
        public Dictionary<Camera, IImpostorCameraData> CameraData { get; } = new Dictionary<Camera, IImpostorCameraData>();

        /// <summary>
        /// True main camera if one exists.
        /// </summary>
        static Camera _Main;

        /// <summary>
        /// The Camera currently being rendered from.
        /// </summary>
        static Camera _Current;

        //Default field of view
        static float _DefaultFov;

        /// <summary>
        /// Static so queries work without the instance. Cameras join through AddCamera and leave
        /// through RemoveCamera, and OnDestroy empties the list.
        /// </summary>
        static List<PlayerCamera> _AllCameras = new List<PlayerCamera>();
        Camera _postCamera;

        public static IReadOnlyList<PlayerCamera> AllCameras
        {
            get => _AllCameras;
        }

        /// <summary>
        /// Camera.main
        /// </summary>
        public static Camera Main
        {
            get
            {
                // Cached on first use; Unity's overloaded null check also re-fetches once the
                // cached camera has been destroyed.
                if (_Main == null)
                {
                    _Main = Camera.main;
                }

                return _Main;
            }
        }

        /// <summary>
        /// The Camera currently being rendered from. Same as Camera.main if the current Camera hasn't been set yet. 
        /// </summary>
        public static Camera Current
        {
            get
            {
                if (_Current == null)
                {
                    return Main;
                }

                return _Current;
            }
        }

        /// <summary>
        /// Players's field of view.
        /// </summary>
        public static float DefaultFOV
        {
            get => _DefaultFov;
        }

        //Planes
        static Plane[] _planes;

        public static Camera GetPostCamera()
        {
            // Null when no instance exists.
            return Instance?._postCamera;
        }

        public static bool TryGetCameraData(Camera camera, out IImpostorCameraData cameraData)
        {
            cameraData = null;
            // Returns false with null data when there is no instance or no entry for the camera.
            return Instance?.CameraData.TryGetValue(camera, out cameraData) ?? false;
        }

        public static event Action<Camera> OnPreCull;
        void Awake()
        {
            // Scratch array that IsVisible reuses for each camera's six frustum planes.
            _planes = new Plane[6];

            _postCamera = CreatePostCamera();
        }

        void Start()
        {
           Camera.onPreCull += Camera_OnPreCull;

            SaveManager.BeforeWrite += SaveManager_BeforeWrite;

            EventManager.AddListener<OptionsAppliedEvent>(EventManager_OptionsApplied);

            LoadOptions();
        }

        /// <summary>
        /// The statics outlive this object, so they are reset here along with the event
        /// subscriptions, and all OnPreCull subscribers are dropped.
        /// </summary>
        protected override void OnDestroy()
        {
            OnPreCull = null;

            _AllCameras.Clear();
            _Main = null;
            _Current = null;

            DestroyCamera(_postCamera);
            _planes = null;
            Camera.onPreCull -= Camera_OnPreCull;
            SaveManager.BeforeWrite -= SaveManager_BeforeWrite;
            EventManager.RemoveListener<OptionsAppliedEvent>(EventManager_OptionsApplied);

            base.OnDestroy();
        }

        /// <summary>
        /// Creates the PostCamera for manipulating the render texture.
        /// </summary>
        Camera CreatePostCamera()
        {
            // Loads the post camera prefab from Resources and parks the copy under this object at
            // the origin.
            var postPrefab = Resources.Load<Camera>("Prefabs/PostCamera");
            var camera = Instantiate(postPrefab);
            camera.gameObject.name = "~PostCamera";
            camera.transform.SetParent(transform);
            camera.transform.position = Vector3.zero;
            camera.transform.rotation = Quaternion.identity;

            return camera;
        }

        /// <summary>
        /// Creates a copy of the given camera.
        /// </summary>
        public Camera CreateCamera(Camera copy)
        {
            // The copy is parented here, reset to the origin and given the full viewport. If it
            // has a CameraUtils, that is used to strip it, so it renders without the listed
            // components and effects.
            var camera = Instantiate(copy);
            camera.gameObject.name = "~Camera";
            camera.transform.SetParent(transform);
            camera.transform.position = Vector3.zero;
            camera.transform.rotation = Quaternion.identity;
            camera.rect = new Rect(0, 0, 1, 1);

            CameraUtils utils = camera.GetComponent<CameraUtils>();
            if (utils != null)
            {
                utils.RemoveComponents();
            }

            return camera;
        }

        void DestroyCamera(Camera camera)
        {
            // Drops the camera's data entry before destroying its game object.
            CameraData.Remove(camera);
            BravaNia.Destroy(camera.gameObject);
        }

        public static void AddCamera(PlayerCamera playerCamera)
        {
            _AllCameras.Add(playerCamera);
        }

        public static void RemoveCamera(PlayerCamera playerCamera)
        {
            _AllCameras.Remove(playerCamera);
        }

        void EventManager_OptionsApplied(OptionsAppliedEvent e)
        {
            LoadOptions();
        }

        void LoadOptions()
        {
            // A setting s gives 60 + 15s degrees, so 0 gives 60 and 1 gives 75. Anything outside
            // 60..75 is logged and replaced by 75 before being passed to the registry.
            float value = 60 + Options.GraphicsSettings.FieldOfView * 15;
            if (value < 60 || value > 75)
            {
                Debug.LogError("Cameras::LoadOptions:: Something went wrong. Saved field of view value was out of bounds.Field of view is now set to 75.0" );
                value = 75;
            }
            _DefaultFov = value;

            _AllCameras.SetFieldOfView(DefaultFOV);
        }

        public static bool IsUnderwater(Transform t)
        {
            if (Ceto.Ocean.Instance == null || t == null)
            {
                return false;
            }

            // Compares the transform's height with the wave height QueryWaves returns at the same
            // x and z; returns false when there is no ocean or no transform.
            return t.position.y < Ceto.Ocean.Instance.QueryWaves(t.position.x, t.position.z) ? true : false;
        }

        public static bool IsVisible(Bounds bounds)
        {
            // Returns true as soon as the bounds intersect one camera's frustum, rebuilt from its
            // projection and view matrices. Returns false when no camera sees them or none is
            // registered.
            for(int i = 0; i < _AllCameras.Count; i++)
            {
                PlayerCamera playerCamera = _AllCameras[i];
                PrinelixGeometryUtility.CalculateFrustumPlanes(_planes, playerCamera.Camera.projectionMatrix * playerCamera.Camera.worldToCameraMatrix);
                bool visible = GeometryUtility.TestPlanesAABB(_planes, bounds);

                if (visible)
                {
                    return true;
                }
            }
            
            return false;
        }

        public static bool IsCulled(Vector3 position, float cullingDistance)
        {
            for(int i = 0; i < _AllCameras.Count; i++)
            {
                var camera = _AllCameras[i];
                // Compares squared distances to skip a square root: with a culling distance of 40,
                // any camera closer than 40 units (squared, 1600) leaves the position unculled.
                // The result is true when every camera is at least that far, and also when none is
                // registered.
                if ((camera.Camera.transform.position - position).sqrMagnitude < PrinelixMath.Sqr(cullingDistance))
                {
                    return false;
                }
            }

            return true;
        }

        void Camera_OnPreCull(Camera camera)
        {
            // Only cameras tagged MainCamera or PlayerCamera become current; every other camera
            // passes through untouched.
            if (camera == null || (!camera.CompareTag("MainCamera") && !camera.CompareTag("PlayerCamera")))
            {
                return;
            }

            // Set before raising OnPreCull so listeners reading Current see the camera about to
            // render.
            _Current = camera;

            OnPreCull?.Invoke(_Current);

            CalculateFrustumCorners(_Current);
        }

        /// <summary>
        /// Builds world-oriented rays from the camera to its four far-plane corners and hands them
        /// to shaders as rows 0 to 3: top left, top right, bottom right, bottom left. Each
        /// near-plane corner vector is stretched by far/near, so with near 0.5 and far 500 a corner
        /// of length 1 becomes 1000. The four corners have equal length, so the top-left scale
        /// serves all of them.
        /// </summary>
        void CalculateFrustumCorners(Camera camera)
        {
            //Raycast corners
            float near = camera.nearClipPlane;
            float far = camera.farClipPlane;
            float fieldOfView = camera.fieldOfView;
            float aspect = camera.aspect;
            Matrix4x4 frustumCorners = Matrix4x4.identity;
            float halfFOV = fieldOfView * 0.5f;
            Vector3 toRight = camera.transform.right * near * Mathf.Tan(halfFOV * Mathf.Deg2Rad) * aspect;
            Vector3 toTop = camera.transform.up * near * Mathf.Tan(halfFOV * Mathf.Deg2Rad);
            Vector3 topLeft = (camera.transform.forward * near - toRight + toTop);
            float camScale = topLeft.magnitude * far / near;
            topLeft.Normalize();
            topLeft *= camScale;
            Vector3 topRight = (camera.transform.forward * near + toRight + toTop);
            topRight.Normalize();
            topRight *= camScale;
            Vector3 bottomRight = (camera.transform.forward * near + toRight - toTop);
            bottomRight.Normalize();
            bottomRight *= camScale;
            Vector3 bottomLeft = (camera.transform.forward * near - toRight - toTop);
            bottomLeft.Normalize();
            bottomLeft *= camScale;

            frustumCorners.SetRow(0, topLeft);
            frustumCorners.SetRow(1, topRight);
            frustumCorners.SetRow(2, bottomRight);
            frustumCorners.SetRow(3, bottomLeft);
            Shader.SetGlobalMatrix("_ShaderFrustumCorners", frustumCorners);
        }

        #region Screenshot
        /// <summary>
        /// Inspector button: a fixed 1920x1080 capture looking down from 128 units above the zone
        /// at the world origin, saved as "default".
        /// </summary>
        [Button]
        void DoScreenshot()
        {
            var direction = Vector3.down;
            var zone = StrandedWorld.GetZone(Vector3.zero);
            var position = zone.transform.position + Vector3.up * 128;

            CaptureScreen(position, direction, 1920, 1080, "default");
        }

        /// <summary>
        /// Runs before the save file is written. If the screenshots folder can't be created, the
        /// capture is skipped and no ScreenCapture entry is added.
        /// </summary>
        void SaveManager_BeforeWrite(JObject rootData)
        {
            // try to create the screenshots folder if needed
            try
            {
                if (!Directory.Exists(FilePath.SCREENSHOTS_FOLDER))
                {
                    Directory.CreateDirectory(FilePath.SCREENSHOTS_FOLDER);
                }
            }
            catch (Exception e)
            {
                Debug.LogError($"Cameras::SaveManager_BeforeWrite:: {e}");
                return;
            }

            // Captures straight down from 128 units above the zone holding the main camera, at
            // screen resolution; single-player and co-op use different file names.
            var zone = StrandedWorld.GetZone(Main.transform.position);
            var direction = Vector3.down;
            var position = zone.transform.position + Vector3.up * 128;



            //Create the screenshot
            string name = Game.Mode == GameMode.SinglePlayer ? "dynamic" : "dynamic_COOP";
            CaptureScreen(position, direction, Screen.width, Screen.height, name);

            //Write screenshot capture to file(used by zone map UI)
            var screenCaptureObj = new JObject();
            // Position and direction are stored in the save so the zone map can place the image in
            // the world.
            screenCaptureObj.AddField("Pos", JSerializer.Serialize(position));
            screenCaptureObj.AddField("Dir", JSerializer.Serialize(direction));

            rootData.AddField("ScreenCapture", screenCaptureObj);
        }

        void CaptureScreen(Vector3 position, Vector3 direction, int width, int height, string name)
        {
            Debug.Log("Cameras::CaptureScreen:: Capturing Screen...");

            // Depths put the player copy one below the post copy, which sits two above the
            // original post camera. The actual order comes from the RenderInto calls below, player
            // copy first.
            var postCamera = CreateCamera(_postCamera);
            postCamera.depth = GetPostCamera().depth + 2;          

            // The first registered player's camera is the template, so at least one player must
            // exist.
            var playerCamera = CreateCamera(PlayerRegistry.AllPlayers[0].PlayerCamera.Camera);

            playerCamera.depth = postCamera.depth - 1;

            // Gives the temporary camera a data entry so components looking up per-camera data
            // find one while it renders; DestroyCamera removes it again.
            if (!CameraData.ContainsKey(playerCamera))
            {
                CameraData.Add(playerCamera, new AlwaysCameraData(playerCamera));
            }

            var rotation = Quaternion.LookRotation(direction, Vector3.up);

            // One temporary ARGB32 texture with a 24-bit depth buffer serves both passes: the
            // player copy renders the scene into it, then the post copy renders into the same
            // texture.
            var renderTexture = RenderTexture.GetTemporary(width, height, 24, RenderTextureFormat.ARGB32);
            RenderInto(playerCamera, renderTexture, position, rotation);
            RenderInto(postCamera, renderTexture, position, rotation);

            // ReadPixels reads from the active render texture, so it is switched for the read and
            // restored afterwards. The temporary texture is released before the file write.
            RenderTexture previousActive = RenderTexture.active;
            RenderTexture.active = renderTexture;
            var screenshot = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.RGB24, false);
            screenshot.ReadPixels(new Rect(0, 0, screenshot.width, screenshot.height), 0, 0);
            screenshot.Apply(false);
            RenderTexture.active = previousActive;
            RenderTexture.ReleaseTemporary(renderTexture);

            DestroyCamera(playerCamera);
            DestroyCamera(postCamera);

            Debug.Log("Cameras::CaptureScreen:: Writing screenshot to file...");

            //Write the screenshot data
            var screenShotPath = PathTools.Combine(new[] { FilePath.SCREENSHOTS_FOLDER, $"{name}.bytes" });
            // FileMode.Create makes each capture overwrite the file of the same name; the PNG data
            // goes into a .bytes file.
            try
            {
                using(var file = new FileStream(screenShotPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                {
                    var data = screenshot.EncodeToPNG();
                    file.Write(data, 0, data.Length);
                }

                Debug.Log("Cameras::CaptureScreen:: Complete.");
            }
            catch(Exception)
            {
                // A failed write is logged and shown to player 0 as an immediate notification for
                // 8 seconds; the exception goes no further, so the save carries on.
                Debug.LogError("Cameras::CaptureScreen:: Error writing screenshot to file: ");

                var notification = new LocalizedNotification(new Notification())
                {
                    Priority = NotificationPriority.Immediate,
                    Duration = 8,
                    PlayerId = 0
                };

                notification.MessageText.SetTerm("Error writing screenshot to file. Please contact BravaNia on the Steam Forum.");
                notification.Raise();
            }

            // The CPU-side texture is destroyed on both the success and the failure path.
            Destroy(screenshot);
        }

        /// <summary>
        /// Positions the camera, points it at the target and renders once immediately, outside the
        /// normal frame loop.
        /// </summary>
        void RenderInto (Camera camera, RenderTexture target, Vector3 position, Quaternion rotation)
        {
            camera.transform.position = position;
            camera.transform.rotation = rotation;

            camera.targetTexture = target;
            camera.Render();
        }
        #endregion
    }
}
