/*
 * Drives the app's startup as one chain of callbacks on an object that survives scene loads. Awake
 * shows a startup UI and starts loading the config file. The config callback then creates the
 * managers, loads the local language and starts the resource download. Download events are
 * forwarded to the UILoadRes instance while it exists. When the download finishes, the network
 * language file is loaded and the startup UIs are removed. Module assemblies named in a JSON list
 * are then loaded and recorded in a static name map. Finally their types are handed to the public
 * static StartUp method of ModulePluginManager in the GamePublic assembly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using VELNOTIX;

public class Main : MonoBehaviour
{
    public GameObject FpsCounterPrefab;
    /// <summary>
    /// Instance created by LoadUIInitialize and destroyed by RemoveUIInitialize after the download
    /// ends; stays null if the prefab failed to load.
    /// </summary>
    GameObject m_uiInitialize = null;
    /// <summary>
    /// Maps a module name to its loaded assembly; cleared and refilled by LoadAllModulePlugin_Rel
    /// and read through GetAssembly, with a later duplicate name overwriting an earlier one.
    /// </summary>
    static Dictionary <string, Assembly> s_assemblyMap = new Dictionary<string, Assembly>();
    void Awake()
    {
		// Keeps this object alive across scene loads, so the coroutines it runs and the callbacks
		// it registered keep working.
		DontDestroyOnLoad (this.gameObject);
        VelnoTixSingleton<AF.AppsFlyerManager>.GenerateObject("AppsFlyerTrackerCallbacks");
        LoadUIInitialize();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Everything after this point in the startup chain waits for the coroutine to call
        // OnConfigLoadFinish.
        StartCoroutine(VELNOTIX.SESingleton<VELNOTIX.ConfigManager>.Ins.LoadConfigFile("Config.txt", OnConfigLoadFinish));

        Application.targetFrameRate = -1;
        // A stored theTargetFrameRate preference wins; without one, an Android or iPhone build
        // gets 30 and any other platform gets 60.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            Application.targetFrameRate = PlayerPrefs.GetInt("theTargetFrameRate", 30);
        }
        else
        {
            Application.targetFrameRate = PlayerPrefs.GetInt("theTargetFrameRate", 60);
        }
        VELNOTIX.SESingleton<SpringBoneSetupUtils>.Ins.RegistMessage();
    }

    void LoadUIInitialize()
    {
        GameObject prefab = Resources.Load<GameObject>("UI/UIInitialize");
        if (prefab)
        {
            m_uiInitialize = Instantiate(prefab);
        }
        else
        {
            Debug.LogError("Load UIInitialize Failed!");
        }
    }

    void RemoveUIInitialize()
    {
        if (m_uiInitialize)
        {
            Destroy(m_uiInitialize);
            m_uiInitialize = null;
        }
    }

    /// <summary>
    /// LanguageManager is created before LoadLanguage_Local is called on it; LanguageText
    /// components that woke earlier keep their authored text.
    /// </summary>
    void OnConfigLoadFinish(bool success)
    {
        VelnoTixSingleton<VELNOTIX.ServerManager>.GenerateObject("ServerManager");
        VelnoTixSingleton<VELNOTIX.LanguageManager>.GenerateObject("LanguageManager");
        LanguageProperty language = new LanguageProperty();
        VelnoTixSingleton<VELNOTIX.LanguageManager>.Ins.LoadLanguage_Local(language.GetLanguage());
        VelnoTixSingleton<VELNOTIX.ResourceManager>.GenerateObject("ResourceManager");
        // Only IPhonePlayer maps to "IOS"; every other platform, including editor and desktop,
        // uses "Android". This path is set before the download starts in InitResLoader.
        VELNOTIX.ResourceManager.SetPlatformPath(Application.platform == RuntimePlatform.IPhonePlayer ? "IOS" : "Android");
		VELNOTIX.NetFilesManager.UpdateNetFilesPath();
		VelnoTixSingleton<ARManager>.GenerateObject ("ARManager");
        InitReporter();
        InitResLoader();
    }

    void InitReporter()
    {
        bool openReporter = VELNOTIX.SESingleton<VELNOTIX.ConfigManager>.Ins.GetJsonBoolean("OpenReporter");
        if (openReporter)
        {
            GameObject prefab = Resources.Load<GameObject>("Prefabs/Reporter");
            if (prefab)
            {
                GameObject go = Instantiate(prefab);
                // Renaming drops the "(Clone)" suffix Unity adds to instantiated objects.
                go.name = prefab.name;
            }
        }
    }

    void InitResLoader()
    {
        // All five DownloadManager callbacks are assigned before StartUpDownload calls Startup.
        UILoadRes.Cache();
        VelnoTixSingleton<VELNOTIX.DownloadManager>.GenerateObject("DownloadManager");
        VelnoTixSingleton<VELNOTIX.DownloadManager>.Ins.setUITypeCallback = SetUIResLoadUIType;
        VelnoTixSingleton<VELNOTIX.DownloadManager>.Ins.totalProgressCallback = ResProgress;
        VelnoTixSingleton<VELNOTIX.DownloadManager>.Ins.finishCallback = ResDownLoadFinish;
        VelnoTixSingleton<VELNOTIX.DownloadManager>.Ins.fileProgressCallback = FileProgress;
        VelnoTixSingleton<VELNOTIX.DownloadManager>.Ins.systemNotifyCallback = SystemNotifyCallback;

        StartUpDownload();
    }
    void StartUpDownload()
    {
        VelnoTixSingleton<VELNOTIX.DownloadManager>.Ins.Startup(VELNOTIX.ResourceManager.GetLocalPath(), true);
    }

    /// <summary>
    /// This and the next three handlers only forward to UILoadRes.Ins and do nothing once
    /// UILoadRes.Remove has run or it was never created.
    /// </summary>
    void SystemNotifyCallback(string info, string cancelBtnName, string sureBtnName, Action<bool> callback)
    {
        UILoadRes uiLoadRes = UILoadRes.Ins;
        if (uiLoadRes)
        {
            uiLoadRes.SetSystemNotify(info,cancelBtnName, sureBtnName,callback);
        }
    }

    void FileProgress(float progress, VELNOTIX.ResInfo resInfo)
    {
        UILoadRes uiLoadRes = UILoadRes.Ins;
        if (uiLoadRes)
        {
            uiLoadRes.ShowUI(resInfo.Name,resInfo.Name, progress);
        }

    }

    void ResProgress(int downloadedBytes, int totalBytes, float speed)
    {
        UILoadRes uiLoadRes = UILoadRes.Ins;
        if (uiLoadRes)
        {
            uiLoadRes.SetTotalProgress(downloadedBytes, totalBytes, speed);
        }
    }

    void SetUIResLoadUIType(int theUIType,Action callBack,string sizeMB)
    {
        UILoadRes uiLoadRes = UILoadRes.Ins;
        if (uiLoadRes)
        {
            uiLoadRes.SetUILoadResUIType(theUIType, callBack, sizeMB);
        }
    }

    /// <summary>
    /// If the network language config fails to load, the chain stops here: the loading UIs stay up
    /// and no modules are loaded.
    /// </summary>
    void ResDownLoadFinish(GameObject go)
    {
        Destroy(go);
        VelnoTixSingleton<VELNOTIX.ResourceManager>.Ins.Init();
		byte[] buffer = VELNOTIX.NetFilesManager.LoadNetFileData("Language/LanguageConfig.bytes", VELNOTIX.NetFilesLoadType.Decrypt);
		if (!VelnoTixSingleton<VELNOTIX.LanguageManager> .Ins.LoadLanguage_Net(buffer)) {
			Debug.LogError ("语言配置文件读取失败");
			return;
		}
        StartCoroutine(WaitForLoadGame());
    }

    /// <summary>
    /// Waits one frame before removing both loading UIs and loading the modules.
    /// </summary>
    IEnumerator WaitForLoadGame()
    {
        yield return null;
        UILoadRes.Remove();
        RemoveUIInitialize();
        StartLoadPlugins();
    }

    /// <summary>
    /// Returns null for a null name, for an unknown name, or before LoadAllModulePlugin_Rel has
    /// filled the map.
    /// </summary>
    public static Assembly GetAssembly(string assemblyName)
    {
        Assembly assembly = null;
        if (assemblyName != null)
        {
            s_assemblyMap.TryGetValue(assemblyName, out assembly);
        }
        return assembly;
    }
    /// <summary>
    /// Any module that fails to load makes this return null for the whole list, while names already
    /// added to s_assemblyMap stay in it.
    /// </summary>
    private Dictionary<VELNOTIX.ModulePluginInfo, Assembly> LoadAllModulePlugin_Rel()
	{
        s_assemblyMap.Clear();
        Debug.Log("读取网络模块配置文件");
        VELNOTIX.ModulePluginSerializable modulesPlugin = new VELNOTIX.ModulePluginSerializable();
        byte[] data = VELNOTIX.NetFilesManager.LoadNetFileData("Configs/ModulePluginSerializable.json", VELNOTIX.NetFilesLoadType.Raw);
        modulesPlugin.Deserialize(data);
		Dictionary<VELNOTIX.ModulePluginInfo, Assembly> pluginInfoToAssemblyDic = new Dictionary<VELNOTIX.ModulePluginInfo, Assembly>();
        foreach (var pluginInfo in modulesPlugin.m_lstPluginInfo)
        {
            Assembly assembly = LoadModulePlugin_Rel(pluginInfo.m_path, pluginInfo.m_name, pluginInfo.m_version, pluginInfo.m_isObject);
            if (assembly == null)
            {
                Debug.LogError("LoadModulePlugin 出错[" + pluginInfo.m_path + "][" + pluginInfo.m_name + "]");
                return null;
			}
			pluginInfoToAssemblyDic [pluginInfo] = assembly;
            s_assemblyMap[pluginInfo.m_name] = assembly;
        }

		return pluginInfoToAssemblyDic;
	}

	/// <summary>
	/// Reads the module's bytes from a TextAsset, lets DecryptData rewrite the array through ref,
	/// and loads the result as an assembly; returns null if the asset is missing or DecryptData
	/// reports failure.
	/// </summary>
	private Assembly LoadModulePlugin_Rel(string resPath, string moduleName, string moduleVersion, bool isObject)
	{
		Debug.Log("加载网络模块:[" + resPath + "][" + moduleName + "]");
		TextAsset asset = VELNOTIX.ResourceManager.LoadAssetObject<TextAsset>(resPath, moduleName);

		if (asset == null)
		{
			Debug.LogError("模块资源不存在：" + resPath);
			return null;
		}

		byte[] data = asset.bytes;
		if (VELNOTIX.CryptoUtils.DecryptData(ref data))
        {
            Debug.LogFormat("模块{0}解密成功", moduleName);
        }
        else
        {
            Debug.LogErrorFormat("模块{0}解密失败", moduleName);
            return null;
        }
        Assembly assembly = Assembly.Load(data);
        if (assembly == null)
        {
            Debug.LogError("模块反射加载失败：" + moduleName);
            return null;
        }

        return assembly;
    }

	/// <summary>
	/// Non-object entries map to null. Type.GetType with a bare name searches only the calling
	/// assembly and mscorlib, so a type not found there also maps to null.
	/// </summary>
	private Dictionary<VELNOTIX.ModulePluginInfo,Type> LoadAllModulePlugin_Dev()
	{
		var moduleDevelop = new ModuleDevelop();
		var pluginInfoToTypeDic = new Dictionary<VELNOTIX.ModulePluginInfo,Type> ();
		foreach (VELNOTIX.ModulePluginInfo pluginInfo in moduleDevelop.GetPluginInfos())
		{
			Debug.Log("加载本地模块:[" + pluginInfo.m_name + "]");
			Type type = null;
			if(pluginInfo.m_isObject)
				type = Type.GetType(pluginInfo.m_name);
			pluginInfoToTypeDic [pluginInfo] = type;
		}

		return pluginInfoToTypeDic;
	}

    /// <summary>
    /// If no module is named GamePublic, or its assembly has no ModulePluginManager type, StartUp
    /// is never invoked.
    /// </summary>
    void StartLoadPlugins()
    {
		//正常流程 LoadAllModulePlugin_Rel
		var pluginInfoToAssemblyDic = this.LoadAllModulePlugin_Rel();
        if (pluginInfoToAssemblyDic != null )
		{
			Dictionary<VELNOTIX.ModulePluginInfo,Type> pluginInfoToTypeDic = new Dictionary<VELNOTIX.ModulePluginInfo,Type>();
			Type pluginManagerType = null;
			foreach(var item in pluginInfoToAssemblyDic)
			{
				VELNOTIX.ModulePluginInfo pluginInfo = item.Key;
				// Each object module's type is looked up by its own name inside its own assembly;
				// GetType yields null if absent.
				pluginInfoToTypeDic [pluginInfo] = pluginInfo.m_isObject ? item.Value.GetType(pluginInfo.m_name) : null;
                if (pluginInfo.m_name.Equals("GamePublic"))
                {
                    pluginManagerType = item.Value.GetType("ModulePluginManager");
                }
			}

            if (pluginManagerType != null) {
                pluginManagerType.GetMethod("StartUp", BindingFlags.Static | BindingFlags.Public).Invoke(null, new object[] { pluginInfoToTypeDic });
            }
		}
    }

}
