/*
 * Fetches JSON over HTTP with Unity's WWW inside coroutines and reports every outcome to a caller
 * callback as a WWWJsonEventArgs. BeginWWWRequest does the shared work: it polls the download once
 * per frame, applies a timeout, parses the body with SimpleJSON, optionally runs an internal
 * parser, and then calls the callback. RequestCheckResource routes its response through
 * InternalParseResResult, which fills the cached ResourceInfo and raw JSON object. The version and
 * URI properties then pick the "new" or "old" values from that cache, depending on the
 * force-upgrade flag and the local script version. Resource-check and server-list requests each
 * keep their last coroutine handle, so starting one stops the previous one of the same kind, while
 * custom GET/POST requests run side by side.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using SimpleJSON;

namespace VELNOTIX
{
    /// <summary>
    /// Requests are started with StartCoroutine on this component. The parsed resource-check result
    /// stays cached here until the next check or an explicit reset.
    /// </summary>
    public class ServerManager : VelnoTixSingleton<ServerManager>
    {
        /// <summary>
        /// 默认超时时间
        /// </summary>
        public const float DefaultTimeOut = 10f;

        /// <summary>
        /// 资源信息
        /// </summary>
        private ResourceInfo m_resInfo = null;
        /// <summary>
        /// 验证资源服务器返回的json
        /// </summary>
        private JSONObject m_resResultJSONObject = null;

        /// <summary>
        /// 上一个请求资源的携程
        /// </summary>
        private Coroutine m_lastCheckResourceCoroutine = null;
        /// <summary>
        /// 上一个请求服务器列表的携程
        /// </summary>
        private Coroutine m_lastServerListCoroutine = null;

        void Awake()
        {
            // The properties below read m_resInfo without a null check, so it has to exist before
            // any request or property access.
            m_resInfo = new ResourceInfo();
        }

        /// <summary>
        /// 开始 获取返回json的请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="callback"></param>
        /// <param name="timeout">超时时间 秒</param>
        /// <param name="containsClientVersion">请求时类包含客户端版本号</param>
        /// <returns></returns>
        public IEnumerator BeginWWWRequest(Action<WWWJsonEventArgs> callback, Action resetCoroutineCallback, string url, float timeout, Action<JSONNode> internalParseResult = null, bool containsClientVersion = true, byte[] postData = null)
        {
            // The header dictionary is always passed, even when empty, so WWW gets the same
            // constructor arguments on every path.
            Dictionary<string, string> header = new Dictionary<string, string>();
            if (containsClientVersion)
            {
                // A null version is turned into an empty string, so when containsClientVersion is
                // true the header is sent with some value.
                string version = SESingleton<ConfigManager>.Ins.scriptVersion ?? string.Empty;
                header["client_version"] = version;
            }
            using (WWW www = new WWW(url, postData, header))
            {
                Debug.LogFormat("request www:{0}", url);
                string text = null;
                JSONNode resultJsonData = null;
                WWWJsonEventResultType errorCode = WWWJsonEventResultType.Success;
                string errorMsg = null;

                // Wait for download to complete
                float costTime = 0f;
                bool www_isDone = false;
                // Yields before the first isDone check, so the callback never runs in the same
                // frame as the call that started the request.
                while (true)
                {
                    yield return null;
                    www_isDone = www.isDone;
                    // Time.deltaTime is scaled game time, so the timeout follows Time.timeScale.
                    // With timeout 10 at 60 fps, about 600 frames pass before it fires, and if
                    // timeScale is 0 it never fires.
                    costTime += Time.deltaTime;
                    // A timeout of zero or less disables this branch, so the loop waits only for
                    // isDone.
                    if (!www_isDone && timeout > 0f && costTime >= timeout)
                    {
                        // On timeout the message is set here, which makes the later errorMsg ==
                        // null test skip the WWW error and parse steps entirely.
                        errorMsg = "request timeout";
                        errorCode = WWWJsonEventResultType.NetError;
                        Debug.LogWarningFormat("request timeout \"{0}\"", url);
                    }
                    else if (!www_isDone)
                    {
                        continue;
                    }
                    break;
                }
                // errorMsg is still null only when the download finished before the timeout.
                if (errorMsg == null)
                {
                    errorMsg = www.error;
                    if (string.IsNullOrEmpty(errorMsg))
                    {
                        //返回成功
                        if (resetCoroutineCallback != null)
                        {
                            // The stored coroutine handle is cleared before the user callback
                            // runs, on success, network error and timeout alike. A new request
                            // started from inside the callback therefore keeps its fresh handle.
                            resetCoroutineCallback();
                        }
                        try
                        {
                            text = www.text;
                            // Only the parse and the internal parser are inside the try. Text is
                            // read before parsing, so Text is still reported even when parsing
                            // fails.
                            resultJsonData = JSON.Parse(text);

                            if (internalParseResult != null)
                            {
                                // Exceptions thrown by the internal parser, such as a failed field
                                // cast, also land in the catch. The parser is then called again
                                // with null and the result is reported as ParseError.
                                internalParseResult(resultJsonData);
                            }

                        }
                        catch (Exception e)
                        {
                            if (internalParseResult != null)
                            {
                                // Calling the internal parser with null lets it clear any partly
                                // filled state left from the failed attempt.
                                internalParseResult(null);
                            }
                            Debug.LogErrorFormat("failed parse \"{0}\"\n{1}", url, e);
                            errorMsg = "parse error";
                            errorCode = WWWJsonEventResultType.ParseError;
                        }
                    }
                    else
                    {
                        //返回失败
                        Debug.LogWarningFormat("failed request \"{0}\"\n{1}", url, errorMsg);

                        if (resetCoroutineCallback != null)
                        {
                            resetCoroutineCallback();
                        }
                        // On a network error, text and resultJsonData stay null, so the callback
                        // gets only the error type and WWW's message.
                        errorCode = WWWJsonEventResultType.NetError;
                    }
                }
                else
                {
                    // Timeout path: the internal parser is not called, so cached resource data
                    // keeps whatever RequestCheckResource reset it to before the request.
                    if (resetCoroutineCallback != null)
                    {
                        resetCoroutineCallback();
                    }
                }

                // Built on every path. On failure, ResultNode and usually Text are null, so
                // callers should check Success first.
                WWWJsonEventArgs args = new WWWJsonEventArgs(errorCode, errorMsg, resultJsonData, text);
                if (callback != null)
                {
                    // Exceptions from the user callback are logged and do not escape the coroutine.
                    try
                    {
                        callback(args);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }

        /// <summary>
        /// json解析后的数据
        /// </summary>
        public ResourceInfo ResInfo
        {
            get
            {
                return m_resInfo;
            }
        }

        /// <summary>
        /// 验证资源时，服务器返回的消息
        /// </summary>
        public JSONObject ResResultJSONObject
        {
            get
            {
                return m_resResultJSONObject;
            }
        }

        /// <summary>
        /// True only after a successful parse stored the response object. ResetResResultInfo and
        /// failed parses set it back to false.
        /// </summary>
        public bool IsValidRes
        {
            get
            {
                return m_resResultJSONObject != null;
            }
        }

        /// <summary>
        /// All five version and URI properties share one rule. The new values win when the upgrade
        /// is forced or when the local ScriptVersionNum is at least newScriptVersion, and the old
        /// values win otherwise. Example: local 5, new 6, not forced gives the old values; local 6
        /// gives the new ones.
        /// </summary>
        public string UpgradeUri
        {
            get
            {
                if (m_resInfo.forceUpgrade)
                {
                    //强制升级 必须用最新升级包地址
                    return m_resInfo.newUpgradeUri;
                }
                else
                {
                    //非强制升级 就用对应的升级地址
                    if (SESingleton<ConfigManager>.Ins.ScriptVersionNum >= m_resInfo.newScriptVersion)
                    {
                        return m_resInfo.newUpgradeUri;
                    }
                    else
                    {
                        return m_resInfo.oldUpgradeUri;
                    }
                }
            }
        }

        /// <summary>
        /// Same new/old rule as UpgradeUri, applied to the script version number.
        /// </summary>
        public int ScriptVersion
        {
            get
            {
                if (m_resInfo.forceUpgrade)
                {
                    //强制升级
                    return m_resInfo.newScriptVersion;
                }
                else
                {
                    //非强制升级 就用对应的升级地址
                    if (SESingleton<ConfigManager>.Ins.ScriptVersionNum >= m_resInfo.newScriptVersion)
                    {
                        return m_resInfo.newScriptVersion;
                    }
                    else
                    {
                        return m_resInfo.oldScriptVersion;
                    }
                }
            }
        }

        /// <summary>
        /// Same new/old rule, choosing the assets version. The choice still depends on the script
        /// version comparison, not on any assets version.
        /// </summary>
        public int AssetsVersion
        {
            get
            {
                if (m_resInfo.forceUpgrade)
                {
                    //强制升级
                    return m_resInfo.newAssetsVersion;
                }
                else
                {
                    //非强制升级 就用对应的升级地址
                    if (SESingleton<ConfigManager>.Ins.ScriptVersionNum >= m_resInfo.newScriptVersion)
                    {
                        return m_resInfo.newAssetsVersion;
                    }
                    else
                    {
                        return m_resInfo.oldAssetsVersion;
                    }
                }
            }
        }

        /// <summary>
        /// Same new/old rule, applied to the net files URI.
        /// </summary>
        public string NetFilesUri
        {
            get
            {
                if (m_resInfo.forceUpgrade)
                {
                    //强制升级 必须用最新升级包地址
                    return m_resInfo.newNetFilesUri;
                }
                else
                {
                    //非强制升级 就用对应的升级地址
                    if (SESingleton<ConfigManager>.Ins.ScriptVersionNum >= m_resInfo.newScriptVersion)
                    {
                        return m_resInfo.newNetFilesUri;
                    }
                    else
                    {
                        return m_resInfo.oldNetFilesUri;
                    }
                }
            }
        }

        /// <summary>
        /// Same new/old rule, applied to the net files version.
        /// </summary>
        public int NetFilesVersion
        {
            get
            {
                if (m_resInfo.forceUpgrade)
                {
                    //强制升级
                    return m_resInfo.newNetFilesVersion;
                }
                else
                {
                    //非强制升级 就用对应的升级地址
                    if (SESingleton<ConfigManager>.Ins.ScriptVersionNum >= m_resInfo.newScriptVersion)
                    {
                        return m_resInfo.newNetFilesVersion;
                    }
                    else
                    {
                        return m_resInfo.oldNetFilesVersion;
                    }
                }
            }
        }

        public string AuditBuildID
        {
            get
            {
                return m_resInfo.auditBuildID;
            }
        }

        /// <summary>
        /// 需要强制升级
        /// </summary>
        public bool ForceUpgrade
        {
            get
            {
                return m_resInfo.forceUpgrade;
            }
        }
        /// <summary>
        /// 需要停服
        /// </summary>
        public bool IsMaintenance
        {
            get
            {
                return m_resInfo.isMaintenance;
            }
        }

        /// <summary>
        /// 是否为审核服
        /// </summary>
        public bool IsAuditBuilding
        {
            get
            {
                string currID = SESingleton<ConfigManager>.Ins.BuildID;
                string auditID = AuditBuildID;
                // A null or empty local build ID never counts as audit, even if the server's audit
                // ID is also empty or missing.
                return !string.IsNullOrEmpty(currID) && currID == auditID;
            }
        }

        /// <summary>
        /// 验证资源服务器是否有更新
        /// </summary>
        /// <param name="callback">请求完成后的返回</param>
        /// <param name="customURL">自定义URL</param>
        /// <param name="timeout">超时时间</param>
		public void RequestCheckResource(Action<WWWJsonEventArgs> callback, string customURL = null, float timeout = DefaultTimeOut)
        {
            // A custom URL is used as given. Only the configured default gets the lowercased
            // platform path substituted at "{0}".
            string url = customURL;
            if (string.IsNullOrEmpty(url))
            {
                url = SESingleton<ConfigManager>.Ins.ResUrl;
                if (url.Contains("{0}"))
                {
                    url = string.Format(url, ResourceManager.GetPlatformPath().ToLower());
                }
            }
            // Clearing the cache before the request means stale results are never visible while it
            // runs or after it fails.
            ResetResResultInfo();

            // Stopping the previous check first means only the latest check can write into
            // m_resInfo.
            StopLastCheckResourceCorutine();
            m_lastCheckResourceCoroutine = StartCoroutine(BeginWWWRequest(callback, () =>
            {
                m_lastCheckResourceCoroutine = null;
            }, url, timeout, InternalParseResResult));
        }

        /// <summary>
        /// 内部使用：解析验证服务器返回
        /// </summary>
        /// <param name="resultJson"></param>
        private void InternalParseResResult(JSONNode resultJson)
        {
            if (resultJson != null)
            {
                m_resResultJSONObject = resultJson.AsObject;
                // upgradeVersion is read as "script.assets"; for example "12.3" gives
                // newScriptVersion 12 and newAssetsVersion 3. Parts after the second are ignored.
                // A non-numeric part becomes 0 through int.TryParse, and with fewer than two parts
                // both fields keep their current values.
                string temp = (string)m_resResultJSONObject["upgradeVersion"];
                temp = temp.Trim();
                string[] substrs = temp.Split('.');
                if (substrs.Length >= 2)
                {
                    int.TryParse(substrs[0], out m_resInfo.newScriptVersion);
                    int.TryParse(substrs[1], out m_resInfo.newAssetsVersion);
                }
                m_resInfo.newUpgradeUri = (string)m_resResultJSONObject["upgradeUri"];

                temp = (string)m_resResultJSONObject["oldUpgradeVersion"];
                substrs = temp != null ? temp.Trim().Split('.') : null;
                // When no usable old version is sent, the old fields copy the new ones. The
                // new/old choice in the properties then returns the same result either way.
                if (substrs == null || substrs.Length < 2)
                {
                    //老版本兼容
                    m_resInfo.oldScriptVersion = m_resInfo.newScriptVersion;
                    m_resInfo.oldAssetsVersion = m_resInfo.newAssetsVersion;
                    m_resInfo.oldUpgradeUri = m_resInfo.newUpgradeUri;
                }
                else
                {
                    int.TryParse(substrs[0], out m_resInfo.oldScriptVersion);
                    int.TryParse(substrs[1], out m_resInfo.oldAssetsVersion);
                    m_resInfo.oldUpgradeUri = (string)m_resResultJSONObject["oldUpgradeUri"];
                }

                temp = (string)m_resResultJSONObject["generalResourceConfigVersion"];
                // The net files version is parsed only when the field exists. Otherwise it keeps
                // the value it had after the reset.
                if (temp != null)
                {
                    int.TryParse(temp, out m_resInfo.newNetFilesVersion);
                }
                m_resInfo.newNetFilesUri = (string)m_resResultJSONObject["generalResourceConfigUri"];

                temp = (string)m_resResultJSONObject["generalOldResourceConfigVersion"];
                // An empty or missing old net files version makes the old fields mirror the new
                // ones, just as for the upgrade version.
                if (!string.IsNullOrEmpty(temp))
                {
                    int.TryParse(temp, out m_resInfo.oldNetFilesVersion);
                    m_resInfo.oldNetFilesUri = (string)m_resResultJSONObject["generalOldResourceConfigUri"];
                }
                else
                {
                    //老版本兼容
                    m_resInfo.oldNetFilesVersion = m_resInfo.newNetFilesVersion;
                    m_resInfo.oldNetFilesUri = m_resInfo.newNetFilesUri;
                }

                m_resInfo.auditBuildID = (string)m_resResultJSONObject["auditBuildId"];
                // forceUpgrade and isMaintenance are read last. Their values drive the new/old
                // choice in every version property.
                m_resInfo.forceUpgrade = (bool)m_resResultJSONObject["forceUpgrade"];
                m_resInfo.isMaintenance = (bool)m_resResultJSONObject["isMaintenance"];
            }
            else
            {
                //资料有问题 重置更新
                ResetResResultInfo();
            }
        }

        /// <summary>
        /// 停止上一次请求资源请求
        /// </summary>
        public void StopLastCheckResourceCorutine()
        {
            if (m_lastCheckResourceCoroutine != null)
            {
                // A stopped request never reaches its callback or its reset callback, so the
                // handle is cleared here instead.
                StopCoroutine(m_lastCheckResourceCoroutine);
                m_lastCheckResourceCoroutine = null;
            }
        }



        /// <summary>
        /// 重置验证资源的缓存信息
        /// </summary>
        public void ResetResResultInfo()
        {
            // Clears both the parsed fields and the raw object, so IsValidRes and every property
            // change together.
            m_resInfo.ResetInfo();
            m_resResultJSONObject = null;
        }

        #region 服务器列表

        #region 服务器列表
        /// <summary>
        /// 获取server列表
        /// </summary>
        /// <param name="customURL">自定义URL</param>
        public void RequestServerList(Action<WWWJsonEventArgs> callback, string myIP = null, string customURL = null, float timeout = DefaultTimeOut)
        {
            string url = customURL;
            if (string.IsNullOrEmpty(url))
            {
                // Unlike the resource check, the default server-list URL gets no platform
                // substitution.
                url = SESingleton<ConfigManager>.Ins.GameSrvUrl;
            }
            if (!string.IsNullOrEmpty(myIP))
            {
                // The IP is appended with a leading "?", so the base URL is used exactly as given,
                // with no other query parameters merged in.
                url += "?ip=" + myIP;
            }

            // Only one server-list request is in flight at a time; starting a new one cancels the
            // old one's callback.
            StopLastServerListCoroutine();
            m_lastServerListCoroutine = StartCoroutine(BeginWWWRequest(callback, () =>
            {
                m_lastServerListCoroutine = null;
            }, url, timeout));
        }

        /// <summary>
        /// 停止上一次服务器列表请求
        /// </summary>
        public void StopLastServerListCoroutine()
        {
            if (m_lastServerListCoroutine != null)
            {
                StopCoroutine(m_lastServerListCoroutine);
                m_lastServerListCoroutine = null;
            }
        }
        #endregion

        #region 自定义请求
        /// <summary>
        /// 搚接自定义网站并返回
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="url"></param>
        /// <param name="timeout"></param>
        /// <param name="containsClientVersion"></param>
        /// <returns></returns>
        public Coroutine RequestCustomUrl(Action<WWWJsonEventArgs> callback, string url, float timeout = DefaultTimeOut, bool containsClientVersion = true)
        {
            // No reset callback is passed and the handle is not stored, so these requests can
            // overlap. The caller must keep the returned Coroutine if it wants to stop one.
            return StartCoroutine(BeginWWWRequest(callback, null, url, timeout, null, containsClientVersion));
        }

        /// <summary>
        /// Get接自定义网站并返回
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="url"></param>
        /// <param name="timeout"></param>
        /// <param name="containsClientVersion"></param>
        /// <returns></returns>
        public Coroutine RequestGetCustomUrl(Action<WWWJsonEventArgs> callback, string url, Dictionary<string,string> paramsDic, float timeout = DefaultTimeOut, bool containsClientVersion = true)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(url);
            // A trailing "?" is removed so the loop's own "?" is not doubled. For example
            // "api/list?" with x=1 and y=2 becomes "api/list?x=1&y=2", with pairs in dictionary
            // enumeration order.
            if (sb[sb.Length - 1] == '?')
            {
                sb.Remove(sb.Length - 1, 1);
            }
            // With null or empty parameters, the URL is sent without the trailing "?" that was
            // just removed.
            if (paramsDic != null && paramsDic.Count > 0)
            {
                bool wroteFirst = false;
                foreach (var kv in paramsDic)
                {
					// The flag becomes true after the first pair, so '?' is written once and '&' is
					// written before every later pair. Keys and values are not URL-encoded.
					if (wroteFirst)
                    {
                        sb.Append('&');
                    }
                    else
                    {
						// Chooses "?" even when the URL already holds a query part, so parameters
						// are always written as a fresh query string.
						sb.Append('?');
                        wroteFirst = true;
                    }
                    sb.AppendFormat("{0}={1}", kv.Key, kv.Value);
                }
            }
            return StartCoroutine(BeginWWWRequest(callback, null, sb.ToString(), timeout, null, containsClientVersion));
        }
        
        /// <summary>
        /// Post接自定义网站并返回
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="url"></param>
        /// <param name="timeout"></param>
        /// <param name="containsClientVersion"></param>
        /// <returns></returns>
        public Coroutine RequestPostCustomUrl(Action<WWWJsonEventArgs> callback, string url, Dictionary<string, string> paramsDic, float timeout = DefaultTimeOut, bool containsClientVersion = true)
        {
            // With null or empty parameters, postData stays null and is passed to WWW unchanged.
            byte[] postData = null;
            if (paramsDic != null && paramsDic.Count > 0)
            {
                JSONObject jsonBody = new JSONObject();
                foreach (var kv in paramsDic)
                {
                    // Every value is stored as a JSON string, so { a: "1" } is sent as a string
                    // field, never as a number.
                    jsonBody[kv.Key] = kv.Value;
                }
                // The body is UTF-8 JSON text. No content-type header is added here beyond the
                // optional client_version.
                postData = System.Text.Encoding.UTF8.GetBytes(jsonBody.ToString());
            }
            return StartCoroutine(BeginWWWRequest(callback, null, url, timeout, null, containsClientVersion, postData));
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// 带事件参数的WWW请求 返回类型
    /// </summary>
    public class WWWJsonEventArgs
    {
        /// <summary>
        /// Fields are set only through the constructor and exposed read-only, so callbacks cannot
        /// change a shared result.
        /// </summary>
        private WWWJsonEventResultType m_resultType;
        private string m_text;
        private string m_errorMsg;
        private JSONNode m_resultNode;

        /// <summary>
        /// 返回类型
        /// </summary>
        public WWWJsonEventResultType ErrorType
        {
            get { return m_resultType; }
        }

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool Success
        {
            // Only Success counts as success. NetError and ParseError both make this false,
            // whatever Text holds.
            get { return m_resultType == WWWJsonEventResultType.Success; }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg
        {
            get { return m_errorMsg; }
        }

        /// <summary>
        /// 解析前的结果
        /// </summary>
        public string Text
        {
            get { return m_text; }
        }

        /// <summary>
        /// 解析后的结果
        /// </summary>
        public JSONNode ResultNode
        {
            get { return m_resultNode; }
        }

        /// <summary>
        /// Leaves every field at its default, so Text, ErrorMsg and ResultNode are null.
        /// </summary>
        public WWWJsonEventArgs() { }
        /// <summary>
        /// Takes the values exactly as BeginWWWRequest gathered them. On success, errorMsg is the
        /// empty or null WWW error.
        /// </summary>
        public WWWJsonEventArgs(WWWJsonEventResultType errorType, string errorMsg, JSONNode resultNode, string text)
        {
            this.m_resultType = errorType;
            this.m_errorMsg = errorMsg;
            this.m_resultNode = resultNode;
            this.m_text = text;
        }
    }
}
