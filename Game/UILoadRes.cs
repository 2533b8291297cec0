/*
 * Drives the resource-update screen: a lazily created singleton that swaps between panels for
 * checking, version prompt, download-size prompt, download, decompression, legacy cleanup and
 * repair. SetUILoadResUIType picks the panel and stores the button callback for that step, and the
 * progress setters then format the bar text according to the current type. A modal system
 * notification shows text with optional confirm and cancel buttons, or closes itself after two
 * seconds, and passes the user's choice to a one-shot callback. Repair runs through
 * DownloadManager: the repair button opens a confirm dialog, and start, progress and end events,
 * heard while the screen is enabled, switch it into repair mode and offer a retry on failure.
 */
using UnityEngine;
using UnityEngine.UI;
using VELNOTIX;
using DG.Tweening;
using System;
using EasyAR;
using UIViral;

/// <summary>
/// 负责游戏资源更新界面
/// </summary>
public class UILoadRes : MonoBehaviour
{
    /// <summary>
    /// 资源修复的状态文字
    /// </summary>
    private const string FixStr = "{0} {1}%";

    /// <summary>
    /// 资源解压的状态文字
    /// </summary>
    private const string DecompressStr = "{0} {1}%";

    /// <summary>
    /// 下载时状态文字
    /// </summary>
    string DownloadStr = "{0} {1}% " + VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Download_Speed") + " ： {2,5:F0} KB/s";

    /// <summary>
    /// 进度条状态
    /// </summary>
    private string m_progressPrefix;

    /// <summary>
    /// 界面类型
    /// </summary>
    public enum UIType
    {
        /// <summary>
        /// 资源校验
        /// </summary>
        CheckRes = 0,

        /// <summary>
        /// 版本更新提示
        /// </summary>
        GameVersion,

        /// <summary>
        /// 资源更新大小提示
        /// </summary>
        NewFileTip,

        /// <summary>
        /// 资源更新中
        /// </summary>
        DownloadRes,

        /// <summary>
        /// 资源解压
        /// </summary>
        DecompressRes,

        /// <summary>
        /// 清除上一个版本的资源
        /// </summary>
        DeleteLegacyRes,

        /// <summary>
        /// 资源修复
        /// </summary>
        FixRes
    }

    /// <summary>
    /// Current screen type; written only by SetUILoadResUIType and read to pick the progress text
    /// layout and to ignore the repair button while a repair is running.
    /// </summary>
    private UIType _uiType;

    /// <summary>
    /// 下载和解压时显示进度条的根节点
    /// </summary>
    private GameObject GameObject_Progress;

    /// <summary>
    /// 校验资源的根节点
    /// </summary>
    private GameObject GameObject_CheckRes;

    /// <summary>
    /// 校验资源的圆圈动画节点
    /// </summary>
    private RectTransform RectTransform_CheckResWait;

    /// <summary>
    /// 下载和解压或者资源修复时的进度条
    /// </summary>
    private Slider Slider_Progress;

    /// <summary>
    /// 下载和解压协程和资源修复时的进度条文字
    /// </summary>
    private Text Text_Progress;

    /// <summary>
    /// 解压时的提示文字
    /// </summary>
    private Text Text_ProgressTip;

    /// <summary>
    /// 有新资源时的节点
    /// </summary>
    private GameObject GameObject_AsesetsLoad;

    /// <summary>
    /// 新资源的大小显示文本
    /// </summary>
    private Text Text_AsesetsLoad;

    /// <summary>
    /// Extra notice line in the new-resource panel, refilled each time the NewFileTip type is
    /// chosen.
    /// </summary>
    private Text Text_Notify;

    /// <summary>
    /// 新资源更新按钮
    /// </summary>
    private Button Button_AsesetsLoad;

    /// <summary>
    /// 更新资源按钮点击回调
    /// </summary>
    private Action AsesetsLoadCallBack;

    /// <summary>
    /// 游戏版本更新节点
    /// </summary>
    private GameObject GameObject_UpdateVersion;

    /// <summary>
    /// 游戏版本更新按钮
    /// </summary>
    private Button Button_UpdateVersion;

    /// <summary>
    /// 游戏版本更新按钮点击回调
    /// </summary>
    private Action UpdateVersionCallBack;

    #region 系统通知
    /// <summary>
    /// 通知界面使用MaskLayer
    /// </summary>
    public Transform tipMaskLayer;

    /// <summary>
    /// 系统通知的文字
    /// </summary>
    public Text promptText;

