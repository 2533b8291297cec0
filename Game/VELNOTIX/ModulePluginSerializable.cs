/*
 * Describes module plugins by name, path, version and an object flag, and reads and writes a list
 * of them as UTF-8 JSON. Each ModulePluginInfo turns itself into and out of a JSON object whose
 * keys match its field names. ModulePluginSerializable wraps the list in an array under the single
 * key m_lstPluginInfo. Running Serialize and then Deserialize on an empty instance gives back the
 * same entries in the same order.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
namespace VELNOTIX
{
    public class ModulePluginInfo
    {
        public string m_name;
        public string m_path;
        public string m_version;
        public bool m_isObject;

        public ModulePluginInfo() { }
        public ModulePluginInfo(string path, string name, string version, bool isObject)
        {
            m_path = path;
            m_name = name;
            m_version = version;
            m_isObject = isObject;
        }

        public JSONObject ToJSON()
        {
            JSONObject jsonObj = new JSONObject();
            jsonObj.Add("m_name", m_name);
            jsonObj.Add("m_path", m_path);
            jsonObj.Add("m_version", m_version);
            // The flag is stored as a JSON boolean, which FromJSON reads back with AsBool.
            jsonObj.Add("m_isObject", new JSONBool(m_isObject));
            return jsonObj;
        }
        public void FromJSON(JSONObject obj)
        {
            m_name = obj["m_name"];
            m_path = obj["m_path"];
            m_version = obj["m_version"];
            m_isObject = obj["m_isObject"].AsBool;
        }
    }


    public class ModulePluginSerializable : Serializable
    {

        public List<ModulePluginInfo> m_lstPluginInfo = new List<ModulePluginInfo>();

        public void InitData(List<ModulePluginInfo> lstPluginInfo)
        {
            // This appends to the list, so calling it twice keeps both batches.
            m_lstPluginInfo.AddRange(lstPluginInfo);
        }

        public byte[] Serialize()
        {
            return Serialize(0);
        }

        public byte[] Serialize(int aIndent)
        {
            JSONObject obj = new JSONObject();

            JSONArray array = new JSONArray();
            foreach (ModulePluginInfo item in m_lstPluginInfo)
            {
                array.Add(item.ToJSON());
            }
            obj["m_lstPluginInfo"] = array;
            // CRLF line breaks from the writer become LF before the text is encoded as UTF-8.
            string sData = obj.ToString(aIndent).Replace("\r\n", "\n");
            return System.Text.Encoding.UTF8.GetBytes(sData);
        }

        public void Deserialize(byte[] serialized)
        {
            string sValue = System.Text.Encoding.UTF8.GetString(serialized);
            JSONObject obj = JSON.Parse(sValue).AsObject;

            JSONArray array = obj["m_lstPluginInfo"].AsArray;
            Debug.Log("ModulePluginSerializable.Deserialize: " + array);
            foreach (JSONNode item in array)
            {
                JSONObject pluginObj = item.AsObject;
                ModulePluginInfo pluginInfo = new ModulePluginInfo();
                pluginInfo.FromJSON(pluginObj);
                // Entries are added after any already in the list, because the list is not cleared
                // first.
                m_lstPluginInfo.Add(pluginInfo);
            }
        }

    }
}
