/*
 * Loads asset bundles, and assets from them, through operation objects that Update polls once per
 * frame, and keeps finished bundles in a name-keyed dictionary. LoadAssetAsync queues a bundle
 * load, unless one is pending or the bundle is already held, and then an asset load. It waits on a
 * coroutine until the asset operation reports done and calls the success or failure callback.
 * Finished bundle loads are recorded by name so later requests and GetAssetBundle reuse them, and
 * OnDestroy unloads every bundle held.
 */
using UnityEngine;
using System.Linq;

using System;
using System.Collections;
using System.Collections.Generic;

namespace Prinelix
{
    public class AssetBundleManager : Singleton<AssetBundleManager>
    {
        /// <summary>
        /// A key with a null value marks a load that ended without a bundle. Lookups use the
        /// default case-sensitive string comparison.
        /// </summary>
        readonly private Dictionary<string, AssetBundle> _loadedAssetBundles = new Dictionary<string, AssetBundle>();
        readonly private List<LoadOperationBase> _operations = new List<LoadOperationBase>();

        protected override void OnDestroy()
        {
            UnloadAllAssetBundles();

            base.OnDestroy();
        }

        private void Update()
        {
            // Update all in progress operations
            for (int i = 0; i < _operations.Count;)
            {
                LoadOperationBase operation = _operations[i];

                bool inProgress = operation.DoUpdate();

                if (inProgress)
                {
                    i++;
                    continue;
                }

                _operations.RemoveAt(i);

                ProcessCompletedOperation(operation);
            }
        }

        private void ProcessCompletedOperation(LoadOperationBase operation)
        {
            if (operation is LoadAssetBundleOperation loadAssetBundleOperation)
            {
                // A failed bundle is stored as null and loaded again on request, so the indexer
                // replaces its entry.
                _loadedAssetBundles[loadAssetBundleOperation.AssetBundleName] = loadAssetBundleOperation.AssetBundle;
            }
        }

        private void LoadAssetBundle(string assetBundleName)
        {
            foreach (LoadOperationBase operation in _operations)
            {
                // A pending load whose name matches when case is ignored counts as the same
                // bundle, so no second load is queued.
                if (operation is LoadAssetBundleOperation loadAssetBundleOperation &&
                    loadAssetBundleOperation.AssetBundleName.Equals(assetBundleName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return;
                }
            }

            _loadedAssetBundles.TryGetValue(assetBundleName, out AssetBundle bundle);

            // A null entry left by a failed load falls through here and is loaded again.
            if (bundle != null)
            {
                return;
            }

            _operations.Add(new LoadAssetBundleOperation(assetBundleName));
        }

        public void UnloadAssetBundle(string assetBundleName)
        {
            _loadedAssetBundles.TryGetValue(assetBundleName, out AssetBundle bundle);

            if (bundle != null)
            {
                // Unload(true) also destroys objects already loaded from the bundle, so references
                // to them become invalid.
                bundle.Unload(true);
            }

            // The entry is removed even when it held null, so IsAssetBundleLoadDone reports false
            // afterwards.
            _loadedAssetBundles.Remove(assetBundleName);
        }

        private void UnloadAllAssetBundles()
        {
            // Reverse buffers the entries into a copy first, so UnloadAssetBundle can remove from
            // the dictionary during this loop.
            foreach (var bundle in _loadedAssetBundles.Reverse())
            {
                string assetBundleName = bundle.Key;
                UnloadAssetBundle(assetBundleName);
            }

            _loadedAssetBundles.Clear();

            Debug.Log("AssetBundleManager::UnloadAllAssetBundles:: Success.");
        }

        /// <summary>
        /// Whether a load of the bundle has ended, with or without a bundle.
        /// </summary>
        public bool IsAssetBundleLoadDone(string assetBundleName)
        {
            return _loadedAssetBundles.ContainsKey(assetBundleName);
        }

        public AssetBundle GetAssetBundle(string assetBundleName)
        {
            // Returns null both when no load has finished and when a load finished without a
            // bundle.
            _loadedAssetBundles.TryGetValue(assetBundleName, out AssetBundle bundle);

            return bundle;
        }

        private LoadAssetFromBundleOperationBase LoadAsset(string assetName, string assetBundleName)
        {
            LoadAssetBundle(assetBundleName);

            // A new asset operation is queued on every call, even when the same asset was
            // requested before.
            LoadAssetFromBundleOperation operation = new LoadAssetFromBundleOperation(assetName, assetBundleName);

            _operations.Add(operation);

            return operation;
        }

        public Coroutine LoadAssetAsync<TObject>(string assetName, string assetBundleName, Action<TObject> completed, Action failed) where TObject : UnityEngine.Object
        {
            // The coroutine runs on this manager, so it stops if the manager's GameObject is
            // destroyed. The returned Coroutine lets callers yield until it completes.
            return StartCoroutine(LoadAsset_Sequence(assetName, assetBundleName, completed, failed));
        }

        private IEnumerator LoadAsset_Sequence<TObject>(string assetName, string assetBundleName, Action<TObject> completed, Action failed) where TObject : UnityEngine.Object
        {
            float startTime = Time.realtimeSinceStartup;

            LoadAssetFromBundleOperationBase operation = LoadAsset(assetName, assetBundleName);

            // Checked once per frame with no timeout, so an operation that never finishes keeps
            // this coroutine waiting.
            while (!operation.IsDone())
            {
                yield return null;
            }

            TObject prefab = operation.GetAsset<TObject>();
            // Success is judged only by GetAsset returning a non-null object.
            bool success = prefab != null;

            if (success)
            {
                Debug.Log($"<color=green>AssetBundleManager::LoadAsset_Sequence:: [{assetName}] was loaded successfully in {Time.realtimeSinceStartup - startTime} seconds.</color>");
                completed?.Invoke(prefab);
            }
            else
            {
                Debug.LogError($"<color=red>AssetBundleManager::LoadAsset_Sequence:: Failed to load asset [{assetName}] from asset bundle [{assetBundleName}]!</color>");
                failed?.Invoke();
            }
        }
    }
}
