// Stand-in for AssetBundles.AssetBundleManager (Unity's AssetBundle Manager), for running without Unity.
// HTTP layout: GET <url>/manifest is text, one bundle name per line;
// GET or HEAD <url>/<bundleName> is the bundle's bytes, whose content is not read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace AssetBundles
{
    /// <summary>An operation to yield on: it waits until IsDone.</summary>
    public abstract class AssetBundleLoadOperation : IEnumerator
    {
        public object Current { get { return null; } }
        public bool MoveNext() { return !IsDone(); }
        public void Reset() { }
        public abstract bool IsDone();
    }

    public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
    {
        public abstract T GetAsset<T>() where T : Object;
    }

    /// <summary>GetAsset gives the AssetBundleManifest listing the manifest's bundle names, or null if it failed.</summary>
    public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperation
    {
        readonly Task<string> m_Request;
        AssetBundleManifest m_Manifest;

        internal AssetBundleLoadManifestOperation(Task<string> request) { m_Request = request; }

        public override bool IsDone() { return m_Request.IsCompleted; }

        public override T GetAsset<T>()
        {
            if (m_Manifest == null && m_Request.IsCompletedSuccessfully)
                m_Manifest = new AssetBundleManifest(m_Request.Result.Split('\n').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray());
            return m_Manifest as T;
        }
    }

    /// <summary>Done when the bundle is downloaded (or failed); the asset is a blank placeholder named after it.</summary>
    sealed class LoadAssetOperation : AssetBundleLoadAssetOperation
    {
        readonly AssetBundleManager.Download m_Download;
        readonly string m_Bundle, m_Asset;
        readonly Type m_Type;

        public LoadAssetOperation(string bundle, string asset, Type type)
        {
            m_Download = AssetBundleManager.Start(bundle);
            m_Bundle = bundle;
            m_Asset = asset;
            m_Type = type;
        }

        public override bool IsDone() { return m_Download.task.IsCompleted; }

        public override T GetAsset<T>()
        {
            return m_Download.task.IsCompletedSuccessfully ? AssetBundleManager.Placeholder(m_Bundle, m_Asset, m_Type) as T : null;
        }
    }

    /// <summary>Once the bundle is downloaded, loads the scene named level through SceneManager; done when it is loaded.</summary>
    sealed class LoadLevelOperation : AssetBundleLoadOperation
    {
        readonly AssetBundleManager.Download m_Download;
        readonly string m_Level;
        readonly bool m_Additive;
        AsyncOperation m_Request;

        public LoadLevelOperation(string bundle, string level, bool additive)
        {
            m_Download = AssetBundleManager.Start(bundle);
            m_Level = level;
            m_Additive = additive;
        }

        public override bool IsDone()
        {
            if (m_Request == null)
            {
                if (!m_Download.task.IsCompleted) return false;
                if (!m_Download.task.IsCompletedSuccessfully) return true;
                m_Request = SceneManager.LoadSceneAsync(m_Level, m_Additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
                if (m_Request == null) return true; // not a registered scene: SceneManager logged it
            }
            return m_Request.isDone;
        }
    }

    /// <summary>
    /// Downloads the manifest and the bundles over HTTP from the source URL, one download per bundle URL,
    /// counting bytes as they arrive (a failed download is retried by the next load of that bundle).
    /// </summary>
    public class AssetBundleManager
    {
        internal sealed class Download
        {
            public int bytes;
            public Task task;
        }

        static readonly HttpClient s_Http = new HttpClient();
        static readonly Dictionary<string, Download> s_Downloads = new Dictionary<string, Download>();
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
        static string s_BaseUrl = "";

        public static void SetSourceAssetBundleURL(string absolutePath)
        {
            s_BaseUrl = absolutePath.TrimEnd('/') + "/";
        }

        static string Url(string name)
        {
            return s_BaseUrl + string.Join("/", name.Split('/').Select(Uri.EscapeDataString));
        }

        static async Task<T> Logged<T>(string what, Func<Task<T>> request)
        {
            try { return await request(); }
            catch (Exception e)
            {
                Debug.LogError("[AssetBundleManager] " + what + " failed: " + e.Message);
                throw;
            }
        }

        public static AssetBundleLoadManifestOperation Initialize()
        {
            string url = Url("manifest");
            return new AssetBundleLoadManifestOperation(Task.Run(() => Logged(url, () => s_Http.GetStringAsync(url))));
        }

        internal static Download Start(string bundle)
        {
            lock (s_Downloads)
            {
                string url = Url(bundle);
                if (s_Downloads.TryGetValue(url, out Download d) && !d.task.IsFaulted) return d;
                d = new Download();
                d.task = Task.Run(() => Logged(url, async () =>
                {
                    using var response = await s_Http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead);
                    response.EnsureSuccessStatusCode();
                    using var stream = await response.Content.ReadAsStreamAsync();
                    var buffer = new byte[16384];
                    int n;
                    while ((n = await stream.ReadAsync(buffer)) > 0)
                        Interlocked.Add(ref d.bytes, n);
                    return true;
                }));
                s_Downloads[url] = d;
                return d;
            }
        }

        static Download Find(string bundle)
        {
            lock (s_Downloads) return s_Downloads.TryGetValue(Url(bundle), out Download d) ? d : null;
        }

        /// <summary>Starts (or joins) the bundle's download and waits for its end.</summary>
        public static IEnumerator LoadAssetBundle(string assetBundleName)
        {
            var download = Start(assetBundleName);
            while (!download.task.IsCompleted)
                yield return null;
        }

        public static bool IsAssetBundleDownloaded(string assetBundleName)
        {
            return Find(assetBundleName)?.task.IsCompletedSuccessfully == true;
        }

        public static bool IsDownloaded(string assetBundleName) { return IsAssetBundleDownloaded(assetBundleName); }

        public static int BytesDownloaded(string assetBundleName)
        {
            var download = Find(assetBundleName);
            return download == null ? 0 : Volatile.Read(ref download.bytes);
        }

        /// <summary>Calls onSize with the bundle's Content-Length (from HEAD, else from a GET's headers), 0 if unknown.</summary>
        public static IEnumerator FileSize(string assetBundleName, Action<int> onSize)
        {
            string url = Url(assetBundleName);
            var request = Task.Run(() => Logged(url, async () =>
            {
                using (var head = await s_Http.SendAsync(new HttpRequestMessage(HttpMethod.Head, url)))
                    if (head.IsSuccessStatusCode && head.Content.Headers.ContentLength.HasValue)
                        return head.Content.Headers.ContentLength.Value;
                using var get = await s_Http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead);
                get.EnsureSuccessStatusCode();
                return get.Content.Headers.ContentLength ?? 0;
            }));
            while (!request.IsCompleted)
                yield return null;
            onSize(request.IsCompletedSuccessfully ? (int)request.Result : 0);
        }

        public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type)
        {
            return new LoadAssetOperation(assetBundleName, assetName, type);
        }

        public static AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive)
        {
            return new LoadLevelOperation(assetBundleName, levelName, isAdditive);
        }

        /// <summary>
        /// One blank asset per bundle, name and type: a GameObject (or a component on one) is a
        /// prefab (Host.Prefab), kept out of the scene; anything else is a new instance named after the asset.
        /// </summary>
        internal static Object Placeholder(string bundle, string asset, Type type)
        {
            string key = bundle + "/" + asset + "/" + type.FullName;
            if (s_Assets.TryGetValue(key, out Object found) && found != null) return found;
            Object created;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = Host.Prefab(new GameObject(asset));
                if (bundle.StartsWith("av_")) go.AddComponent<Animator>(); // a character model, as every model prefab, has one
                created = type == typeof(GameObject) ? go : go.GetComponent(type) ?? go.AddComponent(type);
            }
            else
            {
                created = (Object)Activator.CreateInstance(type, true);
                created.name = asset;
            }
            return s_Assets[key] = created;
        }
    }
}
