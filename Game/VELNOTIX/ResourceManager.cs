/*
 * Caches Unity assets loaded either from asset bundles, through an AssetBundleManager child
 * component, or from Resources, keyed by a URI string and counted per key. Bundle assets use the
 * key bundlePath + "#" + assetName and Resources assets use the resource name alone. The public
 * static wrappers lower-case both parts and append ".ab" to bundle paths before calling the
 * private workers, so callers must load and unload with the same names. Each load adds one
 * reference and each unload removes one; at zero the asset or its bundle is released and the key
 * is dropped. Init must run before any bundle call because it creates the bundle manager.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace VELNOTIX
{
public class ResourceManager : VelnoTixSingleton<ResourceManager>
{

    /// <summary>
    /// Maps each URI key to its cached entry; synchronous and asynchronous loads of the same key
    /// share one entry and one reference count.
    /// </summary>
    protected Dictionary<string, AssetObject> assetCache    = new Dictionary<string, AssetObject>();
    /// <summary>
    /// Holds the keys of coroutine loads that have started but not finished; a key is added when
    /// its coroutine starts and removed after its completion callback runs.
    /// </summary>
    protected HashSet<string> asyncLoadQueue                = new HashSet<string>();

    /// <summary>
    /// Created and initialized by Init; every bundle load and unload goes through it.
    /// </summary>
    protected AssetBundleManager assetbundleMgr;

    /// <summary>
    /// Folder name for the current platform, used by GetLocalPath; set in the static constructor
    /// and replaceable through SetPlatformPath.
    /// </summary>
    protected static string platformPath;
    protected static bool m_unneededExtractRes              = false;

    #region [ Property ]
    
    /// <summary>
    /// True on iOS players and in the Windows and macOS editors, as computed in the static
    /// constructor.
    /// </summary>
    public static bool UnneededExtractRes {
				get { return m_unneededExtractRes; }
			}

    #endregion

    #region [ Function ]

    static ResourceManager()
    {
        // Assigned "Android" first, then always overwritten by the branches below, so editors and
        // any unlisted platform end up with "PC".
        platformPath = "Android";
        m_unneededExtractRes = Application.platform == RuntimePlatform.IPhonePlayer
                            || Application.platform == RuntimePlatform.WindowsEditor
                            || Application.platform == RuntimePlatform.OSXEditor;

        if (Application.platform == RuntimePlatform.Android)
        {
            platformPath = "Android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            platformPath = "IOS";
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            platformPath = "OSX";
        }
        else
        {
            platformPath = "PC";
        }
    }

    private void Awake() { }

    private ObjectType GetAssetType<T>() where T : UnityEngine.Object
    {
        return GetAssetType(typeof(T));
    }
    
    /// <summary>
    /// Maps a requested type to the category stored on each entry, which the unload paths use to
    /// skip GameObjects and to unload by category. Texture subclasses such as Texture2D, and also
    /// Sprite, map to Texture. Every other test is an exact type match, so a subclass of Material
    /// gives Other, as does any unlisted type.
    /// </summary>
    private ObjectType GetAssetType(Type assetType)
    {
        if (typeof(GameObject) == assetType)
        {
            return ObjectType.GameObject;
        }
        else if (typeof(Shader) == assetType)
        {
            return ObjectType.Shader;
        }
        else if (typeof(Texture).IsAssignableFrom(assetType) || typeof(Sprite) == assetType)
        {
            return ObjectType.Texture;
        }
        else if (typeof(AudioClip) == assetType)
        {
            return ObjectType.AudioClip;
        }
        else if (typeof(Material) == assetType)
        {
            return ObjectType.Material;
        }
        else if (typeof(Font) == assetType)
        {
            return ObjectType.Font;
        }
        else if (typeof(Mesh) == assetType)
        {
            return ObjectType.Mesh;
        }
        else if (typeof(AnimatorOverrideController) == assetType)
        {
            return ObjectType.AnimatorOverrideController;
        }
        return ObjectType.Other;
    }

    public static string GetPlatformPath()
    {
        return platformPath;
    }
    
    public static void SetPlatformPath(string platformPath)
    {
        ResourceManager.platformPath = platformPath;
    }

    /// <summary>
    /// On Android with platformPath "Android" this yields persistentDataPath + "/Android/";
    /// elsewhere it goes one level above the data folder into an Asset folder, e.g. dataPath +
    /// "/../Asset/PC/". The result always ends with a slash.
    /// </summary>
    public static string GetLocalPath()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return Application.persistentDataPath + "/" + platformPath + "/";
        }
        return Application.dataPath + "/../Asset/" + platformPath + "/";
    }

    /// <summary>
    /// Loads the bundle synchronously to list its asset names; returns an empty array rather than
    /// null when the bundle or its AssetBundle is missing.
    /// </summary>
    private string[] _GetAllAssetsNameInAB(string assetbundlePath)
    {
        string[] result = null;
        BundleObject bundleObject = assetbundleMgr.LoadAssetBundle(assetbundlePath);
        if (bundleObject != null && bundleObject.assetbundle != null)
        {
            result = bundleObject.assetbundle.GetAllAssetNames();
        }
        else 
        {
            result = new string[]{};
        }
        return result;
    }

    private T _LoadAssetObject<T>(string assetbundlePath, string assetName, bool keepInMemory) where T : UnityEngine.Object
    {
        return _LoadAssetObject(typeof(T), assetbundlePath, assetName, keepInMemory) as T;
    }

    /// <summary>
    /// On a cache miss this creates the entry, loads the bundle synchronously and loads the asset
    /// from it; on a hit it reuses the entry. Either way one reference is added, so the first load
    /// of "ui/main.ab#button" leaves refCount at 1 and a second leaves 2.
    /// </summary>
    private UnityEngine.Object _LoadAssetObject(Type assetType, string assetbundlePath, string assetName, bool keepInMemory)
    {
        string uri = assetbundlePath + "#" + assetName;
        AssetObject assetObject = null;
        if (!assetCache.TryGetValue(uri, out assetObject))
        {
            // The entry is cached before the bundle is loaded, so later calls with this key reuse
            // this entry instead of loading again.
            assetCache[uri] = assetObject = new AssetObject();
            assetObject.assetbundlePath = assetbundlePath;
            assetObject.assetName       = assetName;
            assetObject.assetType       = AssetType.AssetBundle;
            assetObject.keepInMemory    = keepInMemory;

            BundleObject bundleObject = assetbundleMgr.LoadAssetBundle(assetbundlePath);
            if (bundleObject != null)
            {
                AssetBundle assetbundle     = bundleObject.assetbundle;

                // 加载资源
                if (assetbundle != null)
                {
                    assetObject.assetbundle = assetbundle;
                    assetObject.obj     = assetbundle.LoadAsset(assetName, assetType);
                    assetObject.objectType = GetAssetType(assetType);
                    // Reset to 0 so the increment below makes this first caller's reference the
                    // only one.
                    assetObject.refCount = 0;
                }
            }

            assetObject.assetUri = uri;
        }

        if (assetObject != null)
        {
            assetObject.refCount ++;
            return assetObject.obj;
        }
        return null;
    }
    
    private void _LoadAssetObjectAsync<T>(string assetbundlePath, string assetName,
                            Action<float> progress, Action<T> onloadCompleted,
                            bool keepInMemory
                        ) where T : UnityEngine.Object
    {
        _LoadAssetObjectAsync(typeof(T), assetbundlePath, assetName, progress, (obj) => {
            onloadCompleted(obj as T);
        }, keepInMemory);
    }

    /// <summary>
    /// On a cache hit with a loaded object, this completes at once with progress 1. Otherwise the
    /// bundle is loaded asynchronously and the asset is loaded in a coroutine. If the bundle or its
    /// AssetBundle is null, the callback receives null and no reference is added.
    /// </summary>
    private void _LoadAssetObjectAsync(Type assetType, string assetbundlePath, string assetName,
                            Action<float> progress, Action<UnityEngine.Object> onloadCompleted,
                            bool keepInMemory)
    {
        string uri      = assetbundlePath + "#" + assetName;
        AssetObject assetObject = null;
        if (assetCache.TryGetValue(uri, out assetObject))
        {
            // A hit adds this request's reference here; while obj is still null, the coroutine
            // adds it.
            if (assetObject.obj)
            {
                assetObject.refCount ++;
                if (progress != null)
                {
                    progress(1f);
                }
                onloadCompleted(assetObject.obj);
            }
            else
            {
                assetbundleMgr.LoadAssetBundleAsync(assetbundlePath, (bundleObject) => {
                    if (bundleObject != null && bundleObject.assetbundle != null)
                    {
                        StartCoroutine(__LoadAssetObjectAsync(assetType, 
                                                    bundleObject.assetbundle, assetbundlePath, assetName, 
                                                    progress, onloadCompleted, keepInMemory
                                    ));
                    }
                    else
                    {
                        onloadCompleted(null);
                    }
                });
            }
        }
        else
        {
            assetbundleMgr.LoadAssetBundleAsync(assetbundlePath, (bundleObject) => {
                if (bundleObject != null && bundleObject.assetbundle != null)
                {
                    StartCoroutine(__LoadAssetObjectAsync(assetType, 
                                                bundleObject.assetbundle, assetbundlePath, assetName, 
                                                progress, onloadCompleted, keepInMemory
                                ));
                }
                else
                {
                    onloadCompleted(null);
                }
            });
        }
    }

    /// <summary>
    /// Creates the entry with one reference, or adds one to an existing entry. It then polls the
    /// request once per end of frame, reporting progress after each wait, and stores the object
    /// before calling back. No progress is reported before the first frame passes.
    /// </summary>
    private IEnumerator __LoadAssetObjectAsync(Type assetType, AssetBundle assetbundle, string assetbundlePath, string assetName, 
                                            Action<float> progress, Action<UnityEngine.Object> onloadCompleted, bool keepInMemory)
    {
        string uri      = assetbundlePath + "#" + assetName;
        asyncLoadQueue.Add(uri);
        AssetObject assetObject = null;
        if (!assetCache.TryGetValue(uri, out assetObject))
        {
            assetCache[uri] = assetObject = new AssetObject();
            assetObject.assetUri          = uri;
            assetObject.assetbundlePath   = assetbundlePath;
            assetObject.assetName         = assetName;
            assetObject.assetType         = AssetType.AssetBundle;
            assetObject.refCount          = 1;
            assetObject.keepInMemory      = keepInMemory;
            assetObject.objectType        = GetAssetType(assetType);
        }
        else
        {
            assetObject.refCount ++;
        }
        
        // The reference is taken before this request starts, so the entry exists with a null obj
        // while loading; another async request for the same key sees that and starts its own
        // coroutine.
        AssetBundleRequest request = assetbundle.LoadAssetAsync(assetName, assetType);
        while (!request.isDone)
        {
            yield return new WaitForEndOfFrame();
            if (progress != null)
            {
                progress(request.progress);
            }
        }

        if (request.isDone)
        {
            UnityEngine.Object obj  = request.asset;
            // The bundle is stored with the object so the entry records which AssetBundle it came
            // from.
            assetObject.assetbundle = assetbundle;
            assetObject.obj         = obj;
            // The callback runs before the key leaves asyncLoadQueue.
            onloadCompleted(obj);
            asyncLoadQueue.Remove(uri);
        }
    }

    private T _LoadAssetObject<T>(string resouceName, bool keepInMemory) where T : UnityEngine.Object
    {
        return _LoadAssetObject(typeof(T), resouceName, keepInMemory) as T;
    }

    /// <summary>
    /// The key is just the resource name and assetbundlePath is left empty; the bulk unloaders use
    /// that empty path to route an entry to the Resources unload instead of the bundle unload.
    /// </summary>
    private UnityEngine.Object _LoadAssetObject(Type assetType, string resouceName, bool keepInMemory)
    {
        string uri      = resouceName;
        AssetObject assetObject = null;
        if (!assetCache.TryGetValue(uri, out assetObject))
        {
            assetCache[uri] = assetObject = new AssetObject();
            assetObject.assetType = AssetType.Resource;
            assetObject.assetName = resouceName;
            assetObject.assetbundle  = null;
            assetObject.assetbundlePath  = "";
            // Loaded with assetType, so Resources returns the object of that type at that path.
            assetObject.obj = Resources.Load(resouceName, assetType);
            assetObject.refCount = 0;
            assetObject.objectType = GetAssetType(assetType);
            assetObject.keepInMemory = keepInMemory;
            assetObject.assetUri = uri;
        }

        assetObject.refCount ++;
        return assetObject.obj;
    }

    private void _LoadAssetObjectAsync<T>(string resouceName, Action<float> progress, Action<T> onloadCompleted, bool keepInMemory) where T : UnityEngine.Object
    {
        _LoadAssetObjectAsync(typeof(T), resouceName, progress, (obj) => {
            onloadCompleted(obj as T);
        }, keepInMemory);
    }
    
    /// <summary>
    /// Unlike the bundle path, a cache hit takes its reference here before checking obj, so the
    /// coroutine given an existing entry adds none itself.
    /// </summary>
    private void _LoadAssetObjectAsync(Type assetType, string resouceName, Action<float> progress, Action<UnityEngine.Object> onloadCompleted, bool keepInMemory)
    {
        string uri = resouceName;
        AssetObject assetObject = null;
        if (assetCache.TryGetValue(uri, out assetObject))
        {
            assetObject.refCount ++;

            if (assetObject.obj != null)
            {
                if (progress != null)
                {
                    progress(1f);
                }
                onloadCompleted(assetObject.obj);
            }
            else
            {
                StartCoroutine(__LoadAssetObjectAsync(assetType, uri, assetObject, progress, onloadCompleted, keepInMemory));
            }
        }
        else
        {
            StartCoroutine(__LoadAssetObjectAsync(assetType, uri, null, progress, onloadCompleted, keepInMemory));
        }
    }

    /// <summary>
    /// When existAssetObj is null, a new entry is cached with refCount 1 for this request; an
    /// existing entry keeps its count.
    /// </summary>
    private IEnumerator __LoadAssetObjectAsync(Type assetType, string resouceName, AssetObject existAssetObj, Action<float> progress, Action<UnityEngine.Object> onloadCompleted, bool keepInMemory)
    {
        asyncLoadQueue.Add(resouceName);
        if (existAssetObj == null)
        {
            assetCache[resouceName] = existAssetObj = new AssetObject();
            existAssetObj.assetType = AssetType.Resource;
            existAssetObj.assetName = resouceName;
            existAssetObj.assetbundle  = null;
            existAssetObj.assetbundlePath  = "";
            existAssetObj.refCount = 1;
            existAssetObj.objectType = GetAssetType(assetType);
            existAssetObj.keepInMemory = keepInMemory;
            existAssetObj.assetUri = resouceName;

        }
        ResourceRequest loadRequest = Resources.LoadAsync(resouceName, assetType);

        if (progress != null)
        {
            // Reported once before the request is awaited and once more when it is done.
            progress(loadRequest.progress);
        }
        // Yielding the request suspends the coroutine until Unity finishes the load.
        yield return loadRequest;
            
        if (loadRequest.isDone)
        {
            if (progress != null)
            {
                progress(loadRequest.progress);
            }
            existAssetObj.obj = loadRequest.asset;
            onloadCompleted(loadRequest.asset);
            asyncLoadQueue.Remove(resouceName);
        }

    }

    /// <summary>
    /// Removes one reference from a Resources entry; at zero or below, the asset is released and
    /// the key removed. A name not in the cache is ignored.
    /// </summary>
    private void _UnloadAssetObject(string resouceName)
    {
        string uri      = resouceName;
        if (assetCache.ContainsKey(uri))
        {
            assetCache[uri].refCount --;

            if (assetCache[uri].refCount <= 0)
            {
                // 强制引用计数为0的资源释放
                if (assetCache[uri].objectType != ObjectType.GameObject)
                {
                    Resources.UnloadAsset(assetCache[uri].obj);
                }
                assetCache.Remove(uri);
            }
        }
    }

    /// <summary>
    /// When this asset's count reaches zero, its whole bundle path is passed to the bundle manager
    /// for unloading, then the entry's object is cleared and the key removed.
    /// </summary>
    private void _UnloadAssetObject(string assetbundlePath, string assetName)
    {
        // assetbundlePath有后缀“.ab”
        string uri      = assetbundlePath + "#" + assetName;
        if (assetCache.ContainsKey(uri))
        {
            assetCache[uri].refCount --;

            if (assetCache[uri].refCount <= 0)
            {
                assetbundleMgr.UnloadAssetBundle(assetbundlePath);
                assetCache[uri].obj = null;
                assetCache.Remove(uri);
            }
        }
    }

    /// <summary>
    /// Entries are collected first and unloaded afterwards because unloading removes keys, which
    /// cannot happen while the dictionary is enumerated. An entry is added once per reference, so
    /// one with refCount 3 is unloaded three times, reaching 0 and leaving the cache; keepInMemory
    /// entries and entries at 0 are left as they are.
    /// </summary>
    private void _UnloadAllAssetObject()
    {
        List<AssetObject> removeList = new List<AssetObject>();
        foreach (var pair in assetCache)
        {
            if (!pair.Value.keepInMemory)
            {
                for (int i = 0; i < pair.Value.refCount; i ++)
                {
                    removeList.Add(pair.Value);
                }
            }
        }

        foreach (var assetObj in removeList)
        {
            if (string.IsNullOrEmpty(assetObj.assetbundlePath))
            {
                _UnloadAssetObject(assetObj.assetName);
            }
            else
            {
                _UnloadAssetObject(assetObj.assetbundlePath, assetObj.assetName);
            }
                
        }
    }

    /// <summary>
    /// Works like _UnloadAllAssetObject but only on entries whose category matches objectType, e.g.
    /// ObjectType.Texture releases textures and sprites only.
    /// </summary>
    private void _UnloadAssetObjectType(ObjectType objectType)
    {
        List<AssetObject> removeList = new List<AssetObject>();
        foreach (var pair in assetCache)
        {
            if (!pair.Value.keepInMemory && pair.Value.objectType == objectType)
            {
                for (int i = 0; i < pair.Value.refCount; i ++)
                {
                    removeList.Add(pair.Value);
                }
            }
        }

        foreach (var assetObj in removeList)
        {
            if (string.IsNullOrEmpty(assetObj.assetbundlePath))
            {
                _UnloadAssetObject(assetObj.assetName);
            }
            else
            {
                _UnloadAssetObject(assetObj.assetbundlePath, assetObj.assetName);
            }
        }
    }

    #endregion

    #region [ VelnoTixInterface ]

        /// <summary>
        /// Creates a child GameObject under the singleton, adds the AssetBundleManager and
        /// initializes it; until this runs, assetbundleMgr is null for every bundle call.
        /// </summary>
        public void Init()
        {
            GameObject abm = new GameObject("AssetBundleManager");
            abm.transform.SetParent(VelnoTixSingleton<ResourceManager>.Ins.transform);
            VelnoTixSingleton<ResourceManager>.Ins.assetbundleMgr = abm.AddComponent<AssetBundleManager>();
            VelnoTixSingleton<ResourceManager>.Ins.assetbundleMgr.Init();
        }


        public static string[] GetAllAssetsNameInAB(string assetbundlePath)
        {
            if (VelnoTixSingleton<ResourceManager>.Ins != null && assetbundlePath != null)
            {
                // Names are lower-cased and given ".ab" here, so callers pass the bundle path
                // without extension, e.g. "UI/Main" becomes "ui/main.ab".
                return VelnoTixSingleton<ResourceManager>.Ins._GetAllAssetsNameInAB(assetbundlePath.ToLower() + ".ab");
            }
            return new string[]{};
        }

        /// <summary>
        /// Goes straight to the bundle manager, so the bundle gets no entry in assetCache and no
        /// reference count here.
        /// </summary>
        public static BundleObject LoadAssetBundle(string assetbundlePath, bool keepInMemory = false)
        {
            if (VelnoTixSingleton<ResourceManager>.Ins != null && assetbundlePath != null)
            {
                return VelnoTixSingleton<ResourceManager>.Ins.assetbundleMgr.LoadAssetBundle(assetbundlePath.ToLower() + ".ab", keepInMemory);
            }
            return null;
        }

        public static void LoadAssetBundleAsync(string assetbundlePath, Action<BundleObject> onloadCompleted)
        {
            if (VelnoTixSingleton<ResourceManager>.Ins != null && assetbundlePath != null)
            {
                VelnoTixSingleton<ResourceManager>.Ins.assetbundleMgr.LoadAssetBundleAsync(assetbundlePath.ToLower() + ".ab", onloadCompleted);
            }
        }

        /// <summary>
        /// Returns null when the singleton or either name is null, or when the cached object is not
        /// a T.
        /// </summary>
        public static T LoadAssetObject<T>(string assetbundlePath, string assetName, bool keepInMemory = false) where T : UnityEngine.Object
        {
            if (VelnoTixSingleton<ResourceManager>.Ins != null && assetbundlePath != null && assetName != null)
            {
                return VelnoTixSingleton<ResourceManager>.Ins._LoadAssetObject(typeof(T), assetbundlePath.ToLower() + ".ab", assetName.ToLower(), keepInMemory) as T;
            }
            return null;
        }

        public static UnityEngine.Object LoadAssetObject(Type assetType, string assetbundlePath, string assetName, bool keepInMemory = false)
        {
            if (VelnoTixSingleton<ResourceManager>.Ins != null && assetbundlePath != null && assetName != null)
            {
                return VelnoTixSingleton<ResourceManager>.Ins._LoadAssetObject(assetType, assetbundlePath.ToLower() + ".ab", assetName.ToLower(), keepInMemory);
            }
            return null;
        }

        /// <summary>
        /// The resource name is lower-cased before Resources.Load, so "Prefabs/Hero" is looked up
        /// and cached as "prefabs/hero".
        /// </summary>
        public static T LoadAssetObject<T>(string resouceName, bool keepInMemory = false) where T : UnityEngine.Object
        {
            if (VelnoTixSingleton<ResourceManager>.Ins != null && resouceName != null)
            {
                return VelnoTixSingleton<ResourceManager>.Ins._LoadAssetObject<T>(resouceName.ToLower(), keepInMemory);
            }
            return null;
        }

        public static UnityEngine.Object LoadAssetObject(Type assetType, string resouceName, bool keepInMemory = false)
        {
            if (VelnoTixSingleton<ResourceManager>.Ins != null && resouceName != null)
            {
                return VelnoTixSingleton<ResourceManager>.Ins._LoadAssetObject(assetType, resouceName.ToLower(), keepInMemory);
            }
            return null;
        }

        /// <summary>
        /// When the singleton or the name is null, neither callback is invoked.
        /// </summary>
        public static void LoadAssetObjectAsync<T>(string resouceName, Action<float> progress, Action<T> completed, bool keepInMemory = false) where T : UnityEngine.Object
        {
            if (VelnoTixSingleton<ResourceManager>.Ins != null && resouceName != null)
            {
                VelnoTixSingleton<ResourceManager>.Ins._LoadAssetObjectAsync<T>(resouceName.ToLower(), progress, completed, keepInMemory);
            }
        }

        public static void LoadAssetObjectAsync(Type assetType, string resouceName, Action<float> progress, Action<UnityEngine.Object> completed, bool keepInMemory = false)
        {
            if (VelnoTixSingleton<ResourceManager>.Ins != null && resouceName != null)
            {
                VelnoTixSingleton<ResourceManager>.Ins._LoadAssetObjectAsync(assetType, resouceName.ToLower(), progress, completed, keepInMemory);
            }
        }

        public static void LoadAssetObjectAsync<T>(string assetbundlePath, string assetName, Action<float> progress, Action<T> completed, bool keepInMemory = false) where T : UnityEngine.Object
        {
            if (VelnoTixSingleton<ResourceManager>.Ins != null && assetbundlePath != null && assetName != null)
            {
                VelnoTixSingleton<ResourceManager>.Ins._LoadAssetObjectAsync<T>(assetbundlePath.ToLower() + ".ab", assetName.ToLower(), progress, completed, keepInMemory);
            }
        }

        public static void LoadAssetObjectAsync(Type assetType, string assetbundlePath, string assetName, Action<float> progress, Action<UnityEngine.Object> completed, bool keepInMemory = false)
        {
            if (VelnoTixSingleton<ResourceManager>.Ins != null && assetbundlePath != null && assetName != null)
            {
                VelnoTixSingleton<ResourceManager>.Ins._LoadAssetObjectAsync(assetType, assetbundlePath.ToLower() + ".ab", assetName.ToLower(), progress, completed, keepInMemory);
            }
        }

        /// <summary>
        /// Takes the same bundle path and asset name as the load, without ".ab", so the built key
        /// matches the cached one.
        /// </summary>
        public static void UnloadAssetObject(string assetbundlePath, string assetName)
        {
            if (VelnoTixSingleton<ResourceManager>.Ins != null)
            {
                VelnoTixSingleton<ResourceManager>.Ins._UnloadAssetObject(assetbundlePath.ToLower() + ".ab", assetName.ToLower());
            }
        }

        public static void UnloadAssetObject(string resouceName)
        {
            if (VelnoTixSingleton<ResourceManager>.Ins != null)
            {
                VelnoTixSingleton<ResourceManager>.Ins._UnloadAssetObject(resouceName.ToLower());
            }
        }

        /// <summary>
        /// Releases every cached asset not marked keepInMemory, then calls
        /// NetFilesManager.UnloadAllResources even when the singleton is missing.
        /// </summary>
        public static void UnloadAllAssetObject()
        {
            if (VelnoTixSingleton<ResourceManager>.Ins != null)
            {
                VelnoTixSingleton<ResourceManager>.Ins._UnloadAllAssetObject();
            }

            NetFilesManager.UnloadAllResources();
        }

        public static void UnloadAssetObjectType(ObjectType objectType)
        {
            if (VelnoTixSingleton<ResourceManager>.Ins != null)
            {
                VelnoTixSingleton<ResourceManager>.Ins._UnloadAssetObjectType(objectType);
            }
        }

        /// <summary>
        /// Frees assets no longer referenced by any object, including GameObjects the unload paths
        /// only dropped from the cache, then forces a managed garbage collection.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }

    #endregion

}
}
