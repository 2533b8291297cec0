using System;
using System.Collections;
using UnityEngine;
using SimpleJSON;

namespace VELNOTIX
{
    /// <summary>
    /// The start-up settings read from StreamingAssets (Config.txt), plus the resource versions
    /// that DownloadManager records.
    /// </summary>
    public class ConfigManager
    {
        public string scriptVersion;
        public string BuildID;
        public string ResUrl;
        public string ResUrlStandby;
        public string GameSrvUrl;
        public string updateUrl;

        /// <summary>
        /// Set by DownloadManager from the manifests, not read from the file.
        /// </summary>
        public string assetsVersion;
        public string netFilesVersion;

        /// <summary>
        /// The whole parsed file, for keys without a field of their own. Null until a file loads.
        /// </summary>
        private JSONNode m_config;

        /// <summary>
        /// scriptVersion as a number; 0 when it is missing or not a number.
        /// </summary>
        public int ScriptVersionNum
        {
            get
            {
                int version;
                int.TryParse(scriptVersion, out version);
                return version;
            }
        }

        /// <summary>
        /// Reads StreamingAssets/name and fills the fields. The callback gets false when the file
        /// cannot be read or is not JSON, and the fields then keep their old values.
        /// </summary>
        public IEnumerator LoadConfigFile(string name, Action<bool> callback)
        {
            string path = Application.streamingAssetsPath + "/" + name;
            bool success = false;
            using (WWW www = new WWW(new Uri(path).AbsoluteUri))
            {
                while (!www.isDone)
                {
                    yield return null;
                }

                if (string.IsNullOrEmpty(www.error))
                {
                    JSONNode node = null;
                    try
                    {
                        node = JSON.Parse(www.text);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("Config parse failed:" + path + "\n" + e.Message);
                    }

                    if (node != null)
                    {
                        m_config = node;
                        scriptVersion = node["scriptVersion"].Value;
                        BuildID = node["BuildID"].Value;
                        ResUrl = node["ResUrl"].Value;
                        ResUrlStandby = node["ResUrlStandby"].Value;
                        GameSrvUrl = node["GameSrvUrl"].Value;
                        updateUrl = node["updateUrl"].Value;
                        success = true;
                    }
                }
                else
                {
                    Debug.LogError("Config load failed:" + path + "\n" + www.error);
                }
            }

            if (callback != null)
            {
                callback(success);
            }
        }

        /// <summary>
        /// A boolean setting of the file; false when it is missing or no file was loaded.
        /// </summary>
        public bool GetJsonBoolean(string key)
        {
            if (m_config == null)
            {
                return false;
            }
            return m_config[key].AsBool;
        }
    }
}
