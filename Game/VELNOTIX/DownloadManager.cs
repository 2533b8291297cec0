/*
 * Brings a local resource folder in line with a manifest served from a remote URL or packaged
 * under StreamingAssets, and can rebuild that local manifest by hashing the files on disk. Startup
 * may first ask a server for the resource base URLs, falling back once to a standby URL.
 * DownloadManifest then loads the old local manifest, checks whether the packaged copies carry a
 * higher version, and fetches the new assets manifest plus an optional net-files manifest into one
 * map. BeginCompareManifest queues changed entries and deletes files that are no longer listed,
 * and DownLoadQueue copies or downloads each entry while appending its line to the local manifest.
 * When the queue finishes, a packaged pass restarts Startup, failures offer a re-download, and
 * success calls finishCallback; the fix-game region reports its progress through SEMessenger
 * broadcasts instead of the callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;
using System.Security.Cryptography;

namespace VELNOTIX
{
    /// <summary>
    /// One component instance drives every flow below as coroutines on its own GameObject, so the
    /// StopAllCoroutines calls in DownloadAll and StopAll cancel the check retry, the manifest
    /// fetch, the queue and the fix-game scan alike.
    /// </summary>
    public class DownloadManager : VelnoTixSingleton<DownloadManager>
    {
        /// <summary>
        /// Message names broadcast through SEMessenger by the fix-game region: start with no
        /// argument, update with a progress value and a ResInfo, end with a success flag.
        /// </summary>
        public static string OnStartFixGame = "OnStartFixGame";
        public static string OnUpdateFixGame = "OnUpdateFixGame";
        public static string OnEndFixGame = "OnEndFixGame";

        /// <summary>
        /// Manifest keys for version entries that are not files. Their Size column is copied into
        /// ConfigManager as the version text, the script entry is compared through its MD5 column,
        /// and none of them is ever queued or deleted.
        /// </summary>
        public const string AssetsVersionKey = "assetsversion";
        public const string ScriptVersionKey = "scriptversion";
        public const string NetFilesVersionKey = "netfilesversion";

        private const string Manifest = "Manifest";
        private const string ManifestFileName = "Manifest.txt";
        /// <summary>
        /// One tab-separated manifest line: Name, URL, MD5, Size, ending in CRLF. Every writer
        /// below uses this format, so the incremental and the full rewrites produce the same lines.
        /// </summary>
        private const string ManifestLineFormat = "{0}\t{1}\t{2}\t{3}\r\n";
        
        /// <summary>
        /// Progress and speed are reported at most once per half second of unscaled time. The same
        /// value is also the Lerp factor that smooths the speed.
        /// </summary>
        private const float DownloadCheckTimeInterval = 0.5f;
        /// <summary>
        /// The deletion loops yield a frame once this counter passes 50, so one frame is given up
        /// after every 51st existing file.
        /// </summary>
        private const int DeleteLegacyResCountPerFrame = 50;
        private const int MaxManifestErrorCount = 3;

        /// <summary>
        /// Packaged copies under StreamingAssets. They replace the remote URLs whenever
        /// m_downloadFromLocal is set, and also serve as the read-in-place source when
        /// ResourceManager.UnneededExtractRes is true.
        /// </summary>
        private string m_localDownloadPath = Application.streamingAssetsPath + "/Assets/";
        private string m_localDownloadNetFilesPath = Application.streamingAssetsPath + "/NetFiles/";

        /// <summary>
        /// Overrides the configured check URL when not empty. Awake turns the server check on, and
        /// SetNeedCheckResPath can turn it off and supply both base URLs directly.
        /// </summary>
        private string m_customCheckResPath;
        private bool m_needCheckResPath = false;
        private string m_netPath;
        private string m_netFilesPath;
        private string m_localPath;
        private string m_localManifestPath;

        /// <summary>
        /// Set by CheckStreamAssetsManifest when the packaged manifest is newer or lacks a version
        /// entry. While set, manifests and files come from StreamingAssets, and DownLoadQueue
        /// clears it and calls Startup again to check the remote side.
        /// </summary>
        private bool m_downloadFromLocal;
        public bool DownloadFromLocal { get { return m_downloadFromLocal; } }

        /// <summary>
        /// Net files are handled only while a net-files base URL is known.
        /// StartRequestCheckResource empties it until the server answers.
        /// </summary>
        public bool EnableNetFiles { get { return !string.IsNullOrEmpty(m_netFilesPath); } }

        /// <summary>
        /// Receives (bytes done, bytes total, smoothed speed in KB per second).
        /// </summary>
        public Action<int, int, float> totalProgressCallback;
        public Action<float, ResInfo> fileProgressCallback;
        public Action<ResInfo> fileFinishCallback;
        public Action<GameObject> finishCallback;
        /// <summary>
        /// Receives (content, cancel label, confirm label, button callback). DownLoadQueue sends
        /// one call with every argument null when a run ends.
        /// </summary>
        public Action<string, string, string, Action<bool>> systemNotifyCallback;

        public Action<int, Action, string> setUITypeCallback;

        /// <summary>
        /// The queue holds the entries to fetch, and the set holds their URLs so DownLoadQueue can
        /// tell which new-manifest keys still wait. Both are filled by BeginCompareManifest and
        /// emptied by DownLoadQueue.
        /// </summary>
        private Queue<ResInfo> m_preDownLoadQueue = new Queue<ResInfo>();
        private HashSet<string> m_preDownLoadResKeySet = new HashSet<string>();

        /// <summary>
        /// Both counters use the Size values from the manifest, not the byte counts actually
        /// received. bytesToDownload is the sum over the queue, and bytesDownloaded grows as each
        /// file completes.
        /// </summary>
        private int bytesDownloaded = 0;
        private int bytesToDownload = 0;

        private float lastSpeedCheckTime = 0f;
        private int bytesDownloadedLastSpeedCheck = 0;
        private float currentDownloadSpeed = 0f;

        /// <summary>
        /// Shared by WaitDeleteLegacyRes and the packaged-copy branch of DownLoadQueue to pace
        /// deletions across frames.
        /// </summary>
        private int m_curDeleteCount;

        /// <summary>
        /// Handle of the pending three-second retry, so that only one retry waits at a time.
        /// </summary>
        private Coroutine m_lastIndexRetryCoroutine;

        /// <summary>
        /// URLs that failed in this run. While the list is not empty, the version numbers stay
        /// unchanged and the user is offered a re-download instead of finishCallback.
        /// </summary>
        private List<string> m_errorResList = new List<string>();

        /// <summary>
        /// newManifest is the target list. oldManifest starts as the local file, and
        /// BeginCompareManifest strips every entry it matches, so whatever remains is deleted as
        /// legacy.
        /// </summary>
        private SEManifest newManifest;
        private SEManifest oldManifest;

        /// <summary>
        /// Counts manifest fetch failures since the component was created. Nothing here resets it,
        /// so the immediate-restart path in HandleNetManifestError can be taken at most once.
        /// </summary>
        private int manifestErrorCount = 0;

        /// <summary>
        /// Uses the standby URL only when it is asked for and configured, and the primary URL
        /// otherwise. A "{0}" in the URL is replaced by the lowercased platform path, so if
        /// GetPlatformPath returned "IOS", "res/{0}/" would become "res/ios/".
        /// </summary>
        public static string GetConfigResUrl(bool isStandby)
        {
            string url;
            if (isStandby && !string.IsNullOrEmpty(SESingleton<ConfigManager>.Ins.ResUrlStandby)){
                url = SESingleton<ConfigManager>.Ins.ResUrlStandby;
            }else{
                url = SESingleton<ConfigManager>.Ins.ResUrl;
            }
            if (url.Contains("{0}")){
                url = string.Format(url, ResourceManager.GetPlatformPath().ToLower());
            }
            return url;
        }

        protected virtual void Awake()
        {
            // The server check is on by default, and a later SetNeedCheckResPath call can switch
            // it off.
            m_needCheckResPath = true;
        }

        /// <summary>
        /// 设置自定义检查地址
        /// </summary>
        /// <param name="checkResPath"></param>
        public void SetCustomCheckResUrl(string checkResPath)
        {
            m_customCheckResPath = checkResPath;
        }

        public void SetNeedCheckResPath(bool needCheckResPath, string customNetPath, string customNetFilesPath)
        {
            // With the check off, Startup uses these URLs as they are. With it on,
            // StartRequestCheckResource overwrites them with the server's answer.
            m_needCheckResPath = needCheckResPath;
            m_netPath = customNetPath;
            m_netFilesPath = customNetFilesPath;
        }
        
        public void Startup(string sLocalPath, bool affirmDownload = true)
        {
            // A manual call cancels any pending three-second retry, so two Startups never run back
            // to back.
            StopLastWaitRetryStartup();

            m_localPath = sLocalPath;
            // The manifest path is plain concatenation, so sLocalPath must end with a separator.
            // The same prefix is used for every local file path.
            m_localManifestPath = m_localPath + ManifestFileName;

            if (m_needCheckResPath)
            {
                StartRequestCheckResource(affirmDownload);
                return;
            }
            StartCoroutine(DownloadManifest(affirmDownload));
        }

        private void StartRequestCheckResource(bool affirmDownload, bool isStandbyUrl = false)
        {
            // Both URLs are cleared before the request, so EnableNetFiles stays false until a
            // successful reply fills them again.
            SetUITypeCallback((int)RES_UPATE_UI_TYPE.CHECK_GOOD, null, null);

            m_netPath = string.Empty;
            m_netFilesPath = string.Empty;

            string url;
            if (!string.IsNullOrEmpty(m_customCheckResPath))
            {
                url = m_customCheckResPath;
            }else{
                url = GetConfigResUrl(isStandbyUrl);
            }
            VelnoTixSingleton<ServerManager>.Ins.RequestCheckResource((WWWJsonEventArgs args) =>
            {
                if (args.Success)
                {
                    Debug.Log("check res success :" + args.Text);
                    m_netPath = VelnoTixSingleton<ServerManager>.Ins.UpgradeUri;
                    m_netFilesPath = VelnoTixSingleton<ServerManager>.Ins.NetFilesUri;
                    StartCoroutine(DownloadManifest(affirmDownload));
                }   
                else{
                    // Only a primary-URL failure with a standby URL configured retries, and it
                    // passes isStandbyUrl true, so the standby is tried at most once before the
                    // error dialog.
                    if (!isStandbyUrl && !string.IsNullOrEmpty(SESingleton<ConfigManager>.Ins.ResUrlStandby)){
                        StartRequestCheckResource(affirmDownload, true);
                        return;
                    }
                    ShowIndexError(affirmDownload);
                }
            }, url, ServerManager.DefaultTimeOut);
        }

        /// <summary>
        /// The dialog callback ignores which button was pressed: any answer schedules Startup again
        /// after three seconds.
        /// </summary>
        private void ShowIndexError(bool affirmDownload){

            CallSystemNotify(VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Resouce_Order_Download_Failed"), null, null, (bool sure) =>
            {
                StopLastWaitRetryStartup();   
                m_lastIndexRetryCoroutine = StartCoroutine(WaitToRetryStartup(affirmDownload));
            });
        }

        private void CallSystemNotify(string content, string cancelBtnName, string sureBtnName, Action<bool> callback)
        {
            // With no handler attached nothing happens, so ShowIndexError then never schedules its
            // retry and the flow stops at the error.
            if (systemNotifyCallback != null){
                systemNotifyCallback (content, cancelBtnName, sureBtnName, callback);
            }
        }

        private IEnumerator WaitToRetryStartup(bool affirmDownload)
        {
            // Clearing the handle before calling Startup matters, because Startup calls
            // StopLastWaitRetryStartup and would otherwise stop this running coroutine.
            yield return new WaitForSeconds(3);
            m_lastIndexRetryCoroutine = null;
            Startup(m_localPath, affirmDownload);
        }

        private void StopLastWaitRetryStartup()
        {
            if (m_lastIndexRetryCoroutine != null)
            {
                StopCoroutine(m_lastIndexRetryCoroutine);
                m_lastIndexRetryCoroutine = null;
            }
        }

        private void SetUITypeCallback(int uiType, Action callback, string str)
        {
            if (setUITypeCallback != null){
                setUITypeCallback(uiType, callback, str);
            }
        }

        public SEManifest GetLZCManifest()
        {
            // Returns null until a manifest has been fetched, and the entries reflect any removals
            // made by HandleLocalDownloadNoExistRes.
            return newManifest;
        }

        private IEnumerator CheckStreamAssetsManifest(string streamPath, string checkKey)
        {
            string manifestPath = streamPath + ManifestFileName;
            // The packaged manifest is read through WWW with a file URI rather than File I/O,
            // because on some platforms StreamingAssets sits inside the app archive.
            var murl = new Uri(manifestPath).AbsoluteUri;
            using (WWW mwww = new WWW(murl)) {
                while (!mwww.isDone) yield return null;

                if (mwww.error == null) {
                    Debug.Log("StreamAssets中存在本地:" + manifestPath);
                    var streamManifest = new SEManifest();
                    // Only a parsed packaged manifest can set the flag, and nothing here clears
                    // it, so DownloadManifest resets it before both checks and either check can
                    // turn it on. A missing or unreadable packaged manifest leaves it false.
                    if (streamManifest.LoadFromBytes(mwww.bytes, false)){
                        if (streamManifest.resMap.ContainsKey(checkKey) && oldManifest.resMap.ContainsKey(checkKey)){
                            ResInfo oldResInfo = oldManifest.resMap[checkKey];
                            ResInfo assetResInfo = streamManifest.resMap[checkKey];
                            // The version is compared by the entry's Size. With an old assets
                            // version of 12 and a packaged one of 15, packaged copies are used;
                            // with 15 against 15 they are not.
                            if (oldResInfo.Size < assetResInfo.Size){
                                m_downloadFromLocal = true;
                            }
                        }else{
                            // A version entry missing from either manifest also selects the
                            // packaged copies.
                            m_downloadFromLocal = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 处理清单文档报错
        /// </summary>
        /// <param name="error">错误描述</param>
        /// <param name="affirmDownload">手动确认下载[非强制更新]</param>
        private void HandleNetManifestError(string error, bool affirmDownload)
        {
            Debug.LogWarning("资源清单下载失败:" + error);
            // The first failure that looks like an SSL error, counted while the counter is still
            // 0, restarts Startup at once. Every other case, including reaching the limit, shows
            // the error dialog with its delayed retry.
            if (manifestErrorCount >= MaxManifestErrorCount || 
                error.Contains("SSLHandshakeException") ||
                error.Contains("SSLException") ||
                error.Contains("SSLProtocolException") ||
                error.Contains("SSLKeyException") ||
                error.Contains("SSLPeerUnverifiedException"))
            {
                if (manifestErrorCount == 0){
                    //https失败重新尝试一次
                    Startup(m_localPath, affirmDownload);
                }else{
                    ShowIndexError(affirmDownload);
                }
            }else{
                ShowIndexError(affirmDownload);
            }
            // The counter rises after the branch, so a second SSL-type failure goes to the dialog.
            manifestErrorCount++;
        }

        /// <summary>
        /// 检查是否需要更新大版本
        /// </summary>
        /// <returns></returns>
        private bool CheckNeedUpdateBigVersion()
        {
            bool needShowBigVersionNotify = false;
            // The check needs four things: a configured script version, a script entry in the new
            // manifest whose MD5 column differs from it, and a remote source. Packaged runs never
            // ask for a big update.
            if (!string.IsNullOrEmpty(SESingleton<ConfigManager>.Ins.scriptVersion) &&
                newManifest.resMap.ContainsKey(ScriptVersionKey) &&
                !newManifest.resMap[ScriptVersionKey].MD5.Equals(SESingleton<ConfigManager>.Ins.scriptVersion) &&
                !m_downloadFromLocal)
            {
                Debug.Log("Need Update Big Version!!!");
                needShowBigVersionNotify = true;

                // The caller stops the update when this returns true. The only way on is the UI
                // action, which opens updateUrl.
                SetUITypeCallback((int)RES_UPATE_UI_TYPE.NEED_UPATE_BIG, delegate()
                {
                    Application.OpenURL(SESingleton<ConfigManager>.Ins.updateUrl);
                },"");
            }
            return needShowBigVersionNotify;
        }

        private void UpdateVersionByResInfo(ResInfo ri)
        {
            // A null entry is ignored. The script version entry is never copied here, only the
            // assets and net-files Size values.
            if (ri != null)
            {
                if (ri.URL.Equals(AssetsVersionKey)){
                    SESingleton<ConfigManager>.Ins.assetsVersion = ri.Size.ToString();
                }

                if (ri.URL.Equals(NetFilesVersionKey)){
                    SESingleton<ConfigManager>.Ins.netFilesVersion = ri.Size.ToString();
                }
            }
        }

        private IEnumerator BeginCompareManifest(bool affirmDownload)
        {
            // While IsAuditBuilding is reported for a remote run, nothing is queued. The map
            // pruning still happens, but an empty queue skips the legacy deletion.
            bool canDownload = !VelnoTixSingleton<ServerManager>.Ins.IsAuditBuilding || m_downloadFromLocal;

            foreach (var nInfoValue in newManifest.resMap)
            {
                var resName = nInfoValue.Key;
                var nInfo = nInfoValue.Value;
                var oInfo = oldManifest.GetResInfo(resName);
                if (resName.Equals(ScriptVersionKey) ||
                    resName.Equals(AssetsVersionKey) ||
                    resName.Equals(NetFilesVersionKey))
                {
                    // Version entries take the old values, so ConfigManager shows the installed
                    // version until DownLoadQueue finishes without errors.
                    UpdateVersionByResInfo(oInfo);
                }
                else
                {
                    // Removing each matched key leaves oldManifest holding only entries the new
                    // manifest no longer lists, which WaitDeleteLegacyRes then deletes.
                    oldManifest.resMap.Remove(resName);

                    // Any non-zero CheckResFile code means fetch. The new entry is queued, and its
                    // URL goes into the key set.
                    if (canDownload && CheckResFile(oInfo, nInfo) != 0)
                    {
                        m_preDownLoadQueue.Enqueue(nInfo);
                        m_preDownLoadResKeySet.Add(nInfo.URL);

                        bytesToDownload += nInfo.Size;
                    }
                }
            }
            
            // With nothing to fetch, DownloadAll runs at once so DownLoadQueue can still record
            // version changes and report the end.
            if (m_preDownLoadQueue.Count <= 0)
            {
                DownloadAll();
                yield break;
            }

            // Legacy files are removed before copying starts, so an old file never lingers next to
            // the new set.
            yield return WaitDeleteLegacyRes();

            if (m_downloadFromLocal)
            {
                if (ResourceManager.UnneededExtractRes){
                    Debug.Log("检索资源到本地：" + m_preDownLoadQueue.Count);
                    SetUITypeCallback((int)RES_UPATE_UI_TYPE.READ_RES, null, null);
                }else{
                    Debug.Log("从本地解压：" + m_preDownLoadQueue.Count);
                    SetUITypeCallback((int)RES_UPATE_UI_TYPE.UPDATE_FROM_LOCAL, null, null);
                }
                DownloadAll();
            }else{
                Debug.Log("从远程下载：" + m_preDownLoadQueue.Count);
                //开始下载
                if (affirmDownload){
                    // The confirm text is the queued size in MB with two decimals: 5,242,880 bytes
                    // gives "5.00". DownloadAll runs only if the UI invokes the action.
                    SetUITypeCallback((int)RES_UPATE_UI_TYPE.NEED_CONFIRM, () =>
                    {
                        DownloadAll();
                    }, (bytesToDownload / (1024f * 1024f)).ToString("f2"));
                }else{
                    DownloadAll();
                }
            }
        }

        private IEnumerator WaitDeleteLegacyRes()
        {
            var shownUI = false;
            m_curDeleteCount = 0;
            foreach (KeyValuePair<string, ResInfo> riValue in oldManifest.resMap)
            {
                // Version keys stay in oldManifest because BeginCompareManifest never removes
                // them, so they are skipped here explicitly.
                if (riValue.Key.Equals(ScriptVersionKey) || 
                    riValue.Key.Equals(AssetsVersionKey) ||
                    riValue.Key.Equals(NetFilesVersionKey)){
                    continue;
                }

                var deletePath = m_localPath + riValue.Value.URL;
                // URLs that resolve outside the manifest's folder are logged and never deleted.
                if (!IsInLocalPath(deletePath))
                {
                    Debug.LogErrorFormat("资源路径无效:{0}", riValue.Value.URL);
                    continue;
                }
                if (File.Exists(deletePath))
                {
                    // The READ_RES UI is shown only once, on the first pause, so short deletion
                    // runs change nothing on screen.
                    if (++m_curDeleteCount > DeleteLegacyResCountPerFrame)
                    {
                        m_curDeleteCount = 0;
                        if (!shownUI){
                            shownUI = true;
                            SetUITypeCallback((int)RES_UPATE_UI_TYPE.READ_RES, null, null);
                        }
                        yield return null;
                    }
                    // A failed delete is logged and the loop carries on with the remaining files.
                    try
                    {
                        File.Delete(deletePath);
                    }
                    catch (Exception e) {
                        Debug.LogErrorFormat("删除资源'{0}'失败:{1}", riValue.Value.URL, e);
                    }
                }
            }
            m_curDeleteCount = 0;
        }

        private IEnumerator DownloadManifest(bool affirmDownload = true)
        {
            //初始化变量

            SetUITypeCallback((int)RES_UPATE_UI_TYPE.CHECK_GOOD, null, null);
            Debug.Log("Download:[" + m_localPath + "]");
            // Counters, queue and error list are reset on every run, since retries and the
            // packaged-to-remote restart reuse this component.
            bytesToDownload = 0;
            bytesDownloaded = 0;
            lastSpeedCheckTime = 0f;
            bytesDownloadedLastSpeedCheck = 0;
            currentDownloadSpeed = 0f;
            m_curDeleteCount = 0;
            
            m_errorResList.Clear();
            m_preDownLoadQueue.Clear();
            m_preDownLoadResKeySet.Clear();
            
            //第一步，加载StreamingAssets版本文件，并拉取最新文件数据
            //优先加载出来
            oldManifest = new SEManifest();
            // Without a local manifest the old map stays empty, so CheckResFile returns 1 for
            // every entry and everything is fetched.
            if (File.Exists(m_localManifestPath)){
                oldManifest.LoadFromFile(m_localManifestPath, false);
            }
            
            m_downloadFromLocal = false;
            yield return CheckStreamAssetsManifest(m_localDownloadPath, AssetsVersionKey);

            if (EnableNetFiles){
                yield return CheckStreamAssetsManifest(m_localDownloadNetFilesPath, NetFilesVersionKey);
            }

            //第二步，读取远程的Manifest文件列表
            string strPath = m_downloadFromLocal ? m_localDownloadPath : m_netPath;
            var murl = new Uri(strPath + ManifestFileName).AbsoluteUri;
            using (WWW mwww = new WWW(murl))
            {
                Debug.Log("Assets Downloading " + murl);
                while (!mwww.isDone)
                {
                    yield return null;
                }

                if (mwww.error != null)
                {
                    // This path has no yield break, but the else branch is skipped, so the
                    // coroutine simply ends after the error handling.
                    HandleNetManifestError(mwww.error, affirmDownload);
                }
                else
                {
                    newManifest = new SEManifest();
                    if (newManifest.LoadFromBytes(mwww.bytes, false))
                    {
                        // The big-version check runs before the net-files manifest is fetched, so
                        // a required app update stops the flow before any further request.
                        if (CheckNeedUpdateBigVersion())
                        {
                            yield break;
                        }

                        if (EnableNetFiles)
                        {
                            strPath = m_downloadFromLocal ? m_localDownloadNetFilesPath : m_netFilesPath;
                            murl = new Uri(strPath + ManifestFileName).AbsoluteUri;
                            using (WWW nwww = new WWW(murl))
                            {
                                Debug.Log("NetFiles Downloading " + murl);
                                while (!nwww.isDone)
                                {
                                    yield return null;
                                }

                                if (nwww.error != null)
                                {
                                    HandleNetManifestError(nwww.error, affirmDownload);
                                    yield break;
                                }

                                // The net-files manifest is merged into the same newManifest,
                                // passing true for the second argument, as BeginFixGame does for
                                // its net-files manifest.
                                if (!newManifest.LoadFromBytes(nwww.bytes, true))
                                {
                                    Debug.LogError("NetFiles清单解析失败,获取到的内容为:\n" + nwww.text);
                                    ShowIndexError(affirmDownload);
                                    yield break;
                                }
                            }
                        }

                        yield return BeginCompareManifest(affirmDownload);
                    }
                    else
                    {
                        Debug.LogError("资源清单解析失败,获取到的内容为:\n" + mwww.text);
                        ShowIndexError(affirmDownload);
                    }
                }
            }
        }

        public bool HasFile(string path)
        {
            return File.Exists(path);
        }

        public int CheckResFile(ResInfo oldInfo, ResInfo newInfo)
        {
            // The return codes are 1 for no old entry and 10 for no usable local file. Then 3 for
            // a different MD5, 4 for a different URL and 5 for a different Name, with 0 meaning up
            // to date. Callers only test for non-zero.
            if (oldInfo == null){
                return 1;
            }
            
            if (!File.Exists(m_localPath + oldInfo.URL))
            {
                // When ResourceManager.UnneededExtractRes is true, a missing local file is
                // acceptable if the packaged copy exists with the recorded size. That entry then
                // falls through to the MD5 comparison.
                if (!ResourceManager.UnneededExtractRes){
                    return 10;
                }else{
                    //检查需要拷贝的文件是否存在
                    string pkgPath = newInfo.IsNetFile ? m_localDownloadNetFilesPath + oldInfo.URL : m_localDownloadPath + oldInfo.URL;
                    if (!CheckFileExistsAndMatchSize(pkgPath, oldInfo.Size)){
                        return 10;
                    }
                }
            }

            if (oldInfo.MD5 != newInfo.MD5)
            {
                return 3;
            }
            if (oldInfo.URL != newInfo.URL)
            {
                return 4;
            }
            if (oldInfo.Name != newInfo.Name)
            {
                return 5;
            }
            return 0;
        }

        private bool IsInLocalPath(string path)
        {
            try
            {
                // The base is the manifest's folder with a trailing separator. With base
                // "/data/res/", URL "../x" resolves to "/data/x" and is rejected, and
                // "/data/res2/a" does not match either.
                string baseDir = Path.GetDirectoryName(Path.GetFullPath(m_localManifestPath));
                if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) && !baseDir.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                {
                    baseDir += Path.DirectorySeparatorChar;
                }
                string fullPath = Path.GetFullPath(path);
                // The comparison is ordinal and case-sensitive. Any exception from path
                // resolution, such as invalid characters, returns false.
                return fullPath.StartsWith(baseDir, StringComparison.Ordinal);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool CheckFileExistsAndMatchSize(string path, int size){
            var info = new FileInfo(path);
            // Only the length is compared, not the content.
            return info.Exists && info.Length == size;
        }

        private void DownloadAll()
        {
            // This also ends the calling coroutine, so DownloadAll has to be the last step of any
            // coroutine that calls it.
            StopAllCoroutines();   
            StartCoroutine(DownLoadQueue());
        }
        
        ResInfo GetOrCreateOldAssetsVersionResInfo()
        {
            ResInfo oldAssetsVersionResInfo = null;
            if (!oldManifest.resMap.TryGetValue(AssetsVersionKey, out oldAssetsVersionResInfo) || oldAssetsVersionResInfo == null){
                // A missing entry becomes version 0 with MD5 "0", so any real new version compares
                // as larger.
                oldAssetsVersionResInfo = new ResInfo(false){Name = AssetsVersionKey, URL = AssetsVersionKey, MD5 = "0", Size = 0};
            }
            return oldAssetsVersionResInfo;
        }

        ResInfo GetOrCreateOldNetFilesVersionResInfo()
        {
            ResInfo oldNetFilesRes = null;
            // Returns null when net files are off, and every caller checks for that before using
            // it.
            if (EnableNetFiles){
                if (!oldManifest.resMap.TryGetValue(NetFilesVersionKey, out oldNetFilesRes) || oldNetFilesRes == null){
                    oldNetFilesRes = new ResInfo(false){Name = NetFilesVersionKey, URL = NetFilesVersionKey, MD5 = "0", Size = 0};
                }
            }
            return oldNetFilesRes;
        }
        
        private IEnumerator DownLoadQueue()
        {
            var oldAssetsVersionResInfo = GetOrCreateOldAssetsVersionResInfo();
            var oldNetFilesVersionResInfo = GetOrCreateOldNetFilesVersionResInfo();

            //开始下载后生成新的本地清单
            if (m_preDownLoadQueue.Count > 0)
            {
                // The local manifest is recreated empty and filled line by line. On disk it lists
                // only the old version entries, the untouched entries and whatever has finished so
                // far.
                CheckFileDirOrCreate(m_localManifestPath);
                using (var fs = new FileStream (m_localManifestPath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
                {

                    //将已匹配的ResInfo写入新的本地清单
                    WriteResInfoToFile(oldAssetsVersionResInfo, fs);
                    if (oldNetFilesVersionResInfo != null){
                        WriteResInfoToFile(oldNetFilesVersionResInfo, fs);
                    }
                    foreach (var rInfo in newManifest.resMap)
                    {
                        // Unchanged entries are the new-manifest keys that are not queued. The
                        // script version entry is written here too, because only the assets and
                        // net-files keys are excluded.
                        if (!m_preDownLoadResKeySet.Contains(rInfo.Key) && !rInfo.Key.Equals(AssetsVersionKey) && !rInfo.Key.Equals(NetFilesVersionKey)){
                            WriteResInfoToFile(rInfo.Value, fs);
                        }
                    }
                    TryUpdateSpeedAndProgress();

                    //将队列中资源拷贝或文件下载
                    while (m_preDownLoadQueue.Count > 0)
                    {
                        var loadRes = m_preDownLoadQueue.Dequeue();
                        // The URL leaves the key set as soon as it leaves the queue.
                        m_preDownLoadResKeySet.Remove(loadRes.URL);
                        var mlocalPath = m_localPath + loadRes.URL;

                        if (!IsInLocalPath(mlocalPath))
                        {
                            Debug.LogErrorFormat("资源路径无效:{0}", loadRes.URL);
                            m_errorResList.Add(loadRes.URL);
                            continue;
                        }

                        // Packaged run with read-in-place: nothing is copied. A stale local copy
                        // is deleted and the entry is recorded as present.
                        if (ResourceManager.UnneededExtractRes && m_downloadFromLocal){

                            string pkgPath = loadRes.IsNetFile ? m_localDownloadNetFilesPath + loadRes.URL : m_localDownloadPath + loadRes.URL;
                            if (File.Exists(pkgPath)){
                                if (File.Exists(mlocalPath)){
                                    if (++m_curDeleteCount > DeleteLegacyResCountPerFrame)
                                    {
                                        m_curDeleteCount = 0;
                                        yield return null;
                                    }
                                    File.Delete(mlocalPath);
                                }

                                Debug.Log("Download(CheckSuccess):" + pkgPath);
                                WriteResInfoToFile(loadRes, fs);
                            }else{
                                Debug.Log("Download(CheckNoExist):" + pkgPath);
                                HandleLocalDownloadNoExistRes(loadRes, fs, mlocalPath);
                            }
                            if (fileFinishCallback != null){
                                fileFinishCallback(loadRes);
                            }
                        }else{
                            Debug.Log("Download:" + loadRes.URL);
                            // Remote runs, and packaged runs that still extract, fetch the bytes
                            // one file at a time.
                            yield return DownLoadCoroutine(loadRes, fs, mlocalPath);
                        }
                    }

                    // The stream is closed before WriteAllNewResInfo rewrites the same path.
                    fs.Flush();
                }

                // Only a run without errors replaces the file with the complete new manifest and
                // raises the version numbers. Otherwise the partial file stays for the next
                // attempt.
                if (m_errorResList.Count == 0){
                    UpdateVersionByResInfo(newManifest.GetResInfo(AssetsVersionKey));
                    UpdateVersionByResInfo(newManifest.GetResInfo(NetFilesVersionKey));
                    WriteAllNewResInfo();
                }
                
            }else{
                //重新检查大小
                var newAssetsVersionResInfo = newManifest.GetResInfo(AssetsVersionKey);
                var newNetFilesVersionResInfo = newManifest.GetResInfo(NetFilesVersionKey);
                // With nothing queued, the manifest is rewritten only when a version Size went up.
                // For example, old assets 12 and new 13 with no file changes still records 13.
                if ((newAssetsVersionResInfo != null || (EnableNetFiles && newNetFilesVersionResInfo != null)) && 
                    ((newAssetsVersionResInfo != null && newAssetsVersionResInfo.Size > oldAssetsVersionResInfo.Size) || 
                    (newNetFilesVersionResInfo != null && oldNetFilesVersionResInfo != null && newNetFilesVersionResInfo.Size > oldNetFilesVersionResInfo.Size ))){

                    if (!VelnoTixSingleton<ServerManager>.Ins.IsAuditBuilding || m_downloadFromLocal){
                        CheckFileDirOrCreate(m_localManifestPath);
                        WriteAllNewResInfo();
                    }
                }
                

                // While IsAuditBuilding holds for a remote run, ConfigManager keeps the old
                // versions, because nothing was fetched.
                if (VelnoTixSingleton<ServerManager>.Ins.IsAuditBuilding && !m_downloadFromLocal)
                {
                    UpdateVersionByResInfo(oldAssetsVersionResInfo);
                    UpdateVersionByResInfo(oldNetFilesVersionResInfo);
                }
                else{
                    UpdateVersionByResInfo(newAssetsVersionResInfo);
                    UpdateVersionByResInfo(newNetFilesVersionResInfo);
                }
            }

            //通知下载结束
            CallSystemNotify(null, null, null, null);
            GC.Collect();
            // A packaged pass never reaches finishCallback. It clears the flag and runs Startup
            // again with confirmation on, so the remote side is checked next.
            if (m_downloadFromLocal)
            {
                m_downloadFromLocal = false;
                Startup(m_localPath);
            }
            else
            {
                if (m_errorResList.Count > 0){
                    // The prompt names the first failed URL and the failure count. Confirming runs
                    // Startup without the size confirmation.
                    string content = VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Resouce_ReDownload", m_errorResList[0], m_errorResList.Count);
                    CallSystemNotify(content, null, VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Download"), OnReDownloadConfirm);
                }else{
                    if (finishCallback != null)
                    {
                        finishCallback(gameObject);
                    }
                }
            }
        }

        private void OnReDownloadConfirm(bool sure)
        {
            Startup(m_localPath, false);
        }

        private IEnumerator DownLoadCoroutine(ResInfo ri, FileStream fs, string localPath)
        {
            // The source follows two flags: packaged or remote, then net-files or assets base,
            // four combinations in all.
            string strPath = m_downloadFromLocal ? ri.IsNetFile ? m_localDownloadNetFilesPath : m_localDownloadPath : ri.IsNetFile ? m_netFilesPath : m_netPath;
            var murl = new Uri(strPath + ri.URL).AbsoluteUri;
            int reTryTimes = 0;

            string error = null;
            while (reTryTimes < 3)
            {
                using (WWW mwww = new WWW(murl))
                {
                    do
                    {
                        yield return null;
                        // Progress adds the finished files to the current file's manifest Size
                        // times the WWW fraction. At 40% of a 1000-byte file that adds 400.
                        TryUpdateSpeedAndProgress((int)(mwww.progress * ri.Size));
                    }
                    while (!mwww.isDone);

                    if (!string.IsNullOrEmpty(error = mwww.error))
                    {
                        // A failed packaged read is not retried. The file counts as done and
                        // HandleLocalDownloadNoExistRes decides what to keep.
                        if (m_downloadFromLocal){
                            Debug.Log("Ignore downloading from local:" + ri.URL);

                            bytesDownloaded += ri.Size;
                            HandleLocalDownloadNoExistRes(ri, fs, localPath);
                            if (fileFinishCallback != null){
                                fileFinishCallback(ri);
                            }
                            break;
                        }

                        reTryTimes++;
                        Debug.LogWarningFormat("资源'{0}'第{1}次下载失败:\n{2}", ri.URL, reTryTimes, error);
                    }
                    else
                    {
                        // The file is written before its manifest line, so a listed entry always
                        // has its bytes saved.
                        Save(localPath, mwww.bytes);

                        bytesDownloaded += ri.Size;
                        WriteResInfoToFile(ri, fs);
                        if (fileFinishCallback != null){
                            fileFinishCallback(ri);
                        }
                        break;
                    }
                }
            }

            // Only remote failures reach the error list and the notice. A packaged failure leaves
            // error set but is skipped here.
            if (!string.IsNullOrEmpty(error) && !m_downloadFromLocal){
                Debug.LogErrorFormat("资源'{0}'下载失败:\n{2}", ri.URL, reTryTimes, error);
                m_errorResList.Add(ri.URL);
                CallSystemNotify(VelnoTixSingleton<LanguageManager>.Ins.GetString("UIVELNOTIX_Resouce_Download_Failed") + "\n" + ri.URL, null, null, null);
            }
        }

        private void CheckFileDirOrCreate(string filePath)
        {
            // The path must contain a '/' or '\'; with none, LastIndexOfAny returns -1 and
            // Substring throws.
            string dirPath = filePath.Substring(0, filePath.LastIndexOfAny(new char[] { '/', '\\' }));
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
        }

        private void Save(string path, byte[] data)
        {
            CheckFileDirOrCreate(path);
            // FileMode.Create truncates an existing file, so a shorter new version leaves no old
            // bytes behind.
            using (var fs = new FileStream (path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                fs.Write(data, 0 , data.Length);
                fs.Flush();
            }
        }

        private void WriteAllNewResInfo()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var newValue in newManifest.resMap.Values)
            {
                sb.AppendFormat(ManifestLineFormat, newValue.Name, newValue.URL, newValue.MD5, newValue.Size);
            }
            // The whole file is replaced in newManifest's enumeration order, version entries
            // included.
            File.WriteAllBytes(m_localManifestPath, Encoding.UTF8.GetBytes(sb.ToString()));
        }

        private void HandleLocalDownloadNoExistRes(ResInfo ri, FileStream fs, string localPath)
        {
            ResInfo oldInfo;
            // The lookup uses the URL as the key in both manifests.
            oldManifest.resMap.TryGetValue(ri.URL, out oldInfo);

            if (oldInfo != null && File.Exists(localPath))
            {
                Debug.Log("Stream不存在,Local存在后将Local写入Manifest:" + ri.URL);
                // Keeping the local file means recording its old MD5 and Size in ri itself. ri is
                // the entry held in newManifest, so the later full rewrite keeps those values too.
                ri.MD5 = oldInfo.MD5;
                ri.Size = oldInfo.Size;
                WriteResInfoToFile(ri, fs);
            }
            else
            {
                Debug.Log("Stream不存在,Local也不存在将Res从NewManifest移除:" + ri.URL);
                // Removing the entry keeps it out of the full rewrite, and CheckResFile returns 1
                // for it next run.
                newManifest.resMap.Remove(ri.URL);
            }
        }

        private void WriteResInfoToFile(ResInfo info, FileStream fs)
        {
            string strValue = string.Format(ManifestLineFormat, info.Name, info.URL, info.MD5, info.Size);
            var bytes = Encoding.UTF8.GetBytes(strValue);
            fs.Write(bytes, 0, bytes.Length);
            // Each line is flushed on its own, so the file on disk follows progress even if the
            // run stops.
            fs.Flush();
        }
        
        private void TryUpdateSpeedAndProgress(int wwwBytes = 0)
        {
            var unscaledtime = Time.unscaledTime;
            // The first call measures from time 0, and calls closer together than the interval
            // report nothing.
            var delta = unscaledtime - lastSpeedCheckTime;
            if (delta >= DownloadCheckTimeInterval)
            {
                var bytesDownloadedNow = bytesDownloaded;
                if (delta > 0) // can't calc ratio if delta == 0
                {
                    lastSpeedCheckTime = unscaledtime;
                    bytesDownloadedNow = bytesDownloaded + wwwBytes;
                    int bytesDownloadSinceLastCheck = bytesDownloadedNow - bytesDownloadedLastSpeedCheck;
                    // Raw speed is in KB per second. 512,000 bytes over 0.5 s gives 1000, and with
                    // a previous speed of 600 the Lerp at 0.5 gives 800.
                    var rawSpeed = Mathf.Max(0, (bytesDownloadSinceLastCheck / delta) / 1024f);
                    currentDownloadSpeed = Mathf.Lerp(currentDownloadSpeed, rawSpeed, DownloadCheckTimeInterval);
                    bytesDownloadedLastSpeedCheck = bytesDownloadedNow;
                }

                // Nothing is reported when nothing is queued, which avoids a total of zero.
                if (totalProgressCallback != null && bytesToDownload != 0) {
                    totalProgressCallback(bytesDownloadedNow, bytesToDownload, currentDownloadSpeed);
                }
            }
        }

        
        public void StopAll()
        {
            // Stops the server check, the pending retry and every coroutine of this component, but
            // leaves manifests, queue and counters as they are.
            VelnoTixSingleton<ServerManager>.Ins.StopLastCheckResourceCorutine();
            StopLastWaitRetryStartup();

            StopAllCoroutines();
        }
        
        #region 修复游戏
        public void StartFixGame(string localPath)
        {
            // GetFullPath keeps a trailing separator, and callers need one: the manifest path and
            // the relative URLs in GenFixResInfo both cut or join at this prefix.
            m_fixLocalPath = Path.GetFullPath(localPath);
            m_fixLocalManifestPath = m_fixLocalPath + ManifestFileName;

            // Any download in progress is stopped first, so the two flows never write the manifest
            // at the same time.
            StopAll();
            CallStartFixGame();
            StartCoroutine(BeginFixGame());
        }

        private IEnumerator BeginFixGame()
        {
            CallUpdateFixGame(0, null);
            var localParentDir = new DirectoryInfo(m_fixLocalPath);
            var localManifest = new SEManifest();

            //先从StreamAsset读取Manifest
            {
                var url = new Uri(m_localDownloadPath + ManifestFileName).AbsoluteUri;
                using (WWW www = new WWW(url))
                {
                    yield return www;
                    if (string.IsNullOrEmpty(www.error))
                    {
                        localManifest.LoadFromBytes(www.bytes, false);
                    }
                }
            }
            CallUpdateFixGame(0.05f, null);
            {
                var url = new Uri(m_localDownloadNetFilesPath + ManifestFileName).AbsoluteUri;
                using (WWW www = new WWW(url))
                {
                    yield return www;
                    if (string.IsNullOrEmpty(www.error))
                    {
                        localManifest.LoadFromBytes(www.bytes, true);
                    }
                }
            }
            CallUpdateFixGame(0.1f, null);

            //读取本地目录的文件并创建资源信息
            bool success = true;

            // A missing folder means no files are scanned, and the manifest is built from the
            // packaged entries alone.
            if (localParentDir.Exists)
            {
                var files = localParentDir.GetFiles("*", SearchOption.AllDirectories);

                if (files != null && files.Length > 0)
                {
                    yield return null;

                    var i = 0;
                    var iMax = files.Length;
                    while (i < iMax)
                    {
                        var progress = (float)i / iMax;
                        // Progress goes from 0.1 to 1.0 across the files. At file 50 of 200 it is
                        // 0.1 + 0.9 × 0.25 = 0.325.
                        progress = 0.1f + progress * 0.9f;
                        var file = files[i];

                        ResInfo resInfo = null;
                        if (!IsIgnorePath(file.FullName))
                        {
                            resInfo = GenFixResInfo(files[i]);
                            if (resInfo != null)
                            {
                                // Entries are keyed by the forward-slash relative path, which
                                // replaces the packaged entry for the same URL.
                                localManifest.resMap[resInfo.URL] = resInfo;
                            }
                            else
                            {
                                // One file that cannot be hashed aborts the scan. The manifest is
                                // then not written, and the end broadcast carries false.
                                success = false;
                                break;
                            }

                            CallUpdateFixGame(progress, resInfo);
                            //为了防止ANR加上yield
                            yield return null;
                        }
                        else
                        {
                            // Ignored files still report progress but are not yielded on, so they
                            // cost no frame.
                            CallUpdateFixGame(progress, resInfo);
                        }

                        i++;
                    }
                }
            }

            CallUpdateFixGame(1, null);
            if (success)
            {
                StringBuilder sb = new StringBuilder();
                foreach (ResInfo info in localManifest.resMap.Values)
                {
                    sb.AppendFormat(ManifestLineFormat, info.Name, info.URL, info.MD5, info.Size);
                }
                // A missing script entry is written with the configured script version in both the
                // MD5 and Size columns.
                if (!localManifest.resMap.ContainsKey(ScriptVersionKey)){
                    sb.AppendFormat(ManifestLineFormat, ScriptVersionKey, ScriptVersionKey, SESingleton<ConfigManager>.Ins.scriptVersion, SESingleton<ConfigManager>.Ins.scriptVersion);
                }
                // Missing assets and net-files entries are written as version 0, so the next
                // Startup sees any published version as newer.
                if (!localManifest.resMap.ContainsKey(AssetsVersionKey)){
                    sb.AppendFormat(ManifestLineFormat, AssetsVersionKey, AssetsVersionKey, 0, 0);
                }
                if (!localManifest.resMap.ContainsKey(NetFilesVersionKey)){
                    sb.AppendFormat(ManifestLineFormat, NetFilesVersionKey, NetFilesVersionKey, 0, 0);
                }
                CheckFileDirOrCreate(m_fixLocalManifestPath);
                File.WriteAllBytes(m_fixLocalManifestPath, Encoding.UTF8.GetBytes(sb.ToString()));
            }

            GC.Collect();
            // One frame passes after GC.Collect before listeners are told the scan ended.
            yield return null;

            CallEndFixGame(success);
        }

        private ResInfo GenFixResInfo(FileInfo file)
        {
            ResInfo resInfo = null;
            try
            {
                var fullName = file.FullName;//绝对路径
                var localName = file.Name;
                var localRelativePath = fullName.Substring(m_fixLocalPath.Length).Replace('\\', '/');
                var localMd5 = MD5Util.GetFileMD5(fullName, false);
                // The length is cast to int, the type of every Size column here.
                var size = (int)file.Length;

                resInfo = new ResInfo(false);
                resInfo.Name = localName;
                resInfo.URL = localRelativePath;
                resInfo.Size = size;
                resInfo.MD5 = localMd5;
            }
            catch (Exception e)
            {
                // Returns null after logging, which stops the whole scan.
                Debug.LogWarningFormat("获取资源修复信息失败[{0}]:\n{1}", file.FullName, e.ToString());
            }
            return resInfo;
        }

        private bool IsIgnorePath(string filePath)
        {
            // The name test is a suffix match, so any file whose name ends with "Manifest.txt" is
            // skipped as well as the manifest itself.
            if (filePath == null
                || filePath.EndsWith(ManifestFileName)
                || filePath.EndsWith(".DS_Store")
                )
                return true;
            return false;
        }

        private void CallStartFixGame()
        {
            SEMessenger.Broadcast(OnStartFixGame);
        }

        private void CallEndFixGame(bool success)
        {
            SEMessenger<bool>.Broadcast(OnEndFixGame, success);
        }

        private void CallUpdateFixGame(float progress, ResInfo resInfo)
        {
            // resInfo is null for the fixed progress steps and for ignored files.
            SEMessenger<float, ResInfo>.Broadcast(OnUpdateFixGame, progress, resInfo);
        }

        /// <summary>
        /// Both are set by StartFixGame and used only by the fix-game region.
        /// </summary>
        private string m_fixLocalPath;
        private string m_fixLocalManifestPath;
        #endregion
    }
}
