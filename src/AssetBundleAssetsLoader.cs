/*
 * Downloads asset bundles, scenes and single assets through AssetBundleManager as coroutines, and
 * records per-bundle progress for a loading display. Initialize points the manager at the server
 * bundle URL and fetches the manifest. LoadAsset runs Initialize on demand when it has not yet
 * completed. Each load first asks for the bundle's total size, then polls the manager every frame
 * and divides downloaded bytes by that size to report progress. The shorter overloads send
 * progress into OnProgressDataHandler, which fills m_loadingAssets, and call OnDownloadEndHandler
 * to drop the entry when the load ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AssetBundles;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Logger = Talteno.Development.SDK.Logger;
using Object = UnityEngine.Object;

/// <summary>
/// Loads bundles through AssetBundleManager and keeps per-asset progress in m_loadingAssets for display.
/// </summary>
public class AssetBundleAssetsLoader : Singleton<AssetBundleAssetsLoader>, IInitializable
{
    private Dictionary<string, LoadingAssetData> m_loadingAssets = new Dictionary<string, LoadingAssetData>(5);
    /// <summary>
    /// Static, so every instance shares the name of the bundle shown as current. The first progress
    /// report sets it, and it passes to another pending entry when that one finishes.
    /// </summary>
    private static string m_currentDownloadedAsset = null;
    private bool m_initialized = false;
    private float m_cachedPercent = 0;

    private LoadingPopup _loadingPopup;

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

    public AssetBundleManifest manifest { get; private set; }

    public IEnumerator Initialize(ComInitDTO initData)
    {
        Logger.Log("[AssetBundleMapLoader] Initialization started.. ");
        AssetBundleManager.SetSourceAssetBundleURL(ServerConfig.UrlAssetBundles);
        Logger.Log("[AssetBundleMapLoader Path]" + ServerConfig.UrlAssetBundles);
        var request = AssetBundleManager.Initialize();
        if (request != null)
            yield return StartCoroutine(request);
        // When request is null nothing is awaited and manifest becomes null. m_initialized is
        // still set below, so LoadAsset will not run Initialize again.
        this.manifest = request?.GetAsset<AssetBundleManifest>();

        Logger.Log("[Poszlo] heheehhe");
        m_initialized = true;
    }

    /// <summary>
    /// Creates the tracking entry on the first report for a name and overwrites its numbers on each
    /// later one. For example, a report of 0.25, 512, 2048 replaces whatever that entry held.
    /// </summary>
    public void OnProgressDataHandler(string assetName, float percent, int bytesDownloaded, int allBytes)
    {
        if (!m_loadingAssets.ContainsKey(assetName))
        {
            m_loadingAssets.Add(assetName, new LoadingAssetData(assetName));
        }

        m_loadingAssets[assetName].UpdateData(percent, bytesDownloaded, allBytes);

        if (string.IsNullOrEmpty(m_currentDownloadedAsset))
        {
            m_currentDownloadedAsset = assetName;
        }
    }

    public void OnDownloadEndHandler(string assetName)
    {
        m_loadingAssets.Remove(assetName);
        // When the finished bundle was the current one, the next current is whichever remaining
        // entry the dictionary enumerates first. When none remain it is null, and the next
        // progress report picks a new one.
        if (m_currentDownloadedAsset == assetName)
            m_currentDownloadedAsset = m_loadingAssets.Values.FirstOrDefault()?.asstName;
    }

    private void Update()
    {
    }


    private IEnumerator WaitForSceneToBeLoaded(Scene scene, Action onComplete)
    {
        while (!scene.isLoaded)
            yield return null;
    }


    public void LoadMap(string mapName, Action onCompleteCallback, Action<float, int, int> onProgressChange)
    {
        // Both callbacks are wrapped so the tracking handlers run before the caller's. The entry
        // is recorded before onProgressChange and removed before onCompleteCallback.
        StartCoroutine(LoadLevel(mapName, () => { OnDownloadEndHandler(mapName); onCompleteCallback?.Invoke(); },
            (percent, bytesDownloaded, allBytes) =>
            {
                OnProgressDataHandler(mapName, percent, bytesDownloaded, allBytes);
                onProgressChange?.Invoke(percent, bytesDownloaded, allBytes);
            }));
    }

    /// <summary>
    /// Sends progress to m_loadingAssets and removes the entry before the caller's callback runs.
    /// </summary>
    public IEnumerator LoadLevel(string mapName, Action onCompleteCallback)
    {
        yield return StartCoroutine(LoadLevel(mapName,
            () =>
            {
                OnDownloadEndHandler(mapName);
                onCompleteCallback?.Invoke();
            },
            (percent, bytesDownloaded, allBytes) => { OnProgressDataHandler(mapName, percent, bytesDownloaded, allBytes); }));
    }

    public IEnumerator LoadLevel(string mapName, Action onCompleteCallback, Action<float, int, int> onProgressChange)
    {
        var totalBytes = 0;

        // Waits for the size query so totalBytes is known before any ratio is computed. It stays 0
        // if the callback never runs.
        yield return StartCoroutine(AssetBundleManager.FileSize(mapName, (allBytes) => { totalBytes = allBytes; }));

        var request = AssetBundleManager.LoadLevelAsync(mapName, mapName, false);
        // When LoadLevelAsync returns null the coroutine ends here, and neither callback is
        // invoked.
        if (request == null)
            yield break;
        while (!request.IsDone())
        {
            int bytesDownloaded = AssetBundleManager.BytesDownloaded(mapName);

            // Progress is the downloaded fraction of the bundle size: 512 of 2048 bytes gives
            // 0.25. The same value is kept in m_cachedPercent.
            m_cachedPercent = (float) bytesDownloaded / totalBytes;

            onProgressChange?.Invoke(m_cachedPercent, bytesDownloaded, totalBytes);

            yield return null;
        }

        Logger.Log("MapLoaded");
        onCompleteCallback();
    }

    public IEnumerator LoadAsset<T>(string assetBundleName, string assetName, Action<T> onComplete) where T : Object
    {
        yield return StartCoroutine(LoadAsset<T>(assetBundleName, assetName,
            onComplete,
            (percent, bytesDownloaded, allBytes) => { OnProgressDataHandler(assetBundleName, percent, bytesDownloaded, allBytes); }));

        // Runs after the inner coroutine has finished, so the entry is removed after onComplete
        // has been called. It also runs when the load request was null.
        OnDownloadEndHandler(assetBundleName);
    }

    public IEnumerator LoadAsset<T>(string assetBundleName, string assetName, Action<T> onComplete,
        Action<float, int, int> onProgressChange) where T : Object
    {
        // Lazily runs Initialize when no earlier call has finished, so callers need not initialize
        // first.
        if (!m_initialized)
        {
            yield return StartCoroutine(Initialize(null));
        }

        var totalBytes = 0;

        yield return StartCoroutine(AssetBundleManager.FileSize(assetBundleName, (allBytes) => { totalBytes = allBytes; }));

        var request = AssetBundleManager.LoadAssetAsync(assetBundleName, assetName, typeof(T));

        if (request == null)
            yield break;

        while (!request.IsDone())
        {
            int bytesDownloaded = AssetBundleManager.BytesDownloaded(assetBundleName);
            bool isDownloaded = AssetBundleManager.IsDownloaded(assetBundleName);

            m_cachedPercent = (float) bytesDownloaded / totalBytes;

            onProgressChange?.Invoke(m_cachedPercent, bytesDownloaded, totalBytes);

            yield return null;
        }

        // Called once the request is done, with the loaded asset fetched as T.
        onComplete?.Invoke(request.GetAsset<T>());
    }
}

/// <summary>
/// Plain holder for one bundle's progress. UpdateData replaces all three numbers together.
/// </summary>
public class LoadingAssetData
{
    public string asstName;
    public float percent;
    public int bytesLoaded;
    public int allBytes;

    public LoadingAssetData(string asstName)
    {
        this.asstName = asstName;
    }

    public void UpdateData(float percent, int bytesLoaded, int allBytes)
    {
        this.percent = percent;
        this.bytesLoaded = bytesLoaded;
        this.allBytes = allBytes;
    }


    public override string ToString()
    {
        return $"AsstName: {asstName}, Percent: {percent}, BytesLoaded: {bytesLoaded}, AllBytes: {allBytes}";
    }
}
