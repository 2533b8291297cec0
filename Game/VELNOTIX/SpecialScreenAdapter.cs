/*
 * Picks screen-inset settings for the running device. A built-in table of rules, keyed by device
 * model or by resolution, can be replaced by entries from a decrypted JSON config.
 * ReadSpecialScreen then walks the table, stores the first matching entry in CurAdapterData and
 * stores its delta in CurAdapterRect. ReadSpecialScreen must run before any
 * SpecialScreenAdapterBhvr starts, because those components read CurAdapterRect to move their
 * anchors. The config file is read at most once, and later calls reuse the cached array.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

namespace VELNOTIX
{
public class SpecialScreenAdapter
{
    /// <summary>
    /// One matching rule. It applies when deviceModule equals the device model (or appears inside
    /// it when fuzzy is set), or when screenSize equals the current Screen width and height.
    /// </summary>
    [Serializable]
    public class SpecialScreenAdapterData
    {
        [Header("匹配设备型号")]
        public string                       deviceModule;

        [Header("匹配分辨率")]
        public Vector2                      screenSize;

        /// <summary>
        /// Inset fractions of the root canvas: SpecialScreenAdapterBhvr reads x as the left inset,
        /// y as the bottom inset and z as the right inset.
        /// </summary>
        public Vector4                      delta;
        public bool                         fuzzy;
        public int                          keyboardDeltaX;
    }

    private static SpecialScreenAdapterData[] updatedDataArray = null;
    /// <summary>
    /// Built-in defaults, used unless the config file yields at least one usable entry. List order
    /// matters because ReadSpecialScreen stops at the first entry that matches either way, so these
    /// model rules are tried before the resolution rules.
    /// </summary>
    private static List<SpecialScreenAdapterData> dataList = new List<SpecialScreenAdapterData>
    {
        new SpecialScreenAdapterData
        {
            deviceModule = "iPhone10,3",
            delta = new Vector4(0.036124796f, 0.038222224f, 0.036124796f, 0.0f),
            keyboardDeltaX = 30,
        },
        new SpecialScreenAdapterData
        {
            deviceModule = "iPhone10,6",
            delta = new Vector4(0.036124796f, 0.038222224f, 0.036124796f, 0.0f),
            keyboardDeltaX = 30,
        },
        new SpecialScreenAdapterData
        {
            deviceModule = "iPhone11,2",
            delta = new Vector4(0.036124796f, 0.038222224f, 0.036124796f, 0.0f),
            keyboardDeltaX = 30,
        },
        new SpecialScreenAdapterData
        {
            deviceModule = "iPhone11,4",
            delta = new Vector4(0.036124796f, 0.038222224f, 0.036124796f, 0.0f),
            keyboardDeltaX = 30,
        },
        new SpecialScreenAdapterData
        {
            deviceModule = "iPhone11,6",
            delta = new Vector4(0.036124796f, 0.038222224f, 0.036124796f, 0.0f),
            keyboardDeltaX = 30,
        },
        new SpecialScreenAdapterData
        {
            deviceModule = "iPhone11,8",
            delta = new Vector4(0.036124796f, 0.038222224f, 0.036124796f, 0.0f),
            keyboardDeltaX = 30,
        },
        new SpecialScreenAdapterData
        {
            screenSize = new Vector2(1792, 828),
            delta = new Vector4(0.036124796f, 0.038222224f, 0.036124796f, 0.0f),
            keyboardDeltaX = 30,
        },
        new SpecialScreenAdapterData
        {
            screenSize = new Vector2(2436, 1125),
            delta = new Vector4(0.036124796f, 0.038222224f, 0.036124796f, 0.0f),
            keyboardDeltaX = 30,
        },
        new SpecialScreenAdapterData
        {
            screenSize = new Vector2(2688, 1242),
            delta = new Vector4(0.036124796f, 0.038222224f, 0.036124796f, 0.0f),
            keyboardDeltaX = 30,
        }
    };

    public static SpecialScreenAdapterData CurAdapterData = null;
    /// <summary>
    /// CurAdapterData is reset to null on every ReadSpecialScreen call, but this rect is only
    /// overwritten by a non-zero delta, so it keeps its last value when nothing matches.
    /// </summary>
    public static Vector4 CurAdapterRect = Vector4.zero;

    private static void ReadAdapterDataFromFile()
    {
        // updatedDataArray doubles as a load-once flag: the finally block assigns it even after a
        // failure, so the file is never read a second time.
        if (updatedDataArray == null)
        {
            List<SpecialScreenAdapterData> fileList = new List<SpecialScreenAdapterData>();

            try
            {
                string jsonStr = NetFilesManager.LoadNetFileText("Share/Configs/SpecialScreenAdapter.json", NetFilesLoadType.Decrypt);
                // A null or empty text leaves fileList empty, so the built-in table stays in use.
                if (!string.IsNullOrEmpty(jsonStr))
                {
                    JSONArray jsonArray = JSON.Parse(jsonStr).AsArray;
                    for (int i = 0; i < jsonArray.Count; i++)
                    {
                        JSONNode jsonNode = jsonArray[i];
                        if (jsonNode != null)
                        {
                            SpecialScreenAdapterData tmpData = new SpecialScreenAdapterData();
                            tmpData.deviceModule = jsonNode["deviceModule"];
                            tmpData.screenSize = jsonNode["screenSize"].ReadVector2();
                            tmpData.delta = jsonNode["delta"].ReadVector4();
                            tmpData.fuzzy = jsonNode["fuzzy"].AsBool;
                            tmpData.keyboardDeltaX = jsonNode["keyboardDeltaX"].AsInt;

                            fileList.Add(tmpData);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A parse error discards the entries already read, so a partly valid file is
                // treated like no file at all.
                if (fileList.Count > 0)
                {
                    fileList.Clear();
                }
                Debug.LogError("加载本地特殊屏幕适配文件失败:" + e);
            }
            finally
            {
                updatedDataArray = fileList.ToArray();
            }
        }

        if (updatedDataArray != null && updatedDataArray.Length > 0)
        {
            List<SpecialScreenAdapterData> updatedList = new List<SpecialScreenAdapterData>();
            foreach (SpecialScreenAdapterData tmpData in updatedDataArray)
            {
                // Entries with neither a model nor a resolution are dropped, because they could
                // only ever match a 0x0 screen.
                if (string.IsNullOrEmpty(tmpData.deviceModule) && tmpData.screenSize == Vector2.zero)
                    continue;

                updatedList.Add(tmpData);
            }

            if (updatedList.Count > 0)
            {
                // Entries from the file replace the defaults entirely rather than being merged
                // with them.
                dataList = updatedList;
            }
        }
    }

    public static void ReadSpecialScreen()
    {
        ReadAdapterDataFromFile();

        string deviceModel = SystemInfo.deviceModel;
        Vector4 displayRect = Vector4.zero;
        CurAdapterData = null;
        foreach (SpecialScreenAdapterData data in dataList)
        {
            // The model rule is checked first; with fuzzy set, deviceModule only has to appear
            // somewhere inside the reported model string.
            if ((deviceModel != null) && !string.IsNullOrEmpty(data.deviceModule))
            {
                if (data.deviceModule.Equals(deviceModel) || (data.fuzzy && deviceModel.Contains(data.deviceModule)))
                {
                    CurAdapterData = data;
                    displayRect = data.delta;
                    break;
                }
            }
            if (data.screenSize != Vector2.zero || CurAdapterData == null)
            {
                // Resolution rules compare x to Screen.width and y to Screen.height exactly, so
                // (2436, 1125) matches a screen 2436 wide and 1125 high but not the same screen
                // turned the other way. Example: an unlisted model at that size fails the model
                // check on every entry and matches here on the eighth default entry.
                if ((data.screenSize.x == Screen.width) && (data.screenSize.y == Screen.height))
                {
                    CurAdapterData = data;
                    displayRect = data.delta;
                    break;
                }
            }
        }

        Debug.LogFormat("当前设备:{0},当前分辨率:(w:{1},h:{2}),delta:({3},{4},{5},{6})", deviceModel, Screen.width, Screen.height, displayRect.x, displayRect.y, displayRect.z, displayRect.w);
        
        if (displayRect != Vector4.zero)
        {
            CurAdapterRect = displayRect;
        }
    }
}
}
