// Stand-in for UnityEngine.Camera (Unity engine): camera settings kept, view/projection matrices and projections computed from transform, field of view and aspect; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    /// <summary>
    /// A camera. Its settings are kept; the view and projection matrices and point projections are
    /// computed from its transform, field of view, clip planes and aspect (the target texture's size,
    /// else the screen's, times <see cref="rect"/>). <see cref="Render"/> raises the render callbacks
    /// and draws nothing.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>A render callback for one camera.</summary>
        public delegate void CameraCallback(Camera cam);

        /// <summary>Raised for each camera before it culls (by <see cref="Render"/>).</summary>
        public static CameraCallback onPreCull;

        /// <summary>Raised for each camera before it renders (by <see cref="Render"/>).</summary>
        public static CameraCallback onPreRender;

        private readonly List<KeyValuePair<CameraEvent, CommandBuffer>> _commandBuffers = new List<KeyValuePair<CameraEvent, CommandBuffer>>();
        private float? _aspect;
        private Matrix4x4? _projectionMatrix;
        private Matrix4x4? _worldToCameraMatrix;
        private float[] _layerCullDistances = new float[32];

        /// <summary>Vertical field of view in degrees.</summary>
        public float fieldOfView { get; set; } = 60f;

        /// <summary>Near clip plane distance.</summary>
        public float nearClipPlane { get; set; } = 0.3f;

        /// <summary>Far clip plane distance.</summary>
        public float farClipPlane { get; set; } = 1000f;

        /// <summary>Whether the projection is orthographic.</summary>
        public bool orthographic { get; set; }

        /// <summary>Half the vertical view size of an orthographic camera.</summary>
        public float orthographicSize { get; set; } = 5f;

        /// <summary>Layers the camera draws.</summary>
        public int cullingMask { get; set; } = -1;

        /// <summary>Draw order among cameras.</summary>
        public float depth { get; set; }

        /// <summary>Colour the target is cleared to.</summary>
        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);

        /// <summary>The render texture drawn into (null = the screen).</summary>
        public RenderTexture targetTexture { get; set; }

        /// <summary>Depth textures the camera makes.</summary>
        public DepthTextureMode depthTextureMode { get; set; }

        /// <summary>The rendering path.</summary>
        public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;

        /// <summary>The normalised viewport rectangle on the target.</summary>
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        /// <summary>Whether per-layer culling uses spheres around the camera.</summary>
        public bool layerCullSpherical { get; set; }

        /// <summary>Per-layer cull distances (32 entries, 0 = the far plane).</summary>
        public float[] layerCullDistances
        {
            get { return (float[])_layerCullDistances.Clone(); }
            set
            {
                float[] distances = new float[32];
                if (value != null)
                {
                    System.Array.Copy(value, distances, System.Math.Min(32, value.Length));
                }

                _layerCullDistances = distances;
            }
        }

        /// <summary>The enabled camera tagged "MainCamera" (null if none).</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.isActiveAndEnabled && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }

                return null;
            }
        }

        /// <summary>Width of the viewport in pixels.</summary>
        public int pixelWidth
        {
            get { return (int)System.Math.Round(TargetWidth * rect.width); }
        }

        /// <summary>Height of the viewport in pixels.</summary>
        public int pixelHeight
        {
            get { return (int)System.Math.Round(TargetHeight * rect.height); }
        }

        /// <summary>Width over height: as set, else the viewport's pixel ratio.</summary>
        public float aspect
        {
            get
            {
                if (_aspect.HasValue)
                {
                    return _aspect.Value;
                }

                float height = TargetHeight * rect.height;
                return height > 0f ? TargetWidth * rect.width / height : 1f;
            }
            set { _aspect = value; }
        }

        /// <summary>The projection matrix: as set, else built from fov/size, aspect and clip planes (OpenGL convention, as Unity reports it).</summary>
        public Matrix4x4 projectionMatrix
        {
            get { return _projectionMatrix ?? ComputeProjection(); }
            set { _projectionMatrix = value; }
        }

        /// <summary>World to camera space (camera looks down -z): as set, else from the transform.</summary>
        public Matrix4x4 worldToCameraMatrix
        {
            get { return _worldToCameraMatrix ?? ComputeWorldToCamera(); }
            set { _worldToCameraMatrix = value; }
        }

        /// <summary>Projects a world point to viewport space: x, y in 0..1 over the view, z the distance along the view direction.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Matrix4x4 view = worldToCameraMatrix;
            Matrix4x4 projection = projectionMatrix;
            Vector4 eye = Multiply(view, new Vector4(position.x, position.y, position.z, 1f));
            Vector4 clip = Multiply(projection, eye);
            float w = clip.w;
            if (w == 0f)
            {
                w = 1e-7f;
            }

            return new Vector3((clip.x / w + 1f) * 0.5f, (clip.y / w + 1f) * 0.5f, -eye.z);
        }

        /// <summary>Raises <see cref="onPreCull"/> and <see cref="onPreRender"/> for this camera; nothing is drawn.</summary>
        public void Render()
        {
            if (onPreCull != null)
            {
                onPreCull(this);
            }

            if (onPreRender != null)
            {
                onPreRender(this);
            }
        }

        /// <summary>Copies the other camera's settings, transform and layer.</summary>
        public void CopyFrom(Camera other)
        {
            fieldOfView = other.fieldOfView;
            nearClipPlane = other.nearClipPlane;
            farClipPlane = other.farClipPlane;
            orthographic = other.orthographic;
            orthographicSize = other.orthographicSize;
            cullingMask = other.cullingMask;
            depth = other.depth;
            backgroundColor = other.backgroundColor;
            targetTexture = other.targetTexture;
            depthTextureMode = other.depthTextureMode;
            renderingPath = other.renderingPath;
            rect = other.rect;
            layerCullSpherical = other.layerCullSpherical;
            _layerCullDistances = (float[])other._layerCullDistances.Clone();
            _aspect = other._aspect;
            _projectionMatrix = other._projectionMatrix;
            _worldToCameraMatrix = other._worldToCameraMatrix;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
            gameObject.layer = other.gameObject.layer;
        }

        /// <summary>Keeps the replacement shader; nothing is drawn with it.</summary>
        public void SetReplacementShader(Shader shader, string replacementTag)
        {
            ReplacementShader = shader;
        }

        /// <summary>Keeps a command buffer at an event; nothing executes it.</summary>
        public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer)
        {
            _commandBuffers.Add(new KeyValuePair<CameraEvent, CommandBuffer>(evt, buffer));
        }

        /// <summary>Removes a command buffer from an event.</summary>
        public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer)
        {
            _commandBuffers.RemoveAll(pair => pair.Key == evt && ReferenceEquals(pair.Value, buffer));
        }

        internal Shader ReplacementShader { get; private set; }

        private float TargetWidth
        {
            get { return targetTexture != null ? targetTexture.width : Screen.width; }
        }

        private float TargetHeight
        {
            get { return targetTexture != null ? targetTexture.height : Screen.height; }
        }

        private Matrix4x4 ComputeProjection()
        {
            float near = nearClipPlane;
            float far = farClipPlane;
            float aspectRatio = aspect;
            Matrix4x4 m = new Matrix4x4();
            if (orthographic)
            {
                float top = orthographicSize;
                float right = top * aspectRatio;
                m.m00 = 1f / right;
                m.m11 = 1f / top;
                m.m22 = -2f / (far - near);
                m.m23 = -(far + near) / (far - near);
                m.m33 = 1f;
            }
            else
            {
                float cot = 1f / (float)System.Math.Tan(fieldOfView * System.Math.PI / 360.0);
                m.m00 = cot / aspectRatio;
                m.m11 = cot;
                m.m22 = -(far + near) / (far - near);
                m.m23 = -2f * far * near / (far - near);
                m.m32 = -1f;
            }

            return m;
        }

        private Matrix4x4 ComputeWorldToCamera()
        {
            Transform t = transform;
            Vector3 position = t.position;
            Vector3 right = t.right;
            Vector3 up = t.up;
            Vector3 forward = t.forward;
            Matrix4x4 m = new Matrix4x4();
            m.m00 = right.x;
            m.m01 = right.y;
            m.m02 = right.z;
            m.m03 = -Vector3.Dot(right, position);
            m.m10 = up.x;
            m.m11 = up.y;
            m.m12 = up.z;
            m.m13 = -Vector3.Dot(up, position);
            m.m20 = -forward.x;
            m.m21 = -forward.y;
            m.m22 = -forward.z;
            m.m23 = Vector3.Dot(forward, position);
            m.m33 = 1f;
            return m;
        }

        private static Vector4 Multiply(Matrix4x4 m, Vector4 v)
        {
            return new Vector4(
                m.m00 * v.x + m.m01 * v.y + m.m02 * v.z + m.m03 * v.w,
                m.m10 * v.x + m.m11 * v.y + m.m12 * v.z + m.m13 * v.w,
                m.m20 * v.x + m.m21 * v.y + m.m22 * v.z + m.m23 * v.w,
                m.m30 * v.x + m.m31 * v.y + m.m32 * v.z + m.m33 * v.w);
        }
    }
}
