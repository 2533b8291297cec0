/*
 * Parses a tab-separated resource list, raw or gzip-compressed, into ResInfo records keyed by each
 * record's URL field. LoadFromBytes decompresses, splits the text into lines and parses each one.
 * LoadFromFile wraps it and empties the whole map on a read or parse failure. The lookup methods
 * read entries by that same URL key, and one of them also removes the entry.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System;
using ICSharpCode.SharpZipLib.GZip;

namespace VELNOTIX
{
    public class ResInfo
    {
        public string Name;        //相对路径
        public string URL;      //短文件名
        public string MD5;      //MD5码

        //打包后  文件大小
        public int Size;
        public bool IsNetFile;

        public ResInfo(bool isNetFile = false)
        {
            IsNetFile = isNetFile;
        }

        /// <summary>
        /// Extra fields after the fourth are ignored, so "a\tb\tc\t2048" gives Size 2048. A bad
        /// size still leaves Name, URL and MD5 set, so LoadFromBytes stores that record.
        /// </summary>
        public bool LoadFromStr(string data)
        {
            string[] fields = data.Split(new char[] { '\t' });
            if (fields.Length < 4)
            {
                return false;
            }

            Name = fields[0];
            URL = fields[1];
            MD5 = fields[2];
            // A size that is not a number makes the line malformed.
            if (!int.TryParse(fields[3], out Size))
            {
                return false;
            }

            return true;
        }
    }

    public class SEManifest
    {
        /// <summary>
        /// A later line with the same URL replaces an earlier one, and repeated loads add to the
        /// map without clearing it.
        /// </summary>
        public Dictionary<string, ResInfo> resMap = new Dictionary<string, ResInfo>();

        public Dictionary<string, ResInfo> GetMap()
        {
            return resMap;
        }

        public bool LoadFromBytes(byte[] data, bool isNetFile = false)
        {
            if (data == null)
            {
                return false;
            }
            bool allParsed = true;
            // The data is only decompressed when it starts with a gzip header, so a plain list is
            // parsed as it is.
            if (ZipUtils.IsGZipHeadFormat(data))
            {
                data = ZipUtils.UnGZip(data);
            }
            string text = System.Text.Encoding.UTF8.GetString(data);
            // Line feeds are dropped and the text is split on carriage returns, so both "\r\n" and
            // "\r" end a line and empty pieces are skipped.
            text = text.Replace("\n", string.Empty);
            string[] lines = text.Split('\r');
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i] != string.Empty)
                {
                    ResInfo resinfo = new ResInfo(isNetFile);
                    // A malformed line makes the whole result false. One with fewer than four
                    // fields has no URL and is not stored.
                    allParsed &= resinfo.LoadFromStr(lines[i]);

                    if (resinfo.URL != null) resMap[resinfo.URL] = resinfo;
                }
            }
            return allParsed;
        }

        /// <summary>
        /// Any read exception or parse failure clears the map, including entries kept from earlier
        /// loads.
        /// </summary>
        public bool LoadFromFile(string path, bool isNetFile = false)
        {
            try
            {
                byte[] data = File.ReadAllBytes(path);
                if (!LoadFromBytes(data, isNetFile))
                {
                    resMap.Clear();
                    return false;
                }
                return true;
            }
            catch
            {
                resMap.Clear();
                return false;
            }
        }

        /// <summary>
        /// Looks up by the URL field and returns null when it is absent.
        /// </summary>
        public ResInfo GetResInfoAndRemove(string fullName)
        {
            if (!resMap.ContainsKey(fullName))
            {
                return null;
            }

            ResInfo ri = resMap[fullName];
            resMap.Remove(fullName);
            return ri;
        }

        /// <summary>
        /// Returns null when absent, because TryGetValue leaves the out value at its default.
        /// </summary>
        public ResInfo GetResInfo(string fullName)
        {
            ResInfo resinfo;
            resMap.TryGetValue(fullName, out resinfo);
            return resinfo;
        }
    }
}
