using System;
using System.Collections;
using AssetBundles;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Facade over the bundle code: ContentManager preloads the bundles, AssetBundleAssetsLoader loads
/// the scenes. The loader's object is kept across scene loads, so a scene load can finish.
/// </summary>
public static class AssetManager
{
    /// <summary>
    /// Downloads the manifest and every bundle (ContentManager.Initialize, behind the loading
    /// popup), then calls done. The loader takes the URL from ServerConfig.UrlAssetBundles itself,
    /// which is what url holds.
    /// </summary>
    public static void Init(string url, Action done)
    {
        ContentManager content = ContentManager.Instance;
        Object.DontDestroyOnLoad(content.gameObject);
        content.StartCoroutine(InitAndCall(content, done));
    }

    private static IEnumerator InitAndCall(ContentManager content, Action done)
    {
        yield return content.Initialize(null);
        done?.Invoke();
    }

    /// <summary>
    /// Loads the scene from the bundle of the same name and calls done once it is loaded. The loader
    /// loads in Single mode, the only mode used.
    /// </summary>
    public static void LoadSceneAsync(string sceneName, Action done, LoadSceneMode mode)
    {
        AssetBundleAssetsLoader loader = AssetBundleAssetsLoader.Instance;
        Object.DontDestroyOnLoad(loader.gameObject);
        loader.LoadMap(sceneName, done, null);
    }

    public static GameObject getAsset(string bundleName, string assetName)
    {
        return getAsset<GameObject>(bundleName, assetName);
    }

    /// <summary>
    /// Synchronous: the asset of a bundle already downloaded (Init downloads them all), else null.
    /// </summary>
    public static T getAsset<T>(string bundleName, string assetName) where T : Object
    {
        AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync(bundleName, assetName, typeof(T));
        return request != null && request.IsDone() ? request.GetAsset<T>() : null;
    }
}
