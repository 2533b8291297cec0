/*
 * Loads Unity AssetBundles by relative path and keeps one cached, reference-counted entry per
 * path. Init must run first: it sets the two base folders that GetAssetBundlePath chooses between
 * and reads the manifest whose dependency lists drive loading. The blocking and the
 * coroutine-based loaders each add a reference to a bundle and to its dependencies, and
 * UnloadAssetBundle walks the same dependency lists to release them. It unloads an entry once its
 * count falls to zero, unless it is kept in memory. Async requests for a path that is already
 * loading join the running coroutine through asyncLoadQueue and the entry's onComplete delegate.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System;

namespace VELNOTIX
{
    public class AssetBundleManager : MonoBehaviour
    {
        /// <summary>
        /// Keyed by the relative path passed to the loaders. An entry can stay here at a count of
        /// zero when it is kept in memory, and during an async load it exists before its bundle is
        /// set.
        /// </summary>
        protected Dictionary<string, BundleObject> bundleCache = new Dictionary<string, BundleObject>();

        /// <summary>
        /// Stays null if the manifest bundle fails to load, and then neither loader follows any
        /// dependencies.
        /// </summary>
        protected AssetBundleManifest manifest = null;

        /// <summary>
        /// Each path is removed again once its dependencies have been revisited, so the set is
        /// empty between top-level calls.
        /// </summary>
        protected HashSet<string> cacheHitWalk = new HashSet<string>();

        /// <summary>
        /// Must be called before any load, because path resolution reads the two base folders and
        /// both loaders read the manifest.
        /// </summary>
        public void Init()
        {
            m_localBundlePath = ResourceManager.GetLocalPath() + "AssetBundles/";
            m_streamingBundlePath = Application.streamingAssetsPath + "/Assets/AssetBundles/";

            LoadAssetBundleManifest();
        }

        private void LoadAssetBundleManifest()
        {
            // The manifest bundle is resolved like any other bundle, so an extracted local copy
            // takes precedence over the streaming-assets one.
            var assetBundle = AssetBundle.LoadFromFile(GetAssetBundlePath("AssetBundles"));
            if (assetBundle != null)
            {
                manifest = assetBundle.LoadAsset("AssetBundleManifest") as AssetBundleManifest;
            }
        }

        protected string m_localBundlePath;
        protected string m_streamingBundlePath;

        /// <summary>
        /// For "ui/main", the local folder plus "ui/main" is returned unless UnneededExtractRes is
        /// set and that file is missing. When the flag is false, the local path comes back even if
        /// no file exists there.
        /// </summary>
        public string GetAssetBundlePath(string assetBundlePath)
        {
            var localPath = m_localBundlePath + assetBundlePath;
            if (ResourceManager.UnneededExtractRes && !File.Exists(localPath))
            {
                return m_streamingBundlePath + assetBundlePath;
            }
            return localPath;
        }

        /// <summary>
        /// Returns null without caching anything when the file is missing. A fresh entry starts at
        /// 0 and leaves at 1, and keepInMemory is set only on entries created by this call.
        /// </summary>
        public BundleObject LoadAssetBundle(string assetbundlePath, bool keepInMemory = false)
        {
            BundleObject bundleObject = null;

            if (!bundleCache.ContainsKey(assetbundlePath))
            {
                var path = GetAssetBundlePath(assetbundlePath);
                if (!File.Exists(path))
                {
                    return null;
                }

                bundleObject = new BundleObject();

                // LoadFromFile can yield null, and the entry is still cached. The async loader
                // later treats such an entry as one that still needs loading.
                var assetbundle = AssetBundle.LoadFromFile(path);

                bundleObject.assetbundle = assetbundle;

                bundleObject.refCount = 0;

                bundleObject.assetbundlePath = assetbundlePath;

                bundleObject.keepInMemory = keepInMemory;

                // The entry is cached before its dependencies are loaded, so a dependency chain
                // that leads back to this path hits the cache instead of recursing without end.
                bundleCache[assetbundlePath] = bundleObject;

                if (manifest != null)
                {

                    var dependencies = manifest.GetAllDependencies(assetbundlePath);
                    foreach (var dependence in dependencies)
                    {
                        if (dependence != assetbundlePath)

                        {
                            // A dependency whose file is missing loads as null and is left out of
                            // the list.
                            var dependenceObj = LoadAssetBundle(dependence, keepInMemory);

                            if (dependenceObj != null) bundleObject.dependBundleObjects.Add(dependenceObj);

                        }
                    }
                }

            }
            else
            {
                bundleObject = bundleCache[assetbundlePath];
                // A cache hit loads each dependency again, so the whole chain gets the references
                // a fresh load gives and UnloadAssetBundle releases. A path already on this walk
                // is only counted, so a cycle ends.
                if (cacheHitWalk.Add(assetbundlePath))
                {
                    foreach (var dependence in bundleObject.dependBundleObjects)
                    {
                        LoadAssetBundle(dependence.assetbundlePath, keepInMemory);
                    }
                    cacheHitWalk.Remove(assetbundlePath);
                }
            }
            // Each call, hit or miss, adds one reference, so loading A twice when it depends on B
            // leaves both A and B at 2.
            bundleObject.refCount++;

   

            return bundleObject;
        }


        /// <summary>
        /// A path is added when its coroutine starts and removed on the completion and failure
        /// paths.
        /// </summary>
        protected HashSet<string> asyncLoadQueue = new HashSet<string>();

        public void LoadAssetBundleAsync(string assetbundlePath, Action<BundleObject> onloadCompleted)
        {
            // When a load of this path is already running, the caller only joins it. When that
            // load completes, the caller's references are added as on a cache hit, dependencies
            // included, and it is called back.
            if (asyncLoadQueue.Contains(assetbundlePath))
            {
                // The indexer finds an entry here because the coroutine creates the cache entry in
                // the same step that queues the path, and it removes the two together.
                bundleCache[assetbundlePath].onComplete += (obj) => onloadCompleted(obj != null ? LoadAssetBundle(assetbundlePath) : null);
                return;
            }

            if (bundleCache.ContainsKey(assetbundlePath))
            {
                var bundleObject = bundleCache[assetbundlePath];
                if (bundleObject.assetbundle != null)
                {
                    // A cache hit references the whole chain, as the blocking load's cache hit
                    // does, which mirrors the cascading decrement in UnloadAssetBundle.
                    onloadCompleted(LoadAssetBundle(assetbundlePath));
                }
                else
                {
                    StartCoroutine(_LoadAssetBundleAsync(assetbundlePath, onloadCompleted));
                }
            }
            else
            {
                StartCoroutine(_LoadAssetBundleAsync(assetbundlePath, onloadCompleted));
            }

        }


        /// <summary>
        /// A fresh entry starts at count 1 with this caller's callback as onComplete, and callers
        /// that join later are appended to that delegate. On success the coroutine waits for every
        /// dependency, then hands the entry to all callbacks. On failure it drops the entry and
        /// passes null.
        /// </summary>
        protected IEnumerator _LoadAssetBundleAsync(string assetbundlePath, Action<BundleObject> onloadCompleted)
        {
            asyncLoadQueue.Add(assetbundlePath);

            BundleObject bundleObject = null;

            if (!bundleCache.ContainsKey(assetbundlePath))
            {
                bundleObject = new BundleObject();
                bundleObject.refCount = 1;
                bundleObject.assetbundlePath = assetbundlePath;
                bundleObject.onComplete = onloadCompleted;
                bundleCache[assetbundlePath] = bundleObject;
            }
            else
            {
                // An entry left without a bundle by a failed blocking load: this caller adds its
                // reference and is called back like the first caller of a fresh entry.
                bundleObject = bundleCache[assetbundlePath];
                bundleObject.refCount++;
                bundleObject.onComplete += onloadCompleted;
            }

            var path = GetAssetBundlePath(assetbundlePath);
            if (!File.Exists(path))
            {

                asyncLoadQueue.Remove(assetbundlePath);
                bundleCache.Remove(assetbundlePath);
                bundleObject.onComplete(null);
                yield break;
            }

            AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(path);

            yield return request;

            // A bundle that does not load ends the request as a missing file does.
            if (request.assetBundle == null)
            {
                Debug.LogError(" Load AssetBundle error:" + assetbundlePath);
                asyncLoadQueue.Remove(assetbundlePath);
                bundleCache.Remove(assetbundlePath);
                bundleObject.onComplete(null);
                yield break;
            }

            if (!request.isDone)
            {
                yield break;
            }

            AssetBundle assetbundle = request.assetBundle;

            // For dependencies ["a", "b", own path], needLoad starts at 3 and the own path takes
            // it to 2. Each dependency callback then lowers it by one, possibly at once within the
            // loop when the dependency is already cached.
            int needLoad = 0;

            bundleObject.assetbundle = assetbundle;

            // As in the blocking load, a missing manifest means no dependencies are followed.
            var dependencies = manifest != null ? manifest.GetAllDependencies(assetbundlePath) : new string[0];
            needLoad = dependencies.Length;
            foreach (var dependence in dependencies)
            {
                if (dependence == assetbundlePath)
                {
                    needLoad--;
                    continue;
                }
                // A failed dependency passes null, so it is not added but still lowers the
                // counter, and the parent completes without it.
                LoadAssetBundleAsync(dependence, (obj) =>
                {
                    if (obj != null) bundleObject.dependBundleObjects.Add(obj);
                    needLoad--;
                });
            }

            // The counter is checked once per frame until every dependency callback has run.
            while (needLoad > 0)
            {
                yield return new WaitForEndOfFrame();
            }

            asyncLoadQueue.Remove(assetbundlePath);

            if (bundleObject.onComplete != null)
            {
                // The delegate is copied and cleared before it is invoked, so each queued callback
                // runs once and the finished entry holds no callbacks.
                Action<BundleObject> completeDelegate = bundleObject.onComplete;
                bundleObject.onComplete = null;
                completeDelegate(bundleObject);
            }
        }


        /// <summary>
        /// Lowers this entry's count and sends one release to each dependency whose count is still
        /// above zero, mirroring the references the loaders added. Unloading A, which depends on B,
        /// with both at 1 takes both to 0 and removes both, unless they are kept in memory and not
        /// forced. Unload(true) also destroys the assets loaded from the bundle. An unknown path
        /// does nothing.
        /// </summary>
        public void UnloadAssetBundle(string assetbundlePath, bool forceUnload = false)
        {

            if (bundleCache.ContainsKey(assetbundlePath))
            {

                bundleCache[assetbundlePath].refCount--;

                var dependentBundleObjects = bundleCache[assetbundlePath].dependBundleObjects;

                foreach (var bundleObj in dependentBundleObjects)
                {
                    if (bundleObj.assetbundlePath != assetbundlePath)
                    {
                        if (bundleObj.refCount > 0)
                        {
                            UnloadAssetBundle(bundleObj.assetbundlePath, forceUnload);
                        }
                    }

                }

                BundleObject targetBundle;
                // The entry is looked up again because the recursive releases above can come back
                // to this path through a dependency cycle and remove it.
                if (bundleCache.TryGetValue(assetbundlePath, out targetBundle))
                {
                    if (forceUnload || !targetBundle.keepInMemory)
                    {
                        if (targetBundle.refCount <= 0)
                        {
                            if (targetBundle.assetbundle)
                            {
                                targetBundle.assetbundle.Unload(true);
                                targetBundle.assetbundle = null;
                            }
                            bundleCache.Remove(assetbundlePath);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// The keys are copied first because each release can remove entries, and a key removed
        /// earlier by a cascade fails ContainsKey and is skipped. An entry still above zero, or one
        /// kept in memory when the call is not forced, stays cached.
        /// </summary>
        public void UnloadAllAssetBundle(bool forceUnload = false)
        {
            string[] keys = new string[bundleCache.Keys.Count];
            bundleCache.Keys.CopyTo(keys, 0);
            foreach (var k in keys)
            {
                UnloadAssetBundle(k, forceUnload);
            }
        }
    }
}
