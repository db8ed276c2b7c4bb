/*
 * Prepares game content at startup. Initialize runs the sibling AssetBundleAssetsLoader to fetch
 * the manifest, then downloads every bundle it lists one after another while a loading popup shows
 * how many are done. It then loads the selected character's model and closes the popup. initLoad
 * waits for a single bundle by polling AssetBundleManager each frame, and Awake attaches a logging
 * handler to OnProgressChange.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using Talteno.Utils;
using AssetBundles;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using Logger = Talteno.Development.SDK.Logger;

/// <summary>
/// Ensures the loader fetched with GetComponent is present on the same GameObject.
/// </summary>
[RequireComponent(typeof(AssetBundleAssetsLoader))]
public class ContentManager : Singleton<ContentManager>, IInitializable
{
    private LoadingPopup _loadingPopup;
    public System.Action<string, float, int, int> OnProgressChange;

    protected LoadingPopup loadingPopup
    {
        get
        {
            if (_loadingPopup == null)
            {
                _loadingPopup = Talteno.UI.PopupManager.Instance.GetPopup<LoadingPopup>();
            }

            return _loadingPopup;
        }
    }

    private AssetBundleAssetsLoader _assetsLoader;

    protected AssetBundleAssetsLoader assetsLoader
    {
        get
        {
            if (_assetsLoader == null)
            {
                _assetsLoader = GetComponent<AssetBundleAssetsLoader>();
            }

            return _assetsLoader;
        }
    }

    Dictionary<string, GameObject> m_charactersDictionary = new Dictionary<string, GameObject>();
    private AnimatorOverrideController m_defaultAnimatorOverride;

    Dictionary<string, AnimatorOverrideController> m_animatorOverrides = new Dictionary<string, AnimatorOverrideController>();


    void Awake()
    {
        OnProgressChange += OnProgress;
    }

    private void OnProgress(string assetName, float percent, int bytesDownloaded, int allBytes)
    {
        Logger.Log(assetName, percent, bytesDownloaded, allBytes);
    }


    public IEnumerator Initialize(ComInitDTO initData)
    {
        Logger.Log("[ContentManager] Initialization started.. ");
        // Yielding the loader's enumerator runs it as a nested coroutine, so the manifest is ready
        // before it is read.
        yield return assetsLoader.Initialize(initData);
        var bundles = assetsLoader.manifest.GetAllAssetBundles();
        var variants = assetsLoader.manifest.GetAllAssetBundlesWithVariant();

        loadingPopup.Open(false);
        var idx = 0; 
        foreach (var bundle in bundles)
        {
            idx++;
            Logger.Log("=========== [" + bundle + "] ==========================");
            var data = new LoadingAssetData(bundle);
            // Progress counts bundles, not bytes. With 4 bundles the popup shows 0.25, 0.5, 0.75
            // and 1, each as that bundle's download starts.
            data.UpdateData(idx / (float)bundles.Length, idx, bundles.Length);
            loadingPopup.UpdateData(data);
            yield return StartCoroutine(initLoad(bundle));
        }
        
        
        ModelLoader.Load(GameData.characterData.selectedCharacter.id, null);
        
        
        loadingPopup.Close(false);
        
        yield return true;
    }

    public IEnumerator initLoad(string assetBundleName)
    {
        // The load coroutine is started but not awaited. Completion is detected by polling the
        // downloaded flag instead.
        StartCoroutine(AssetBundleManager.LoadAssetBundle(assetBundleName));
        while (!AssetBundleManager.IsAssetBundleDownloaded(assetBundleName))
        {
            yield return null;
        }
    }
}
