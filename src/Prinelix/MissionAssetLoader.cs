/*
 * Loads a mission's environment and goal prefabs, by fixed asset names, from one named asset
 * bundle and places them under this object. Load starts a coroutine that requests the environment
 * and then the goal through the AssetBundleManager singleton. The success callbacks instantiate
 * and position each prefab; the goal is kept and announced through LoadedGoal only if it carries a
 * MissionGoalBase. Loaded is raised once both requests have been yielded. A failure logs, tears
 * down whatever was created, unloads the bundle and raises LoadFailed, and OnDestroy does the same
 * teardown and drops all subscribers.
 */
using System;
using System.Collections;
using UnityEngine;
using Prinelix.Utilities;

namespace Prinelix
{
	/// <summary>
	/// This class allows the dynamic loading of asset bundle, based on its name.
	/// </summary>
	public class MissionAssetLoader : MonoBehaviour
    {
		/// <summary>
		/// Both names are looked up in the same bundle, _missionAssetBundleName.
		/// </summary>
		private const string ENVIRONMENT_ASSET_NAME = "ENVIRONMENT";
		private const string GOAL_ASSET_NAME = "GOAL";
        
		[SerializeField]
		private string _missionAssetBundleName;
		public string MissionAssetBundleName { get { return _missionAssetBundleName; } }

		[SerializeField]
		private Transform _environmentSpawnPosition;

		[SerializeField]
		private Transform _goalSpawnPosition;

		private GameObject _environment;
		private GameObject _goal;

		/// <summary>
		/// Kept so UnloadAndDestroyAssets can stop a load that is still running.
		/// </summary>
		private Coroutine _loadSequence;

		public event Action Loaded;
        protected virtual void OnLoaded()
        {
            if (Loaded != null)
            {
                Loaded();
            }
        }

        public event Action<IMissionGoal> LoadedGoal;
        protected virtual void OnLoadedGoal(IMissionGoal goal)
        {
            if (LoadedGoal != null)
            {
                LoadedGoal(goal);
            }
        }

        public event Action LoadFailed;
        protected virtual void OnLoadFailed()
        {
            if (LoadFailed != null)
            {
                LoadFailed();
            }
        }

        public void Load()
        {
            _loadSequence = StartCoroutine(Load_Sequence());
        }

		private IEnumerator Load_Sequence()
		{
            // Each request is awaited before the next, so the environment is placed before the
            // goal. LoadingFailed calls UnloadAndDestroyAssets, which stops this coroutine while
            // its handle is set.
            yield return Singleton<AssetBundleManager>.Instance.LoadAssetAsync<GameObject>(
                ENVIRONMENT_ASSET_NAME,
                _missionAssetBundleName,
                CreateEnvironment,
                LoadingFailed);
            
            yield return Singleton<AssetBundleManager>.Instance.LoadAssetAsync<GameObject>(
                GOAL_ASSET_NAME,
                _missionAssetBundleName,
                CreateGoal,
                LoadingFailed);

            OnLoaded();
			yield break;
		}

        private void LoadingFailed()
        {
            Debug.LogError(string.Format("MissionAssetLoader::LoadingFailed:: [{0}] failed to load! Unloading and destroying any loaded assets.", gameObject.name));
            UnloadAndDestroyAssets();
            OnLoadFailed();
        }

        private void CreateEnvironment(GameObject prefab)
        {
            // A null prefab is skipped without raising LoadFailed.
            if (prefab == null) { return; }

            _environment = GameObject.Instantiate(prefab);
            // Parented with worldPositionStays false, then moved to the marker's world position;
            // the rotation stays as the prefab's.
            _environment.transform.SetParent(transform, false);
            _environment.transform.position = _environmentSpawnPosition.position;
        }

        private void CreateGoal(GameObject prefab)
        {
            if (prefab == null) { return; }

            // Make sure the instantiated object has a mission goal attached.
            var instantiated = GameObject.Instantiate(prefab);
            MissionGoalBase goal = instantiated.GetComponent<MissionGoalBase>();
            // Without a MissionGoalBase, the instance is not parented, stored or announced.
            if (goal == null) { return; }

            _goal = goal.gameObject;
            _goal.transform.SetParent(transform, false);
            _goal.transform.position = _goalSpawnPosition.position;
            _goal.transform.rotation = _goalSpawnPosition.rotation;

            OnLoadedGoal(goal);
        }

		/// <summary>
        /// Unloads and destroys the mission's assets.
        /// </summary>
		public void UnloadAndDestroyAssets()
		{
			// Stop loading, if we are.
			if (_loadSequence != null)
			{
				// Stopping the coroutine first keeps it from creating assets after they have been
				// destroyed.
				StopCoroutine(_loadSequence);
                _loadSequence = null;
			}

            // Destroy the assets.
            BravaNia.Destroy(_environment);
            BravaNia.Destroy(_goal);

            // Unload asset bundle from memory.
            var instance = Singleton<AssetBundleManager>.Instance;
            // Without the manager singleton the bundle stays loaded; the created objects have
            // already been destroyed by this point.
            if (instance == null) { return; }

            instance.UnloadAssetBundle(_missionAssetBundleName);
        }

        private void OnDestroy()
        {
            // Stop load sequence and unload and destroy assets.
            UnloadAndDestroyAssets();

            // Subscribers are dropped after teardown, so the destroyed loader keeps no references
            // to them.
            Loaded = null;
            LoadedGoal = null;
            LoadFailed = null;
        }
    }
}
