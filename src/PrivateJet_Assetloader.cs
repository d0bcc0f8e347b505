/*
 * Loads the intro prefab from an asset bundle and places it beside this loader, and MEC callers
 * can wait on the load through Load_Async. Either loader callback ends the wait. The bundle is
 * unloaded on failure and when this object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MEC;
using Prinelix;
using Prinelix.Utilities;

public class PrivateJet_Assetloader : MonoBehaviour
{
    [SerializeField] GameObject _props;

    GameObject _introAssets;
    CoroutineHandle _loadSequence;
    bool _loaded;

    private string BUNDLE_NAME = "scenes/introscene.unity3d";

    public float Load_Async()
    {
        _loadSequence = Timing.RunCoroutine(Load_Sequence());
        // A MEC coroutine can yield on this value until the load sequence, including its final 2 s
        // pause, is done.
        return Timing.WaitUntilDone(_loadSequence);
    }

    IEnumerator<float> Load_Sequence()
    {
        // Steps the Unity-style enumerator by hand, one step per MEC frame. That only starts the
        // load, so the wait goes on until a callback reports that it has ended.
        _loaded = false;
        var e = Load_UnityCoroutine();
        
        while (e.MoveNext())
        {
            yield return 0f;
        }

        while (!_loaded)
        {
            yield return 0f;
        }

        yield return Timing.WaitForSeconds(2f);
    }

    private IEnumerator Load_UnityCoroutine()
    {
        yield return AssetBundleManager
            .Instance
            .LoadAssetAsync<GameObject>("Intro_Assets", BUNDLE_NAME, CreateObjects, LoadingFailed);
    }

    void CreateObjects(GameObject prefab)
    {
        // Set before the null check, so a null prefab still ends the wait in Load_Sequence.
        _loaded = true;

        if (prefab == null)
        {
            return;
        }

        _introAssets = Instantiate(prefab);
        _introAssets.transform.parent = transform.parent;

        _props.SetActive(true);
    }

    void LoadingFailed()
    {
        _loaded = true;
        Debug.LogError("WatchLoader::LoadingFailed:: Failed to load intro assets! Unloading and destroying any loaded assets.");
        UnloadAndDestroyAssets();
    }

    /// <summary>
    /// Kills the load sequence if it is still running, destroys the instantiated assets, and asks
    /// the bundle manager, if one exists, to unload the bundle.
    /// </summary>
    void UnloadAndDestroyAssets()
    {
        if (_loadSequence.IsRunning)
        {
            Timing.KillCoroutines(_loadSequence);
        }

        _introAssets.Destroy();

        AssetBundleManager.Instance?.UnloadAssetBundle(BUNDLE_NAME);
    }

    private void OnDestroy()
    {
        UnloadAndDestroyAssets();
    }
}
