/*
 * Renders a live impostor. The renderers passed to SetRenderables are copied into pooled proxies
 * on the impostor layer. Their combined bounds set this object's position and uniform scale, and a
 * dedicated camera draws only those proxies into a pooled render texture that the LOD renderers
 * display. Start adds each instance to LodImposterManager's Imposters list. UpdateImposter, given
 * camera data, redraws when the camera's direction or distance to the bounds center has drifted
 * past tolerance, when a refresh is forced, or when the texture is gone; it may prerender objects
 * in the caching frustum and returns textures it no longer needs.
 */
using System.Collections.Generic;
using Prinelix.Utilities;
using Sirenix.OdinInspector;
using UnityEngine;
namespace Prinelix.Rendering
{
	public class DynamicImpostor : ImpostorBase
	{
		public const float SQR_MAX_DISTANCE = 99225f;
		public int maxTextureSize = 256;
		/// <summary>
		/// The angle in degrees that the camera-to-center direction may turn before NeedsUpdate
		/// reports true; it is scaled by ANGLE_BIAS.
		/// </summary>
		public float angleTolerance = 2.5f;
		/// <summary>
		/// The allowed distance change as a percent of the last rendered distance; 15 means 15%,
		/// scaled by DISTANCE_BIAS.
		/// </summary>
		public float distanceTolerance = 15f;
		private Bounds _bounds;
		private ImposterTexture _imposterTexture;
		public float zOffset = 0f;
		/// <summary>
		/// The maxTextureSize used at the last fit, so editing maxTextureSize makes FitTexture
		/// reallocate.
		/// </summary>
		private int _lastTextureSize = 0;
		private bool _forceUpdate;
		/// <summary>
		/// The full diagonal of the combined bounds, used as the uniform scale and as the render
		/// camera's depth margin.
		/// </summary>
		private float _maxSize;
		/// <summary>
		/// The camera-to-center vector at the last render. While it is zero, NeedsUpdate's distance
		/// test compares against zero, so any nonzero distance forces the first render.
		/// </summary>
		private Vector3 _lastCameraVector = Vector3.zero;
		private Camera _renderingCamera;
		[HeaderAttribute("Renderables Debug")]
		[ShowInInspectorAttribute]
		[ReadOnly]
		private List<RenderableProxy> _renderableProxies = new List<RenderableProxy>();
		/// <summary>
		/// Static, so one value scales the tolerances of every instance.
		/// </summary>
		public static float ANGLE_BIAS = 1f;
		public static float DISTANCE_BIAS = 1f;
		public Bounds Bounds
		{
			get
			{
				return _bounds;
			}
		}
		private void Start()
		{
			_renderingCamera = LodImposterManager.Instance.imposterRenderingCamera;
			_lastCameraVector = Vector3.zero;
			// The Contains check keeps a second Start, or a manager that already holds this
			// instance, from adding a duplicate.
			if (!LodImposterManager.Instance.Imposters.Contains(this))
			{
				LodImposterManager.Instance.Imposters.Add(this);
			}
		}
		private void OnDestroy()
		{
			Release();
			LodImposterManager.Instance.Imposters.Remove(this);
		}
		/// <summary>
		/// Proxies go back to ImpostorManager's pool and the texture goes back to
		/// LodImposterManager before the base release.
		/// </summary>
		public override void Release()
		{
			ReleaseProxies();
			ReleaseTexture();
			base.Release();
		}
		public override void Refresh()
		{
			base.Refresh();
			ExtractRenderersAndBounds();
		}
		/// <summary>
		/// Proxies are appended to any already held, and Refresh then recomputes bounds over all of
		/// them.
		/// </summary>
		public override void SetRenderables(IEnumerable<Renderer> renderers)
		{
			foreach (Renderer renderer in renderers)
			{
				CreateRenderableProxy(renderer);
			}
			Refresh();
		}
		private void CreateRenderableProxy(Renderer renderer)
		{
			// A renderer without a MeshFilter or mesh is skipped with an error and gets no proxy.
			Mesh sharedMesh = renderer.GetComponent<MeshFilter>()?.sharedMesh;
			if (sharedMesh == null)
			{
				Debug.LogError("No mesh.");
				return;
			}
			RenderableProxy renderableProxy = ImpostorManager.CreateRenderableProxy(sharedMesh, renderer);
			// The imposter layer is the only layer in the rendering camera's culling mask, so only
			// proxies appear in the texture.
			renderableProxy.Renderer.gameObject.layer = LodImposterManager.Instance.imposterLayer;
			// Proxies copy this transform's pose before ExtractRenderersAndBounds moves the
			// transform to the bounds center.
			renderableProxy.transform.position = base.transform.position;
			renderableProxy.transform.rotation = base.transform.rotation;
			_renderableProxies.Add(renderableProxy);
		}
		private void ReleaseProxies()
		{
			foreach (RenderableProxy renderableProxy in _renderableProxies)
			{
				ImpostorManager.ReleaseRenderableProxy(renderableProxy);
			}
			_renderableProxies.Clear();
		}
		private void ExtractRenderersAndBounds()
		{
			// Default bounds have zero extents at the origin. The first proxy replaces them
			// instead of encapsulating, so the origin is not pulled in.
			_bounds = default(Bounds);
			foreach (RenderableProxy renderableProxy in _renderableProxies)
			{
				Bounds bounds = renderableProxy.Renderer.bounds;
				if (_bounds.extents == Vector3.zero)
				{
					_bounds = bounds;
				}
				else
				{
					_bounds.Encapsulate(bounds);
				}
			}
			// For example, extents (1,2,2) have magnitude 3, which gives a size and scale of 6.
			_maxSize = _bounds.extents.magnitude * 2f;
			base.transform.position = _bounds.center;
			Transform parent = base.transform.parent;
			// Unparenting makes localScale equal world scale; SetParent keeps world values by
			// default, so the scale survives reparenting.
			base.transform.SetParent(null);
			base.transform.localScale = new Vector3(_maxSize, _maxSize, _maxSize);
			base.transform.SetParent(parent);
		}
		public void ForceUpdate()
		{
			_forceUpdate = true;
		}
		public void UpdateImposter(IImpostorCameraData cameraData)
		{
			// Nothing happens unless the component is active and the first LOD renderer is
			// enabled; a pending force stays set until then.
			bool flag = base.isActiveAndEnabled && Lod.Renderers[0].enabled;
			if (!flag && !_forceUpdate)
			{
				return;
			}
			if (_forceUpdate && !flag)
			{
				return;
			}
			Vector3 vector = _bounds.center - cameraData.Camera.transform.position;
			bool flag2 = NeedsUpdate(cameraData) || _forceUpdate;
			// On screen, a render happens only on drift, force or a missing texture, and the
			// stored vector becomes the baseline for the next drift test.
			if (cameraData.IsVisible(_bounds))
			{
				if (flag2 || IsTextureInvalid())
				{
					FitTexture();
					Render(cameraData.Camera);
					_lastCameraVector = vector;
					_forceUpdate = false;
				}
				return;
			}
			bool flag3 = cameraData.IsVisibleInCache(_bounds);
			// Outside the view but inside the caching frustum, prerendering waits for the
			// manager's preload lock; if the lock is refused, the texture is left as it is.
			if (flag3 && LodImposterManager.Instance.cachingBehaviour == LodImposterManager.CachingBehaviour.preloadAndCacheInvisibleImposters)
			{
				if ((flag2 || IsTextureInvalid()) && LodImposterManager.Instance.GetPreloadLock())
				{
					FitTexture();
					Render(cameraData.Camera);
					_lastCameraVector = vector;
					_forceUpdate = false;
				}
			}
			else if (!flag3 || LodImposterManager.Instance.cachingBehaviour == LodImposterManager.CachingBehaviour.noCaching || flag2)
			{
				// Reached outside the cache frustum, with caching off, or after drift, where a
				// kept texture would show an outdated view.
				ReleaseTexture();
			}
		}
		private bool NeedsUpdate(IImpostorCameraData cameraData)
		{
			Vector3 vector = _bounds.center - cameraData.Camera.transform.position;
			float num = Vector3.Angle(vector, _lastCameraVector);
			float num2 = Mathf.Abs(vector.magnitude - _lastCameraVector.magnitude);
			// With a tolerance of 2.5 and biases of 1, a turn past 2.5° triggers; at a last
			// distance of 100 with 15%, a change over 15 units triggers.
			return num > angleTolerance * ANGLE_BIAS || num2 > _lastCameraVector.magnitude * (distanceTolerance * DISTANCE_BIAS / 100f);
		}
		public void Render(Camera camera)
		{
			// Points the first LOD renderer's forward axis from the camera toward this object
			// before drawing.
			Lod.Renderers.FirstOrDefault_NonAlloc().transform.rotation = Quaternion.LookRotation(base.transform.position - camera.transform.position, Vector3.up);
			RenderImposter(camera);
		}
		private void RenderImposter(Camera camera)
		{
			// Without a texture from FitTexture there is nothing to draw into, so this returns
			// silently.
			if (_imposterTexture == null)
			{
				return;
			}
			if (_renderingCamera == null)
			{
				_renderingCamera = LodImposterManager.Instance.imposterRenderingCamera;
			}
			_renderingCamera.transform.position = camera.transform.position;
			_renderingCamera.transform.LookAt(_bounds.center);
			_renderingCamera.cullingMask = 1 << LodImposterManager.Instance.imposterLayer;
			Vector3 vector = camera.transform.position - _bounds.center;
			_renderingCamera.orthographic = false;
			float magnitude = (camera.transform.position - base.transform.position).magnitude;
			// The view angle that just spans _maxSize at this distance, converted from radians to
			// degrees; for example, size 10 at 50 gives 2·atan(0.1) ≈ 11.4°.
			float num = 2f * Mathf.Atan(_maxSize / (2f * magnitude)) * 57.29578f;
			_renderingCamera.fieldOfView = num;
			// The depth range extends _maxSize on either side of the center distance, which is
			// twice the bounds' half-diagonal.
			_renderingCamera.nearClipPlane = vector.magnitude - _maxSize;
			_renderingCamera.farClipPlane = vector.magnitude + _maxSize;
			_renderingCamera.targetTexture = _imposterTexture.texture;
			// Proxies are enabled only around this Render call, so other cameras do not draw them.
			foreach (RenderableProxy renderableProxy in _renderableProxies)
			{
				renderableProxy.Renderer.enabled = true;
			}
			_renderingCamera.Render();
			foreach (RenderableProxy renderableProxy2 in _renderableProxies)
			{
				renderableProxy2.Renderer.enabled = false;
			}
			// Clearing the target stops the shared camera from keeping a pooled texture bound.
			_renderingCamera.targetTexture = null;
		}
		private void FitTexture()
		{
			// Reallocates when the texture is missing or maxTextureSize changed since the last
			// fit.
			if (IsTextureInvalid() || _lastTextureSize != maxTextureSize)
			{
				AdjustTextureSize(maxTextureSize);
			}
			_lastTextureSize = maxTextureSize;
		}
		private void AdjustTextureSize(int size)
		{
			if (!IsTextureInvalid() && _imposterTexture.size == size)
			{
				return;
			}
			if (_imposterTexture != null)
			{
				// The old texture goes back to the manager before a new one is requested; one that
				// was lost is dropped, so the pool never hands it out again.
				if (!IsTextureInvalid())
					LodImposterManager.Instance.ReleaseRenderTexture(_imposterTexture);
				_imposterTexture = null;
			}
			// Renderer.material gives each LOD renderer its own material instance, so the texture
			// and _ZOffset assignments below leave shared materials unchanged.
			_imposterTexture = LodImposterManager.Instance.GetRenderTexture(this, size);
			for (int i = 0; i < Lod.Renderers.Length; i++)
			{
				Renderer obj = Lod.Renderers[i];
				obj.material.mainTexture = _imposterTexture.texture;
				obj.material.SetFloat("_ZOffset", zOffset);
			}
		}
		private void ReleaseTexture()
		{
			// Only a live texture is returned. A lost one stays referenced, and IsTextureInvalid
			// keeps reporting true for it.
			if (!IsTextureInvalid())
			{
				LodImposterManager.Instance.ReleaseRenderTexture(_imposterTexture);
				_imposterTexture = null;
			}
		}
		private bool IsTextureInvalid()
		{
			if (_imposterTexture != null)
			{
				// Unity's == reports a destroyed RenderTexture as null, so a texture freed
				// elsewhere counts as invalid.
				return _imposterTexture.texture == null;
			}
			return true;
		}
	}
}
