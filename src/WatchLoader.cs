/*
 * Waits for level loading to end, then loads the watch's 2D UI and 3D model from one asset bundle,
 * attaches the model to the player's watch position and hands both adapters to the watch
 * controller. Any failure, or destroying this component, tears down both views and unloads the
 * bundle.
 */
using System.Collections;
using Prinelix;
using Prinelix.UI;
using Prinelix.Utilities;
using UnityEngine;

public class WatchLoader : MonoBehaviour
{
	/// <summary>
	/// Public, so Unity serializes it and a value set in the inspector replaces this default.
	/// </summary>
	public string BUNDLE_NAME = "watches/beepi.unity3d";

	[SerializeField] private WatchController _watchController;

	private Transform _watchPosition;
	private Coroutine _loadSequence;
	private GameObject _2dView;
	private GameObject _3dView;

	private IEnumerator Start()
	{
		while (LevelLoader.IsLoading())
		{
			yield return null;
		}

		// Create3dView parents the model under this transform, so it must be resolved before
		// loading starts.
		_watchPosition = _watchController?.Player?.Character?.WatchPosition;

		if (_watchPosition == null)
		{
			Debug.LogError("WatchLoader:: No watch position found!");
			yield break;
		}

		_loadSequence = StartCoroutine(Load_Sequence());

		yield return _loadSequence;

		// A view stays null when its load failed or returned no prefab.
		if (_2dView == null || _3dView == null)
		{
			LoadingFailed();
			yield break;
		}

		WatchViewAdapterBase ui = _2dView.GetComponentInChildren<WatchViewAdapterBase>();
		WatchScreenViewAdapterBase watch = _3dView.GetComponentInChildren<WatchScreenViewAdapterBase>();

		if (ui == null || watch == null)
		{
			Debug.LogError("WatchLoader:: Failed to find watch components in loaded assets! Unloading and destroying any loaded assets.");
			UnloadAndDestroyAssets();
			yield break;
		}

		_watchController.Initialize(ui, watch);

		_loadSequence = null;
	}

	private IEnumerator Load_Sequence()
	{
		// The loads run one after another, with the 2D UI first and the 3D model second.
		yield return Singleton<AssetBundleManager>.Instance.LoadAssetAsync<GameObject>(
			"UI - Watch",
			BUNDLE_NAME,
			Create2dView,
			LoadingFailed	
		);
		yield return Singleton<AssetBundleManager>.Instance.LoadAssetAsync<GameObject>(
			"View - 3D Watch",
			BUNDLE_NAME,
			Create3dView,
			LoadingFailed
		);
	}

	private void Create2dView(GameObject prefab)
	{
		if (prefab == null) { return; }

		_2dView = Instantiate(prefab);
	}

	private void Create3dView(GameObject prefab)
	{
		if (prefab == null) { return; }
		
		_3dView = Instantiate(prefab);

		_3dView.transform.SetParent(_watchPosition.transform, false);

		_3dView.transform.localPosition = Vector3.zero;
	}

	private void LoadingFailed()
	{
		Debug.LogError("WatchLoader::LoadingFailed:: Failed to load watch assets! Unloading and destroying any loaded assets.");

		UnloadAndDestroyAssets();
	}

	private void UnloadAndDestroyAssets()
	{
		// Stops a load still in progress so no later step of the sequence runs.
		if (_loadSequence != null)
		{
			StopCoroutine(_loadSequence);
			_loadSequence = null;
		}

		BravaNia.Destroy(_2dView);
		BravaNia.Destroy(_3dView);

		AssetBundleManager assetBundleManager = Singleton<AssetBundleManager>.Instance;
		// Skips the unload when no manager instance is returned.
		if (assetBundleManager == null) { return; }

		assetBundleManager.UnloadAssetBundle(BUNDLE_NAME);
	}

	private void OnDestroy()
	{
		UnloadAndDestroyAssets();
	}
}
