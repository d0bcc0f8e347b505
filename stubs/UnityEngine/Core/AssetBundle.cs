// Stand-in for UnityEngine.AssetBundle (Unity engine): a bundle file opened from disk; its packed contents are not read.
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// An opened bundle file. Unity's packed bundle format is not rebuilt, so an asset asked of it is not
    /// found (the request completes with a null asset).
    /// </summary>
    public class AssetBundle : Object
    {
        /// <summary>Opens the file when it exists; the request's assetBundle is null otherwise (as Unity does).</summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            AssetBundle bundle = null;
            if (File.Exists(path))
            {
                bundle = new AssetBundle();
                bundle.name = Path.GetFileName(path);
            }
            else
            {
                Debug.LogError("Unable to open archive file: " + path);
            }
            AssetBundleCreateRequest request = new AssetBundleCreateRequest(bundle);
            request.Complete();
            return request;
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            AssetBundleRequest request = new AssetBundleRequest(null);
            request.Complete();
            return request;
        }

        /// <summary>Closes the bundle; the bundle object is destroyed.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            DestroyImmediate(this);
        }
    }

    /// <summary>The pending open of an AssetBundle.</summary>
    public class AssetBundleCreateRequest : AsyncOperation
    {
        private readonly AssetBundle _assetBundle;

        internal AssetBundleCreateRequest(AssetBundle assetBundle)
        {
            _assetBundle = assetBundle;
        }

        public AssetBundle assetBundle
        {
            get { return _assetBundle; }
        }
    }

    /// <summary>The pending load of an asset from an AssetBundle.</summary>
    public class AssetBundleRequest : AsyncOperation
    {
        private readonly Object _asset;

        internal AssetBundleRequest(Object asset)
        {
            _asset = asset;
        }

        public Object asset
        {
            get { return _asset; }
        }
    }
}