    /// <summary>
    /// 确认按钮
    /// </summary>
    public Button promptButton;

    /// <summary>
    /// 确认按钮的文字
    /// </summary>
    public Text promptButtonText;

    /// <summary>
    /// 取消按钮
    /// </summary>
    public Button promptCancelButton;

    /// <summary>
    /// 取消按钮的文字
    /// </summary>
    public Text promptCancelButtonText;

    /// <summary>
    /// 关闭界面时的回调
    /// </summary>
    public Action<bool> systemNotifyCallback;
    #endregion

    #region 修复资源确认界面
    /// <summary>
    /// Confirm dialog under FixLayer, reused both for the first repair prompt and for the retry
    /// prompt after a failed repair; its two buttons are rebound every time it is shown.
    /// </summary>
    private GameObject m_fixConfirmGo;
    private Text m_fixContentText;
    private Button m_fixCancelBtn;
    private Button m_fixSureBtn;
    #endregion

    #region 静态单例
    /// <summary>
    /// The single live instance, set by Cache and cleared by Remove; Ins returns it without
    /// creating one, so it is null before Cache and after Remove.
    /// </summary>
    private static UILoadRes ins;

    public static UILoadRes Ins
    {
        get { return UILoadRes.ins; }
    }

    /// <summary>
    /// Creates the screen on first call by loading the prefab and adding this component at runtime,
    /// so Awake and OnEnable run inside this call when the prefab is active and the screen starts
    /// in CheckRes. If the prefab can't be loaded it logs and returns null, and a later call tries
    /// again.
    /// </summary>
    public static UILoadRes Cache()
    {
        if (!UILoadRes.ins)
        {
            GameObject go = null;
            GameObject goPrefab = ResourceManager.LoadAssetObject<GameObject>("UI/UILoadRes", false);
            if (goPrefab)
            {
                go = UnityEngine.Object.Instantiate(goPrefab);
                ins = go.AddComponent<UILoadRes>();
            }
            else
            {
                Debug.LogError("UI/UILoadRes :not find");
                return null;
            }
        }
        return UILoadRes.ins;
    }

