/*
 * Runs the startup splash: the logo fades in over one second, holds for three, and fades out over
 * 0.6. When the hold begins, ShowMain activates the objects in theGOS, and when the fade-out ends
 * the component deactivates itself and broadcasts OnGameUILogoComplete; with no logo image both
 * steps run at once in Awake. Each step is guarded by a flag, so the Android permission and OBB
 * callbacks, which also call both, can't repeat it. Other code learns of completion through the
 * IsGameUILogoComplete getter, which reads the active state.
 */
using UnityEngine;
using UnityEngine.UI;
using VELNOTIX;
using DG.Tweening;

public class UILogo : MonoBehaviour
{
    /// <summary>
    /// Last instance to run Awake; cleared on destroy only if it still points at this one.
    /// </summary>
    static UILogo sIns = null;
    public static UILogo Ins{get { return sIns; }}

    public GameObject[] theGOS;
    public RawImage RawImage_Logo;

    public GameObject permConfirmObg;//申请权限窗口
    public GameObject downloadObb; //下载android obb资源

    bool isPermComplete = false;//设备权限是否开启
    bool isDownloadObb = false; //android是否已下载Obb资源
    bool isUILogoFirstTweenComplete = false;//logo出现透明度动画结束
    bool isUILogoAllTweenComplete = false;//logo整个动画结束
    AndroidJavaClass javaClass;

    AndroidJavaClass downloadObbJC;

    void Awake()
    {
        sIns = this;
        // Registered for the component's whole life: completion deactivates the object (even
        // here in Awake, before any OnEnable), and IsComplete must still answer then.
        SEFuncGetter<bool>.AddGetter("IsGameUILogoComplete", IsComplete);

        if (javaClass == null)
        {
            // Java class handle used by the permission request and the read/write check calls.
            javaClass = new AndroidJavaClass("com.common.abyss.SDKCommonMethod");
        }
        Debug.Log("  --------韩国地区地区启动时     不检测权限----------- ");

        if (RawImage_Logo == null)//若没有logo渐变
        {
            OnUILogoFirstTweenComplete();
            OnUILogoAllTweenComplete();
        }
        else
        {
            // Clears any earlier tween on the image before building the chain.
            RawImage_Logo.DOKill();
            RawImage_Logo.DOFade(1, 1).OnComplete(() =>
            {
                // Fading to 1 again over 3 seconds changes nothing visible and serves as the hold;
                // its OnStart fires the first step, and the final fade to 0 fires the last.
                RawImage_Logo.DOFade(1, 3).OnComplete((() =>
                {
                    RawImage_Logo.DOFade(0, 0.6f).OnComplete(() =>
                    {
                        OnUILogoAllTweenComplete();
                    });
                })).OnStart(OnUILogoFirstTweenComplete);
            });
        }
    }

    void OnDestroy()
    {
        // Another instance may have replaced the static reference, which is then left alone.
        if (sIns == this)
        {
            sIns = null;
        }
        // Removes the getter registered in Awake.
        SEFuncGetter<bool>.RemoveGetter("IsGameUILogoComplete", IsComplete);
    }


    void OnUILogoAllTweenComplete()
    {
        // Runs once; later calls from the permission or OBB callbacks return here.
        if (isUILogoAllTweenComplete)
        {
            return;
        }
        isUILogoAllTweenComplete = true;
        Debug.Log(" OnUILogoAllTweenComplete 是否授权 >>>>> " + isPermComplete);
        // Both branches complete the splash, so it never waits for permission; the flag only
        // changes what is logged.
        if (isPermComplete)
        {
            Debug.Log(" 已授权  >>1111>>  港澳台地区");
            CallUILogoComplete();
        }
        else
        {
            Debug.Log("======没有授权========");
            Debug.Log("韩国地区，闪屏执行完，没有授权，直接申请权限");
            CallUILogoComplete();
        }
    }

    /// <summary>
    /// 通知国际化 ，闪屏显示完成
    /// </summary>
    void CallUILogoComplete()
    {
        // Deactivates before broadcasting so IsComplete already returns true for any listener that
        // asks.
        gameObject.SetActive(false);
        SEMessenger.Broadcast("OnGameUILogoComplete");
    }

   

    void OnUILogoFirstTweenComplete()
    {
        if (isUILogoFirstTweenComplete)
        {
            return;
        }
        isUILogoFirstTweenComplete = true;

        // Both branches call ShowMain; the flag only changes what is logged.
        if (isPermComplete)
        {
            ShowMain();
        }
        else
        {
            Debug.Log("===========韩国地区======1111=====");
            ShowMain();
        }
    }

