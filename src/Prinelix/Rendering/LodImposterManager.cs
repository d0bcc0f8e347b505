using System.Collections.Generic;
using UnityEngine;

namespace Prinelix.Rendering
{
	/// <summary>
	/// Keeps the dynamic impostors and the camera and layer they are captured with, lends them
	/// render textures pooled by size, and before a camera with impostor data is culled, has each
	/// impostor bring its picture up to date for that camera.
	/// </summary>
	public class LodImposterManager : Singleton<LodImposterManager>
	{
		/// <summary>
		/// What happens to impostors outside the view: with no caching their textures are freed;
		/// otherwise those inside the caching frustum are prerendered and kept.
		/// </summary>
		public enum CachingBehaviour
		{
			noCaching,
			preloadAndCacheInvisibleImposters
		}

		public Camera imposterRenderingCamera;

		/// <summary>
		/// The only layer the rendering camera sees; the capture proxies are put on it.
		/// </summary>
		public int imposterLayer;

		public CachingBehaviour cachingBehaviour = CachingBehaviour.preloadAndCacheInvisibleImposters;

		/// <summary>
		/// How many off-screen impostors may prerender in one frame.
		/// </summary>
		[SerializeField]
		private int _preloadsPerFrame = 1;

		private readonly Dictionary<int, Stack<ImposterTexture>> _texturePools = new Dictionary<int, Stack<ImposterTexture>>();

		private int _preloadFrame = -1;
		private int _preloadCount;

		public List<DynamicImpostor> Imposters { get; } = new List<DynamicImpostor>();

		private void Start()
		{
			Cameras.OnPreCull += Cameras_OnPreCull;
		}

		protected override void OnDestroy()
		{
			Cameras.OnPreCull -= Cameras_OnPreCull;
			base.OnDestroy();
		}

		/// <summary>
		/// Only cameras that Cameras holds impostor data for update the impostors.
		/// </summary>
		private void Cameras_OnPreCull(Camera camera)
		{
			IImpostorCameraData cameraData;
			if (!Cameras.TryGetCameraData(camera, out cameraData))
			{
				return;
			}

			cameraData.Update();
			for (int i = 0; i < Imposters.Count; i++)
			{
				Imposters[i].UpdateImposter(cameraData);
			}
		}

		/// <summary>
		/// True for the first _preloadsPerFrame requests of each frame.
		/// </summary>
		public bool GetPreloadLock()
		{
			if (_preloadFrame != Time.frameCount)
			{
				_preloadFrame = Time.frameCount;
				_preloadCount = 0;
			}

			if (_preloadCount >= _preloadsPerFrame)
			{
				return false;
			}

			_preloadCount++;
			return true;
		}

		/// <summary>
		/// A square texture of the size, reused from the pool when one was released.
		/// </summary>
		public ImposterTexture GetRenderTexture(DynamicImpostor owner, int size)
		{
			ImposterTexture imposterTexture;
			Stack<ImposterTexture> pool;
			if (_texturePools.TryGetValue(size, out pool) && pool.Count > 0)
			{
				imposterTexture = pool.Pop();
			}
			else
			{
				imposterTexture = new ImposterTexture();
				imposterTexture.size = size;
				imposterTexture.texture = new RenderTexture(size, size, 24);
			}

			imposterTexture.owner = owner;
			return imposterTexture;
		}

		public void ReleaseRenderTexture(ImposterTexture imposterTexture)
		{
			imposterTexture.owner = null;

			Stack<ImposterTexture> pool;
			if (!_texturePools.TryGetValue(imposterTexture.size, out pool))
			{
				pool = new Stack<ImposterTexture>();
				_texturePools.Add(imposterTexture.size, pool);
			}
			pool.Push(imposterTexture);
		}
	}
}