    /// <summary>
    /// Deactivates before destroying because Destroy is deferred to the end of the frame;
    /// deactivation runs OnDisable at once, removing the messenger listeners and killing tweens. It
    /// then unloads the prefab asset; with no instance it does nothing and returns false.
    /// </summary>
    public static bool Remove()
    {
        if (UILoadRes.ins)
        {
            UILoadRes.ins.gameObject.SetActive(false);
            GameObject.Destroy(UILoadRes.ins.gameObject);
            UILoadRes.ins = null;
            ResourceManager.UnloadAssetObject("UI/UILoadRes");
            return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// 显示资源更新界面
    /// </summary>
    /// <param name="fileName">下载的文件名</param>
    /// <param name="FullPath">下载的文件路径</param>
    /// <param name="progress">下载的进度</param>
    public void ShowUI(string fileName, string FullPath, float progress)
    {
    }

    /// <summary>
    /// 设置资源下载或者解压的进度
    /// </summary>
    public void SetTotalProgress(int downloadedBytes, int totalBytes,float speed)
    {
        // Ratio of bytes done, clamped to 0..1; for example 512 of 2048 bytes gives 0.25, shown as
        // 25 percent.
        float progress = Mathf.Clamp01(downloadedBytes / (float)totalBytes);
        Slider_Progress.value = progress;

        int percent = Mathf.Clamp(Mathf.RoundToInt(progress * 100),0,100);
        // Only the DownloadRes type shows speed; {2,5:F0} prints it with no decimals,
        // right-aligned in five characters, so 123.4 becomes "  123". Every other type,
        // decompression included, uses the plain prefix-and-percent layout.
        Text_Progress.text = _uiType == UIType.DownloadRes
            ? string.Format(DownloadStr, m_progressPrefix, percent,speed)
            : string.Format(FixStr, m_progressPrefix, percent);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        // All child paths below are fixed by the prefab; a missing path throws here, except the
        // optional button labels and version texts, which are checked before use.
        Transform root = this.transform.FindChild("BackLayer");

        GameObject_Progress = root.FindChild("GameObject_Progress").gameObject;
        GameObject_CheckRes = root.FindChild("GameObject_CheckRes").gameObject;
        RectTransform_CheckResWait = root.FindChild("GameObject_CheckRes/RectTransform_Wait").GetComponent<RectTransform>();

        Text checkText = root.FindChild("GameObject_CheckRes/Text_Wait").GetComponent<Text>();
        checkText.text = VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Check_Resouce");

        // Hides the checking spinner that may be active in the prefab; OnEnable turns it back on
        // through the CheckRes type.
        SetCheckResActive(false);

        Slider_Progress = root.FindChild("GameObject_Progress/Slider_Progress").GetComponent<Slider>();
        Text_Progress = root.FindChild("GameObject_Progress/Text_Progress").GetComponent<Text>();
        Text_ProgressTip = root.FindChild("GameObject_Progress/Text_ProgressTip").GetComponent<Text>();

        RawImageUVEffect.AddRawImageUVEffect(Slider_Progress.transform.FindChild("Fill Area/Fill/GameObject_ProgressEffect").gameObject, -15, 0);

        GameObject_AsesetsLoad = root.FindChild("GameObject_AsesetsLoad").gameObject;
        Text_AsesetsLoad = root.FindChild("GameObject_AsesetsLoad/Text_AsesetsLoad").GetComponent<Text>();
        Text_Notify = root.FindChild("GameObject_AsesetsLoad/Text_Notify").GetComponent<Text>();
        Button_AsesetsLoad = root.FindChild("GameObject_AsesetsLoad/Button_AsesetsLoad").GetComponent<Button>();
        // Button labels are optional: each is localized only if the child and its Text both exist.
        Transform textTrans = Button_AsesetsLoad.transform.FindChild("Text_ButtonDownLoad");
        if (textTrans)
        {
            Text text = textTrans.GetComponent<Text>();
            if (text)
            {
                text.text = VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Download");
            }
        }
        Button_AsesetsLoad.onClick.AddListener(OnClick_Button_AsesetsLoad);


        GameObject_UpdateVersion = root.FindChild("GameObject_UpdateVersion").gameObject;
        Button_UpdateVersion = GameObject_UpdateVersion.transform.FindChild("Button_UpdateVersion").GetComponent<Button>();
        Transform tempTransform = GameObject_UpdateVersion.transform.FindChild("GameObject/Text_UpdateVersion");
        if (tempTransform)
        {
            Text tempText = tempTransform.GetComponent<Text>();
            if (tempText)
            {
                tempText.text = VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Need_Update_New_Version");
            }
        }
        tempTransform = GameObject_UpdateVersion.transform.FindChild("GameObject/Text_UpdateVersionTitle");
        if (tempTransform)
        {
            Text tempText = tempTransform.GetComponent<Text>();
            if (tempText)
            {
                tempText.text = VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Need_Update_New_Version_Title");
            }
        }
        textTrans = Button_UpdateVersion.transform.FindChild("Text_ButtonUpdateVersion");
        if (textTrans)
        {
            Text text = textTrans.GetComponent<Text>();
            if (text)
            {
                text.text = VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Go_To_Update");
            }
        }
        Button_UpdateVersion.onClick.AddListener(OnClick_Button_UpdateVersion);

        // Overwrites any value set on the public field with the MaskLayer child, so the
        // notification uses this prefab's own layer.
        tipMaskLayer = transform.FindChild("MaskLayer");
        Text localizationText = tipMaskLayer.FindChild("GameObject/TextLocalization_System_Notify").GetComponent<Text>();
        localizationText.text = VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_System_Notify");

        promptText = tipMaskLayer.FindChild("GameObject/Text_Content").GetComponent<Text>();
        promptButton = tipMaskLayer.FindChild("GameObject/Buttons/Button_Sure").GetComponent<Button>();
        promptButtonText = tipMaskLayer.FindChild("GameObject/Buttons/Button_Sure/Text_Sure").GetComponent<Text>();
        promptCancelButton = tipMaskLayer.FindChild("GameObject/Buttons/Button_Cancel").GetComponent<Button>();
        promptCancelButtonText = tipMaskLayer.FindChild("GameObject/Buttons/Button_Cancel/Text_Cancel").GetComponent<Text>();
        // Starts with the notification hidden and its buttons cleared of listeners.
        SetSystemNotify(null);

        // The repair button is wired once here; it only opens the confirm dialog, and
        // OnClickFixButton ignores it during a repair.
        Transform fixLayerTrans = this.transform.FindChild("FixLayer");
        fixLayerTrans.FindChild("Button_Fix").GetComponent<Button>().onClick.AddListener(OnClickFixButton);
        fixLayerTrans.FindChild("Button_Fix/Text_Fix").GetComponent<Text>().text = VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Fix_Button_Text");

        Transform confirmTrans = fixLayerTrans.FindChild("FixConfirm");
        m_fixConfirmGo = confirmTrans.gameObject;
        m_fixContentText = confirmTrans.FindChild("Content/Text_Content").GetComponent<Text>();
        m_fixCancelBtn = confirmTrans.FindChild("Content/Buttons/Button_Cancel").GetComponent<Button>();
        m_fixSureBtn = confirmTrans.FindChild("Content/Buttons/Button_Sure").GetComponent<Button>();
        confirmTrans.FindChild("Content/Buttons/Button_Cancel/Text_Cancel").GetComponent<Text>().text = VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Button_Cancel");
        confirmTrans.FindChild("Content/Buttons/Button_Sure/Text_Sure").GetComponent<Text>().text = VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Button_Sure");
        SetFixConfirmActive(false);
    }

    void OnEnable()
    {
        // Repair events are heard only while the screen is enabled, so a repair reported while it
        // is hidden does not update it.
        SEMessenger.AddListener(DownloadManager.OnStartFixGame, OnStartFixGame);
        SEMessenger<Boolean>.AddListener(DownloadManager.OnEndFixGame, OnEndFixGame);
        SEMessenger<float, ResInfo>.AddListener(DownloadManager.OnUpdateFixGame, OnUpdateFixGame);

        // Each enable restarts at the checking spinner, whatever type was shown before.
        SetUILoadResUIType((int)UIType.CheckRes);
    }

    void OnDisable()
    {
        SEMessenger.RemoveListener(DownloadManager.OnStartFixGame, OnStartFixGame);
        SEMessenger<Boolean>.RemoveListener(DownloadManager.OnEndFixGame, OnEndFixGame);
        SEMessenger<float, ResInfo>.RemoveListener(DownloadManager.OnUpdateFixGame, OnUpdateFixGame);

        // Kills a pending auto-close tween so its callback can't fire after the screen is hidden.
        tipMaskLayer.DOKill();
        SetFixConfirmActive(false);
    }

    /// <summary>
    /// 当前界面类型
    /// </summary>
    public UIType uiType
    {
        get { return _uiType; }
    }

    /// <summary>
    /// Takes the type as an int and casts it; a value outside the enum hits default, leaving the
    /// three panels below hidden and the spinner in its current state.
    /// </summary>
    public void SetUILoadResUIType(int theUIType, Action callBack = null, string sizeMB = "")
    {
        _uiType = (UIType)theUIType;

        // Hides the three panels first so only the one chosen below is visible; the spinner is
        // toggled separately through SetCheckResActive.
        GameObject_Progress.SetActive(false);
        GameObject_AsesetsLoad.SetActive(false);
        GameObject_UpdateVersion.SetActive(false);

        switch (_uiType)
        {
            case UIType.CheckRes:
                SetCheckResActive(true);
                break;
            case UIType.GameVersion:
                // A callback is stored only for GameVersion and NewFileTip; other types ignore
                // callBack and keep whatever was stored earlier.
                UpdateVersionCallBack = callBack;
                GameObject_UpdateVersion.SetActive(true);
                SetCheckResActive(false);
                break;
            case UIType.NewFileTip:
                AsesetsLoadCallBack = callBack;
                // sizeMB is shown as a size in megabytes, e.g. "12.5" is displayed as 12.5M in red,
                // followed by the localized size text.
                Text_AsesetsLoad.text = "<color=#FF2526>" + sizeMB + "M</color>" +
                    VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Update_Size");

                Text_Notify.text = VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Need_Action_Flow");
                GameObject_AsesetsLoad.SetActive(true);
                SetCheckResActive(false);
                break;
            case UIType.DownloadRes:
                GameObject_Progress.SetActive(true);
                Slider_Progress.gameObject.SetActive(true);
                Slider_Progress.value = 0;
                Text_ProgressTip.gameObject.SetActive(false);
                // The bar restarts at zero, and this prefix is what SetTotalProgress puts before
                // the percent.
                m_progressPrefix = VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Downloading");
                Text_Progress.text = m_progressPrefix;
                SetCheckResActive(false);
                break;
            case UIType.DecompressRes:
                GameObject_Progress.SetActive(true);
                Slider_Progress.gameObject.SetActive(true);
                Slider_Progress.value = 0;
                Text_ProgressTip.gameObject.SetActive(true);
                Text_ProgressTip.text = VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Uncompress_Dont_Flow");
                m_progressPrefix = VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Uncompress_Packet");
                Text_Progress.text = m_progressPrefix;
                SetCheckResActive(false);
                break;
            // Legacy cleanup shows fixed text without a percent and does not reset the slider, its
            // visibility or the tip line, so they keep the state left by the previous type.
            case UIType.DeleteLegacyRes:
                GameObject_Progress.SetActive(true);
                GameObject_AsesetsLoad.SetActive(false);
                GameObject_UpdateVersion.SetActive(false);
                Text_Progress.text = VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Delete_Legacy_Resouce");
                SetCheckResActive(false);
                break;
            case UIType.FixRes:
                GameObject_Progress.SetActive(true);
                Slider_Progress.gameObject.SetActive(true);
                Slider_Progress.value = 0;
                Text_ProgressTip.gameObject.SetActive(false);
                // OnUpdateFixGame puts this repair prefix before its percent.
                m_progressPrefix = VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Fix_Resouce");
                Text_Progress.text = m_progressPrefix;
                SetCheckResActive(false);
                break;
            default:
                break;
        }
    }

    private void SetCheckResActive(bool active)
    {
        // Acts only on a change, so repeated calls with the same value don't restart the spin.
        if (GameObject_CheckRes.activeSelf != active)
        {
            // Kills the running spin before toggling so tweens never stack.
            RectTransform_CheckResWait.DOKill();
            GameObject_CheckRes.SetActive(active);
            if (active)
            {
                RectTransform_CheckResWait.localEulerAngles = Vector3.zero;
                RectTransform_CheckResWait.localScale = Vector3.one;
                // The spin is driven by the z scale: it tweens from 1 to 0 each second, looping
                // forever, and each frame sets the rotation to 360 times z, so z of 0.5 gives 180
                // degrees and each loop is one full turn.
                RectTransform_CheckResWait.DOScaleZ(0, 1).SetEase(Ease.Linear).SetLoops(-1).OnUpdate(() =>
                {
                    // Guards against the transform being destroyed while the looping tween still
                    // updates.
                    if (RectTransform_CheckResWait)
                        RectTransform_CheckResWait.localEulerAngles = new Vector3(0, 0, 360) * RectTransform_CheckResWait.localScale.z;
                });
            }
        }
    }

    private void OnClick_Button_AsesetsLoad()
    {
        // Switches to the progress view before running the callback, so a download it starts can
        // report progress right away.
        SetUILoadResUIType((int)UIType.DownloadRes);
        if (AsesetsLoadCallBack != null)
        {
            // Cleared before the call so the callback runs once per prompt and may store a new one
            // through SetUILoadResUIType without it being wiped.
            Action onComplete = AsesetsLoadCallBack;
            AsesetsLoadCallBack = null;
            onComplete();
        }
    }

    private void OnClick_Button_UpdateVersion()
    {

        // Unlike the download button's callback, this one is kept, so each click runs it again.
        if (UpdateVersionCallBack != null)
        {
            UpdateVersionCallBack();
        }

    }

    void CallSystemNotifyCallback(bool sure)
    {
        // Hides the layer, then takes and clears the callback before calling it, so the callback
        // can open a new notification with its own callback.
        tipMaskLayer.gameObject.SetActive(false);
        if (systemNotifyCallback != null)
        {
            Action<bool> onComplete = systemNotifyCallback;
            systemNotifyCallback = null;
            onComplete(sure);
        }
    }

    /// <summary>
    /// 显示或者隐藏通知界面
    /// </summary>
    /// <param name="text"></param>
    /// <param name="cancelBtnName"></param>
    /// <param name="sureBtnName"></param>
    /// <param name="systemNotifyCallback"></param>
    public void SetSystemNotify(string text, string cancelBtnName = null, string sureBtnName = null, Action<bool> systemNotifyCallback = null)
    {
        // Any pending callback is replaced, even when the text is empty and the layer is only
        // hidden.
        this.systemNotifyCallback = systemNotifyCallback;
        // Cancels an earlier auto-close so its timer can't close this newer message.
        tipMaskLayer.DOKill();

        // Listeners are cleared on every call so the buttons never pile up handlers from earlier
        // messages.
        promptButton.onClick.RemoveAllListeners();
        promptCancelButton.onClick.RemoveAllListeners();
        if (!string.IsNullOrEmpty(text))
        {
            promptText.text = text;
            tipMaskLayer.gameObject.SetActive(true);

            // Each button appears only when its label is non-empty; confirm reports true, cancel
            // reports false.
            bool canCancel = !string.IsNullOrEmpty(cancelBtnName);
            bool canSure = !string.IsNullOrEmpty(sureBtnName);
            promptButton.gameObject.SetActive(canSure);
            if (canSure)
            {
                promptButtonText.text = sureBtnName;
                promptButton.onClick.AddListener(() => { CallSystemNotifyCallback(true); });
            }

            promptCancelButton.gameObject.SetActive(canCancel);
            if (canCancel)
            {
                promptCancelButtonText.text = cancelBtnName;
                promptCancelButton.onClick.AddListener(() => { CallSystemNotifyCallback(false); });
            }

            // With no buttons the message closes itself: a two-second tween toward scale 1 serves
            // as the timer, and the callback then gets false.
            if (!canCancel && !canSure)
            {
                tipMaskLayer.DOScale(1, 2).OnComplete(() =>
                {
                    tipMaskLayer.gameObject.SetActive(false);
                    CallSystemNotifyCallback(false);
                });
            }
        }
        else
        {
            tipMaskLayer.gameObject.SetActive(false);
        }
    }

    #region ---修复资源----
    void OnClickFixButton()
    {
        // Ignored while a repair is already running.
        if (_uiType != UIType.FixRes)
        {
            SetFixConfirmActive(true);
        }
    }

    void OnStartFixGame()
    {
        SetUILoadResUIType((int)UIType.FixRes);
        // Closes any open notification as the repair starts.
        SetSystemNotify(null);
    }

    void OnEndFixGame(bool success)
    {
        if (success)
        {
            // On success a notice without buttons closes after two seconds and then restarts the
            // normal startup from the local path; the bool it receives is not used.
            SetSystemNotify(VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Fix_Success_Tip"), null, null,
                new Action<bool>((bool sure) =>
                {
                    VelnoTixSingleton<DownloadManager>.Ins.Startup(ResourceManager.GetLocalPath(), true);
                }));
        }
        else
        {
            // On failure the confirm dialog reopens in retry mode.
            SetFixConfirmActive(true, true);
        }
    }

    void OnUpdateFixGame(float progress, ResInfo resInfo)
    {
        // Expects progress in 0..1; the percent is rounded and clamped, so 0.456 shows 46%.
        Slider_Progress.value = progress;
        int percent = Mathf.Clamp(Mathf.RoundToInt(progress * 100), 0, 100);
        Text_Progress.text = string.Format(FixStr, m_progressPrefix, percent);
    }

    /// <summary>
    /// 显示或者隐藏修复资源确认界面
    /// </summary>
    public void SetFixConfirmActive(bool active, bool isRetry = false)
    {
        // Hiding leaves the current listeners in place; showing clears both buttons first so
        // repeated shows never stack handlers.
        m_fixConfirmGo.SetActive(active);
        if (active)
        {
            m_fixCancelBtn.onClick.RemoveAllListeners();
            m_fixSureBtn.onClick.RemoveAllListeners();
            // The retry flag picks both the message and the handler pair below.
            m_fixContentText.text = VelnoTixSingleton<LanguageManager>.Ins.GetString(isRetry ? "UIVELNOTIX_Fix_Failed_Tip" : "UIVELNOTIX_Fix_ResouceContent");

            if (isRetry)
            {
                m_fixCancelBtn.onClick.AddListener(OnCancelRetryFix);
                m_fixSureBtn.onClick.AddListener(OnSureRetryFix);
            }
            else
            {
                m_fixCancelBtn.onClick.AddListener(OnClickFixCancelButton);
                m_fixSureBtn.onClick.AddListener(OnClickFixSureButton);
            }
        }
    }

    void OnClickFixCancelButton()
    {
        // A first-time cancel only closes the dialog; the screen stays as it was.
        SetFixConfirmActive(false);
    }

    void OnClickFixSureButton()
    {
        SetFixConfirmActive(false);
        // Closes the dialog before starting the repair, which then reports back through the repair
        // events.
        VelnoTixSingleton<DownloadManager>.Ins.StartFixGame(ResourceManager.GetLocalPath());
    }

    void OnCancelRetryFix()
    {
        SetFixConfirmActive(false);
        // Declining a retry falls back to the normal startup instead of repairing.
        VelnoTixSingleton<DownloadManager>.Ins.Startup(ResourceManager.GetLocalPath(), true);
    }

    void OnSureRetryFix()
    {
        SetFixConfirmActive(false);
        // Accepting a retry starts the same repair as the first confirm.
        VelnoTixSingleton<DownloadManager>.Ins.StartFixGame(ResourceManager.GetLocalPath());
    }
    #endregion
}