    /// <summary>
    /// 用户网络状态检测完毕
    /// </summary>
    public void CallIOSNetworkCheckComplete()
    {
        // May run in addition to the first-step call; activating objects that are already active
        // leaves them active.
        ShowMain();
    }



    /// <summary>
    /// 启动界面全部完毕，显示主面板
    /// </summary>
    void ShowMain()
    {
        foreach (var go in theGOS)
        {
            // Null entries in the array are skipped.
            if (go)
            {
                go.SetActive(true);
            }
        }
    }

    void ShowPermObj()
    {
        if (permConfirmObg != null)
        {
            permConfirmObg.SetActive(true);
        }
    }

    bool IsComplete()
    {
        // True once CallUILogoComplete has deactivated the object.
        return !gameObject.activeSelf;
    }

    /// <summary>
    /// 权限结果回调
    /// </summary>
    /// <param name="type"></param>
    void PermissionComplete(int type)
    {
        // Types below 3 send request code 9 and all others send 10; the codes are passed to the
        // Java side as given.
        if (type < 3)
        {
            //先检查读写权限
            RequestPermission(9);

        }
        else
        {

            // 检查设备权限
            RequestPermission(10);
        }
    }

    /// <summary>
    /// android：项目启动时  请求权限
    /// </summary>
    /// <param name="resquestCode"></param>
    void RequestPermission(int resquestCode)
    {
        //调用Android  请求权限
        javaClass.CallStatic("requestPermission", gameObject.name, "GetPermCallBack", resquestCode);
    }

    /// <summary>
    /// android回调权限结果
    /// </summary>
    /// <param name="result"></param>
    void GetPermCallBack(string result)
    {
        // On success both logo steps run; a step that has already run does nothing again.
        if (result == "success")
        {
            Debug.Log("申请权限 成功");
            isPermComplete = true;
            OnUILogoFirstTweenComplete();
            OnUILogoAllTweenComplete();
        }
        else if (result == "refuse")
        {
            // Refusal and failure only clear the flag; the splash still finishes on its own
            // tweens.
            isPermComplete = false;
        }
        else if (result == "fail")
        {
            Debug.Log("申请权限 返回 fail");
            isPermComplete = false;
        }
    }


    /// <summary>
    /// android项目启动 检测读写权限
    /// </summary>
    /// <param name="location"></param>
    void CheckWriteAndReadPermission(string location)
    {
        // Passes this object's name and the callback method name, so the result arrives as a Unity
        // message to PermissionResult; renaming either breaks the reply.
        javaClass.CallStatic("checkWriteAndReadPermission", gameObject.name, "PermissionResult", location);
    }



    /// <summary>
    /// 读写权限检测结果
    /// </summary>
    /// <param name="result"></param>
    void PermissionResult(string result)
    {
        // Only the strings "true" and "false" change the flag; anything else is logged and leaves
        // it unchanged.
        if (result == "false")
        {
            isPermComplete = false;
        }
        else if (result == "true")
        {
            isPermComplete = true;
        }
        else
        {
            Debug.LogError("启动权限检测失败！");
        }
    }

    /// <summary>
    /// 检查android 的Obb资源是否下载 。 1 下载完成， -1 下载失败， 0 下载中
    /// </summary>
    void CheckObbResource()
    {
        if (downloadObb != null)
        {
            downloadObb.SetActive(true);
        }

        int ObbState = downloadObbJC.CallStatic<int>("checkMainObbState", false);
        // Only state 1 counts as downloaded; 0 and -1 leave the flag false.
        isDownloadObb = (ObbState == 1);
    }

    void DownlocaObbOver()
    {
        // A finished OBB download runs both logo steps; any step already done returns at once.
        isDownloadObb = true;
        OnUILogoFirstTweenComplete();
        OnUILogoAllTweenComplete();
    }

    void OnEnable()
    {
        // These listeners exist only while enabled, so once the splash completes and deactivates
        // itself, these events are ignored.
        SEMessenger<int>.AddListener("isPermissionComplete", PermissionComplete);
        //android android的google play 下载OBB
        SEMessenger.AddListener("isDownloadOver", DownlocaObbOver);
    }

    void OnDisable()
    {
        SEMessenger<int>.RemoveListener("isPermissionComplete", PermissionComplete);
        SEMessenger.RemoveListener("isDownloadOver", DownlocaObbOver);
    }
}
