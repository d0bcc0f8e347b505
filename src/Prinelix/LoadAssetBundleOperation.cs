/*
 * Wraps an asynchronous load of a bundle file under FilePath.ASSET_BUNDLES_FOLDER behind a polling
 * interface. Callers call DoUpdate until it returns false, then read AssetBundle.
 */
using System.IO;
using UnityEngine;

namespace Prinelix {
    public abstract class LoadOperationBase {
        public abstract bool DoUpdate();
        public abstract bool IsDone();
    }

    public class LoadAssetBundleOperation : LoadOperationBase {
        private readonly AssetBundleCreateRequest _request;
        private bool _loaded;

        public LoadAssetBundleOperation(string assetBundleName) {
            AssetBundleName = assetBundleName;
            var path = Path.Combine(FilePath.ASSET_BUNDLES_FOLDER, AssetBundleName);
            _request = AssetBundle.LoadFromFileAsync(path);
        }

        public AssetBundle AssetBundle { get; private set; }
        public string AssetBundleName { get; }

        public override bool DoUpdate() {
            // The bundle is copied once, on the first poll after the request finishes. Every later
            // poll returns false without touching it. AssetBundle stays null if the request
            // produced no bundle.
            if (!_loaded && IsDone()) {
                AssetBundle = _request.assetBundle;
                _loaded = true;
            }

            return !_loaded;
        }

        public override bool IsDone() {
            return _request != null && _request.isDone;
        }
    }
}
