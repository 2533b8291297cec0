/*
 * Keeps one table of localized strings, built either from a string dictionary or from UTF-8 JSON
 * bytes, and looks entries up by key. LanguageManager holds the current LanguageSerializable, and
 * each load replaces it with a fresh one. Lookups pass through the indexer to GetString, which
 * yields an empty string for an unknown key. One of the load methods must run before any GetString
 * call, since the table is null until then. LanguageSerializable can also write its table back out
 * as a flat JSON object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace VELNOTIX
{
//语言管理
    public class LanguageManager : VelnoTixSingleton<LanguageManager>
    {
        private LanguageSerializable m_serializable;

        /// <summary>
        /// 设置本地语言配置文件
        /// </summary>
        public bool LoadLanguage_Local(Dictionary<string, string> property)
        {
            Debug.Log("读取本地语言配置文件");

            // A new table is made on each load, so keys from an earlier load are dropped and
            // adding them again cannot hit a duplicate key.
            m_serializable = new LanguageSerializable();
            m_serializable.InitData(property);

            return true;
        }

        /// <summary>
        /// 设置网络语言配置文件(需要转换成Serialize对象)
        /// </summary>
        public bool LoadLanguage_Net(byte[] languageData)
        {
            // Null data leaves the current table in place and reports false.
            if (languageData != null)
            {
                m_serializable = new LanguageSerializable();
                m_serializable.Deserialize(languageData);

                return true;
            }

            return false;
        }

        public string GetString(string sName)
        {

            return m_serializable[sName];
        }

        public string GetString(string sName, params object[] param)
        {
            string str = m_serializable[sName];

            // An unknown key comes back as an empty string and is returned unformatted, so a
            // missing entry never reaches string.Format.
            if (!string.IsNullOrEmpty(str))
            {
                return string.Format(str, param);
            }

            return str;
        }
    }

}


namespace VELNOTIX
{
    public class LanguageSerializable : Serializable
    {
        private Dictionary<string, string> m_property = new Dictionary<string, string>();

        public void InitData(Dictionary<string, string> property)
        {
            foreach (KeyValuePair<string, string> item in property)
            {
                // The two-character sequence "/n" in each value becomes a real newline; Add throws
                // if a key is already present.
                m_property.Add(item.Key, item.Value.Replace("/n", "\n"));
            }
        }

        public string this[string sName]
        {
            get
            {
                return GetString(sName);
            }
        }

        public string GetString(string sName)
        {
            if (m_property.ContainsKey(sName))
            {
                return m_property[sName];
            }

            return "";
        }
       

        #region 接口：Seriaable

        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            return Serialize(0);
        }

        public byte[] Serialize(int aIndent)
        {
            SimpleJSON.JSONObject obj = new SimpleJSON.JSONObject();

            foreach (KeyValuePair<string, string> item in m_property)
            {
                obj.Add(item.Key, new SimpleJSON.JSONString(item.Value));
            }

            // CRLF line breaks from the JSON writer are turned into LF before the text is encoded
            // as UTF-8.
            string sData = obj.ToString(aIndent).Replace("\r\n", "\n");

            return System.Text.Encoding.UTF8.GetBytes(sData);
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="serialized"></param>
        public void Deserialize(byte[] serialized)
        {
            string sValue = System.Text.Encoding.UTF8.GetString(serialized);
            SimpleJSON.JSONObject node = SimpleJSON.JSON.Parse(sValue).AsObject;

            foreach (KeyValuePair<string, SimpleJSON.JSONNode> item in node)
            {
                // Values are taken as plain strings, without the "/n" replacement that InitData
                // does; a key that is already present makes Add throw.
                m_property.Add(item.Key, item.Value.Value);
            }
        }

        #endregion
    }
}
