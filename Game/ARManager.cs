using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using DG.Tweening;
using AOT;
using VELNOTIX;
using EasyAR;

public class ARManager : VelnoTixSingleton<ARManager>
{
    GameObject easyAr = null;
    CameraDeviceBaseBehaviour device = null;
    ARCameraBaseBehaviour camerabase = null;
    ImageTrackerBehaviour tracker = null;

    Camera      renderCamera;
    GameObject  mainCamera;
    RenderTexture renderTexture = null;

    bool initialized = false;

    public static string arTargetName = string.Empty;

	void Awake () {
        mainCamera = GameObject.Find("Main Camera");
        SEMessenger.AddListener("Init_AR", InitAR);
        SEMessenger<int, Action<Transform, Transform>, Action, RawImage>.AddListener("Start_AR", StartAR);
        SEMessenger.AddListener("Close_AR", CloseAR);
	}
	
    public void InitAR()
    {
        if (easyAr != null)
        {
            return;
        }
        arTargetName = "arTarget";
        ResourceManager.LoadAssetObjectAsync<GameObject>("UI/UIAR_main", null, (prefabARmain) =>
        {
            easyAr = Instantiate(prefabARmain, Vector3.zero, Quaternion.identity);
            device = easyAr.transform.FindChild("CameraDevice").GetComponent<CameraDeviceBehaviour>();
            device.CaptureWhenStart = false;
            camerabase = easyAr.transform.FindChild("ARCamera").GetComponent<ARCameraBaseBehaviour>();
            renderCamera = easyAr.transform.FindChild("ARCamera/RenderCamera").GetComponent<Camera>();

            easyAr.SetActive(false);

            Initialize();
        }, false);
    }

    /**
     * 进入AR规则描述
     */ 
    public void StartAR(int boatId, Action<Transform, Transform> initCallback, Action findCallback, RawImage image)
    {
        if (mainCamera == null)
        {
            mainCamera = GameObject.Find("Main Camera");
        }
        if (mainCamera != null)
            mainCamera.SetActive(false);
        if (tracker != null)
        {
            Destroy(tracker.gameObject);
        }

        ResourceManager.LoadAssetObjectAsync<GameObject>("UI/UIAR_Tracker", null, (prefabArItem) =>
        {
            GameObject go = Instantiate(prefabArItem);
            tracker = go.GetComponent<ImageTrackerBehaviour>();
            ImageTargetBehaviour imageTarget = go.GetComponentInChildren<ImageTargetBehaviour>();
            StartCoroutine(StartBuild(image, () => imageTarget.InitTarget(boatId, initCallback, findCallback, renderCamera.transform)));
        }, false);
    }

    IEnumerator StartBuild(RawImage image, Action initTarget)
    {

        while (easyAr == null || !initialized)
        {
            yield return null;
        }
        initTarget();
        easyAr.SetActive(true);
        Engine.Resume();
        tracker.Bind(device);
        camerabase.Bind(device);
        
        device.OpenAndStart();

        if (image != null)
        {
            // 创建一个和屏幕大小一样的RenderTexture.			
            renderTexture = new RenderTexture(Screen.width, Screen.height, 16, RenderTextureFormat.ARGB32);
            renderTexture.Create();

            // 设置 相机 的输出目标为 此RenderTexture.
            renderCamera.targetTexture = renderTexture;

            // 把Texture设置为 RenderTexture. 方便在GUI上观察效果
            image.texture = renderTexture;
        }
    }

    /**
     * 退出AR规则
     */ 
    public void CloseAR()
    {
        if (device != null)
            device.Close();
        Engine.Pause(); 

        if (renderTexture != null)
        {
            renderTexture.Release();
            Destroy(renderTexture);
        }

        if (easyAr != null)
        {
            easyAr.SetActive(false);
        }
        if (renderCamera != null && renderCamera.targetTexture != null)
        {
            renderCamera.targetTexture = null;
        }
        if (tracker != null)
        {
            Destroy(tracker.gameObject);
        }


        if (mainCamera != null)
            mainCamera.SetActive(true);
    }

    protected virtual void OnApplicationPause(bool pause)
    {
        if (initialized)
        {
            if (pause)
            {
                Engine.Pause();
            }
            else
            {
                Engine.Resume();
            }
        }
    }

    protected virtual void OnApplicationQuit()
    {
        if (initialized)
        {
            Engine.OnApplicationQuit();
        }
    }

    public void Initialize()
    {
        if (initialized)
        {
            return;
        }
        initialized = true;
        InitializeEasyAR(Key);
    }

    /// <summary>
    /// 注意key取去要和BundleID（Android ：PackageName) 绑定
    /// </summary>
    private string Key = "YOUR_EASYAR_LICENSE_KEY";

    #region EasyAR

    private void HandleException(string message)
    {
        Debug.LogError(message);
    }

    /// <summary>
    /// 初始化EasyAR。不同平台上需要采用不同方式。用key和BundleID（Android ：PackageName）即可生成。
    /// </summary>
    public bool InitializeEasyAR(string key)
    {
        bool initialized = false;
#if UNITY_EDITOR
        initialized = Engine.Initialize(key);
#elif UNITY_ANDROID
        using (AndroidJavaClass cls_EasyAR = new AndroidJavaClass("cn.easyar.engine.EasyAR"))
        {
            cls_EasyAR.CallStatic("loadLibraries");
        }
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject obj_ClassLoader = obj_Activity.Call<AndroidJavaObject>("getClass").Call<AndroidJavaObject>("getClassLoader");
            initialized = Engine.Initialize(key, obj_ClassLoader.GetRawObject(), obj_Activity.GetRawObject());
        }
#elif UNITY_IPHONE
        initialized = Engine.Initialize(key);
#else
        initialized = false;
#endif
        if (!initialized)
        {
            Debug.LogError("Fail to initialize EasyAR!");
            return false;
        }
        return true;
    }
    #endregion
}
