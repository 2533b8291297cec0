using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;

namespace VELNOTIX
{
    /// <summary>
    /// GZip data and zip packages (the .package files of the net files).
    /// </summary>
    public static class ZipUtils
    {
        /// <summary>
        /// True when data starts with the GZip magic bytes 1F 8B.
        /// </summary>
        public static bool IsGZipHeadFormat(byte[] data)
        {
            return data != null && data.Length >= 2 && data[0] == 0x1F && data[1] == 0x8B;
        }

        /// <summary>
        /// The unpacked bytes of GZip data; null gives null.
        /// </summary>
        public static byte[] UnGZip(byte[] data)
        {
            if (data == null)
            {
                return null;
            }

            using (MemoryStream input = new MemoryStream(data))
            using (GZipInputStream gzip = new GZipInputStream(input))
            using (MemoryStream output = new MemoryStream())
            {
                gzip.CopyTo(output);
                return output.ToArray();
            }
        }

        /// <summary>
        /// The bytes of one entry of a zip file, its name compared with or without case; null when
        /// the zip file or the entry is missing.
        /// </summary>
        public static byte[] LoadZipFileData(string zipPath, string entryName, bool ignoreCase)
        {
            if (!File.Exists(zipPath))
            {
                return null;
            }

            using (ZipFile zip = new ZipFile(zipPath))
            {
                int index = zip.FindEntry(entryName, ignoreCase);
                if (index < 0)
                {
                    return null;
                }

                using (Stream entry = zip.GetInputStream(index))
                using (MemoryStream output = new MemoryStream())
                {
                    entry.CopyTo(output);
                    return output.ToArray();
                }
            }
        }

        /// <summary>
        /// The names of the files in a zip (directories left out); null when the zip file is
        /// missing.
        /// </summary>
        public static string[] GetZipFileNames(string zipPath)
        {
            if (!File.Exists(zipPath))
            {
                return null;
            }

            List<string> names = new List<string>();
            using (ZipFile zip = new ZipFile(zipPath))
            {
                foreach (ZipEntry entry in zip)
                {
                    if (entry.IsFile)
                    {
                        names.Add(entry.Name);
                    }
                }
            }
            return names.ToArray();
        }
    }
}
