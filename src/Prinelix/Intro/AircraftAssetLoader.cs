/*
 * SaveablePrefab subclass that only holds two serialized strings, an asset bundle name and an
 * asset name.
 */
using UnityEngine;

namespace Prinelix.Intro
{
    public class AircraftAssetLoader : SaveablePrefab
    {
        [SerializeField]
        private string _assetBundleName = default;
        [SerializeField]
        private string _assetName = default;

    }
}
