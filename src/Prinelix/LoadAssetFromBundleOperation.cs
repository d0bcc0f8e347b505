using UnityEngine;

namespace Prinelix {
    public abstract class LoadAssetFromBundleOperationBase : LoadOperationBase {
        public abstract TObject GetAsset<TObject>() where TObject : Object;
    }

    public class LoadAssetFromBundleOperation : LoadAssetFromBundleOperationBase {
        private readonly string _assetName;

        private readonly string _assetBundleName;

        private AssetBundleRequest _request;

        public LoadAssetFromBundleOperation(string assetName, string assetBundleName) {
            _assetName = assetName;
            _assetBundleName = assetBundleName;
        }

        /// <summary>
        /// Returns true while the bundle is missing; once the asset request starts it returns
        /// false, even before the request finishes.
        /// </summary>
        public override bool DoUpdate() {
            if (_request != null) {
                return false;
            }

            var bundle = Singleton<AssetBundleManager>.Instance.GetAssetBundle(_assetBundleName);
            if (bundle != null) {
                // Loaded as Object; the cast to the wanted type happens in GetAsset.
                _request = bundle.LoadAssetAsync<Object>(_assetName);
                return false;
            }

            return true;
        }

        public override bool IsDone() {
            return _request != null && _request.isDone;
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
