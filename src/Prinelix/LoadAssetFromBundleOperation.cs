using UnityEngine;

namespace Prinelix {
    public abstract class LoadAssetFromBundleOperationBase : LoadOperationBase {
        public abstract TObject GetAsset<TObject>() where TObject : Object;
    }

    public class LoadAssetFromBundleOperation : LoadAssetFromBundleOperationBase {
        private readonly string _assetName;

        private readonly string _assetBundleName;

        private AssetBundleRequest _request;

        private bool _failed;

        public LoadAssetFromBundleOperation(string assetName, string assetBundleName) {
            _assetName = assetName;
            _assetBundleName = assetBundleName;
        }

        /// <summary>
        /// Returns true while the bundle is loading; once the asset request starts, or the bundle
        /// load has ended without a bundle, it returns false.
        /// </summary>
        public override bool DoUpdate() {
            if (_request != null) {
                return false;
            }

            var manager = Singleton<AssetBundleManager>.Instance;
            var bundle = manager.GetAssetBundle(_assetBundleName);
            if (bundle != null) {
                // Loaded as Object; the cast to the wanted type happens in GetAsset.
                _request = bundle.LoadAssetAsync<Object>(_assetName);
                return false;
            }

            // A bundle that could not be opened is kept as null: the asset fails.
            _failed = manager.IsAssetBundleLoadDone(_assetBundleName);
            return !_failed;
        }

        public override bool IsDone() {
            return _failed || (_request != null && _request.isDone);
        }

        public override TObject GetAsset<TObject>() {
            if (_request != null && _request.isDone) {
                // Gives null if the asset is missing or has another type.
                return _request.asset as TObject;
            }

            return null;
        }
    }
}
