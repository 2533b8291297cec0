/*
 * Resolves files under a "NetFiles" folder and loads them as bytes, text, textures or sprites.
 * Each path is tried first in the local folder from ResourceManager.GetLocalPath() and can fall
 * back to StreamingAssets; a file is read either loose or as an entry inside a ".package" archive.
 * Raw bytes can then pass through CryptoUtils.DecryptData and/or ZipUtils.UnGZip, depending on the
 * NetFilesLoadType. Textures and sprites are held in one static dictionary keyed by lowercased
 * path, so repeated loads share a single object until one of the UnloadResource methods destroys
 * and removes it. UpdateNetFilesPath must run before any lookup, because every path is built from
 * the static fields it sets.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace VELNOTIX {

    /**
     * dependant : ICSharpCode.SharpZipLib
     * 
     * note : 1.修改StreamingAssets目录后要修改此类常量
     */
    public class NetFilesManager {
        // NetFiles包拓展名
        public const string PackageExt = ".package";

        // NetFiles路径
        public const string NetFiles = "NetFiles";

        // 本地NetFiles路径
        static string m_localNetFilesPath;

        // NetFiles路径
        static string m_streamingNetFilesPath;

        // NetFilesParent路径
        static string m_streamingNetFilesParentPath;

        // NetFilesParent路径
        public static string StreamingNetFilesParentPath {
            get {
                return m_streamingNetFilesParentPath;
            }
        }

        /**
         * description :更新路径
         */
        public static void UpdateNetFilesPath() {
            // The streaming root nests the folder name twice, e.g.
            // "<streamingAssets>/NetFiles/NetFiles/". The parent path stops one level higher.
            // Until this runs, all three fields are null, and string concatenation then gives bare
            // relative paths.
            m_streamingNetFilesPath = Application.streamingAssetsPath + "/" + NetFiles + "/" + NetFiles + "/";
            m_streamingNetFilesParentPath = Application.streamingAssetsPath + "/" + NetFiles + "/";
            // 外部可修改的目录
            m_localNetFilesPath = ResourceManager.GetLocalPath() + NetFiles + "/";
        }

        /**
         * description :获取相对目录
         **/
        public static string GetNetFilePath(string relativePath) {
            // Example: "cfg/a.bytes" maps to "<local>NetFiles/cfg/a.bytes". Only when
            // UnneededExtractRes is true and that file is absent does it switch to
            // "<streamingAssets>/NetFiles/NetFiles/cfg/a.bytes". The streaming path is returned
            // without checking that it exists.
            string path = m_localNetFilesPath + relativePath;
            if (ResourceManager.UnneededExtractRes && !File.Exists(path)) {
                path = m_streamingNetFilesPath + relativePath;
            }
            return path;
        }


        /**
         * description :获取路径
         **/
        public static string GetNetFileDirPath(string relativePath) {
            // Same local-then-streaming choice as GetNetFilePath, but it tests for a directory
            // instead of a file.
            string path = m_localNetFilesPath + relativePath;
            if (ResourceManager.UnneededExtractRes && !Directory.Exists(path)) {
                path = m_streamingNetFilesPath + relativePath;
            }
            return path;
        }

        /**
         * description : 加载文件数据
         **/
        public static byte[] LoadNetFileData(string filePath, NetFilesLoadType loadType = NetFilesLoadType.Decrypt) {
            // Returns null when the resolved file does not exist; otherwise it reads the whole
            // file and applies the transform chosen by loadType.
            string netFilePath = GetNetFilePath(filePath);
            if (File.Exists(netFilePath)) {
                byte[] data = File.ReadAllBytes(netFilePath);
                switch (loadType) {
                    case NetFilesLoadType.Decrypt:
                        // An empty file skips decryption and is returned as a zero-length array
                        // rather than null.
                        if (data.Length > 0 && !CryptoUtils.DecryptData(ref data)) {
                            Debug.LogWarning("DecryptData Failed:" + filePath);
                            return null;
                        }
                        break;
                    case NetFilesLoadType.DecryptGZip:
                        if (data.Length > 0 && !CryptoUtils.DecryptData(ref data)) {
                            Debug.LogWarning("DecryptData Failed:" + filePath);
                            return null;
                        }
                        // Decryption happens before UnGZip, so the stored bytes must be compressed
                        // first and encrypted second.
                        data = ZipUtils.UnGZip(data);
                        break;
                    case NetFilesLoadType.GZip:
                        // GZip alone does no decryption.
                        data = ZipUtils.UnGZip(data);
                        break;
                    // Raw and the Package* types land here and return the file bytes untouched.
                    default:
                        break;
                }

                return data;
            }
            return null;
        }

        /**
         * description : 加载文件数据
         **/
        public static byte[] LoadNetFileData(string packagePath, string fileName, NetFilesLoadType loadType = NetFilesLoadType.PackageDecryptGZip) {
            // The archive path is packagePath plus ".package", resolved like a loose file. For
            // example, "ui/icons" with "a.png" reads entry "a.png" from "ui/icons.package". A
            // missing archive gives null.
            string zipPath = GetNetFilePath(packagePath + PackageExt);
            if (File.Exists(zipPath)) {
                byte[] data = null;
                switch (loadType) {
                    case NetFilesLoadType.PackageDecrypt:
                        data = ZipUtils.LoadZipFileData(zipPath, fileName, true);
                        // As in the loose-file overload, a failed decrypt gives null.
                        if (data != null && data.Length > 0 && !CryptoUtils.DecryptData(ref data)) {
                            Debug.LogWarning("DecryptData Failed:" + packagePath + "/" + fileName);
                            return null;
                        }
                        break;
                    case NetFilesLoadType.PackageDecryptGZip:
                        data = ZipUtils.LoadZipFileData(zipPath, fileName, true);
                        if (data != null && data.Length > 0 && !CryptoUtils.DecryptData(ref data)) {
                            Debug.LogWarning("DecryptData Failed:" + packagePath + "/" + fileName);
                            return null;
                        }
                        data = ZipUtils.UnGZip(data);
                        break;
                    case NetFilesLoadType.PackageRaw:
                        // PackageRaw returns the entry bytes with no decryption or UnGZip.
                        data = ZipUtils.LoadZipFileData(zipPath, fileName, true);
                        break;
                    // Non-package load types leave data null, so this overload returns null for
                    // them.
                    default:
                        break;
                }
                return data;
            }
            return null;
        }

        /**
         * description : 加载文件文本
         **/
        public static string LoadNetFileText(string filePath, NetFilesLoadType loadType = NetFilesLoadType.Decrypt) {
            // Decodes as UTF-8 and returns null whenever the byte load returns null.
            string text = null;
            byte[] data = NetFilesManager.LoadNetFileData(filePath, loadType);
            if (data != null) {
                text = Encoding.UTF8.GetString(data);
            }

            return text;
        }

        /**
         * description : 加载文件文本
         **/
        public static string LoadNetFileTextByEncoding(string filePath, Encoding encoding, NetFilesLoadType loadType = NetFilesLoadType.Decrypt) {
            // Same as LoadNetFileText, but the caller picks the encoding.
            string text = null;
            byte[] data = NetFilesManager.LoadNetFileData(filePath,loadType);
            if (data != null) {
                text = encoding.GetString(data);
            }

            return text;
        }

        /**
         * description : 加载文件文本
         **/
        public static string LoadNetFileText(string packagePath, string fileName, NetFilesLoadType loadType = NetFilesLoadType.PackageDecryptGZip) {
            string text = null;
            byte[] data = NetFilesManager.LoadNetFileData(packagePath, fileName,loadType);
            if (data != null) {
                text = Encoding.UTF8.GetString(data);
            }

            return text;
        }

        /**
         * description : 加载文件文本
         **/
        public static string LoadNetFileTextByEncoding(string packagePath, string fileName, Encoding encoding, NetFilesLoadType loadType = NetFilesLoadType.PackageDecryptGZip) {
            string text = null;
            byte[] data = NetFilesManager.LoadNetFileData(packagePath, fileName, loadType);
            if (data != null) {
                text = encoding.GetString(data);
            }

            return text;
        }

        /**
         * description :获取包内所有文件名
         **/
        public static string[] GetNetFileNamesInZip(string packagePath) {
            // The archive path uses the same local-or-streaming resolution as the data loaders.
            string zipPath = GetNetFilePath(packagePath + PackageExt);
            return ZipUtils.GetZipFileNames(zipPath);
        }

        /** 
         * description : 文件名是否不合法
         **/
        static bool IsInValidFileName(string fileName) {
            // Returns true for names to skip: anything starting with "." and the listed suffixes.
            // EndsWith here is case-sensitive, so "x.META" is kept.
            return fileName.StartsWith(".") || fileName.EndsWith(".manifest") || fileName.EndsWith(".meta") || fileName.EndsWith(".DS_Store") || fileName.EndsWith(".exe") || fileName.EndsWith(".sh") || fileName.EndsWith(".tmp");
        }

        /**
         * description : 发现路径下所有有效文件
         **/
        private static void FindAllValidFilesInDir(List<string> list, DirectoryInfo dir, string searchPattern, bool replaceBackslash, string splitFirstStr = "") {
            // Depth-first walk: it adds this directory's matching files, then recurses into each
            // subdirectory. Keys are appended to the caller's list.
            FileInfo[] files = dir.GetFiles(searchPattern, SearchOption.TopDirectoryOnly);
            foreach (FileInfo file in files) {
                if (!IsInValidFileName(file.Name)) {
                    string key = file.FullName;
                    if (replaceBackslash) {
                        // Backslashes are replaced before the split, so splitFirstStr can be
                        // matched against forward-slash paths.
                        key = key.Replace('\\', '/');
                    }
                    if (!string.IsNullOrEmpty(splitFirstStr)) {
                        // Uses the last occurrence and also drops one separator character.
                        // "/a/NetFiles/cfg/x.txt" with "NetFiles" gives index 3, cut at 3+8+1=12,
                        // leaving "cfg/x.txt". If there is no match, the full path is kept.
                        int index = key.LastIndexOf(splitFirstStr);
                        if (index != -1) {
                            key = key.Substring(index + splitFirstStr.Length + 1);
                        }
                    }
                    list.Add(key);
                }
            }
            {
                DirectoryInfo[] dirs = dir.GetDirectories("*", SearchOption.TopDirectoryOnly);
                foreach (DirectoryInfo d in dirs) {
                    // Directory names go through the same filter, so a folder like ".git" is not
                    // descended into.
                    if (!IsInValidFileName(d.Name)) {
                        FindAllValidFilesInDir(list, d, searchPattern, replaceBackslash, splitFirstStr);
                    }
                }
            }
        }

        /**
         * description : 获取Package内文件缓存路径
         **/
        public static string GetPackageNetFileCachePath(string packagePath, string fileName) {
            if (packagePath != null && fileName != null) {
                // Example: "UI/Icons" and "Hero.png" give "ui/icons#hero.png". Package entries
                // share the texture cache with loose files, and the "#" keeps their keys apart. A
                // null argument yields an empty key.
                return packagePath.ToLower() + "#" + fileName.ToLower();
            } else {
                return string.Empty;
            }
        }

        /**
         * description : 纹理
         **/
        public class NetFileTexture {
            /// <summary>
            /// Holds the cache key, not the original mixed-case path; UnloadAllResources relies on
            /// this to remove entries.
            /// </summary>
            public string path;
            public Texture2D texture;
            public Sprite sprite;
            public bool keepInMemory;

            public void DestroySelf() {
                // The sprite is destroyed before the texture it was created from. The sprite uses
                // Destroy, which is deferred, while the texture is freed at once with
                // DestroyImmediate.
                if (sprite) {
                    Object.Destroy(sprite);
                    sprite = null;
                }

                if (texture) {
                    Object.DestroyImmediate(texture);
                    texture = null;
                }
            }
        }

        // 加载的资源 key:filePath
        static Dictionary<string, NetFileTexture> sCachedTextureDic = new Dictionary<string, NetFileTexture>();

        /**
         * description : 加载文件
         **/
        private static NetFileTexture LoadNetFileTexture(string filePath, TextureFormat format = TextureFormat.ARGB32, bool mipmap = false, NetFilesLoadType loadType = NetFilesLoadType.Raw, bool keepInMemory = false) {
            NetFileTexture fileRes = null;
            // Lowercasing the key makes paths that differ only in case share one cache entry and
            // one texture.
            string key = filePath.ToLower();
            if (!sCachedTextureDic.TryGetValue(key, out fileRes)) {
                // The entry is cached before loading; a file that is missing or does not decrypt
                // leaves no entry and no texture, so a later call tries again.
                sCachedTextureDic[key] = fileRes = new NetFileTexture();
                fileRes.path = key;// 缓存中路径为小写
                byte[] data = NetFilesManager.LoadNetFileData(filePath,loadType);
                if (data == null) {
                    // The returned object has a null texture and is not cached. keepInMemory is
                    // also left unset on this path.
                    sCachedTextureDic.Remove(key);
                    return fileRes;
                }
                // LoadImage resizes the 2x2 placeholder to the image's real size. Passing true
                // marks the texture non-readable after upload.
                Texture2D texture = new Texture2D(2, 2, format, mipmap);
                texture.LoadImage(data, true);
                fileRes.texture = texture;
            }
            // This runs on cache hits too, so the keepInMemory value from the most recent call
            // wins for the shared entry.
            fileRes.keepInMemory = keepInMemory;
            return fileRes;
        }

        /**
         * description : Package加载文件
         **/
        private static NetFileTexture LoadNetFileTexture(string packagePath, string fileName, TextureFormat format = TextureFormat.ARGB32, bool mipmap = false, NetFilesLoadType loadType = NetFilesLoadType.PackageRaw, bool keepInMemory = false) {
            NetFileTexture fileRes = null;
            // The package form differs only in its key (see GetPackageNetFileCachePath) and in
            // calling the package overload of LoadNetFileData.
            string key = GetPackageNetFileCachePath(packagePath, fileName);
            if (!sCachedTextureDic.TryGetValue(key, out fileRes)) {
                sCachedTextureDic[key] = fileRes = new NetFileTexture();
                fileRes.path = key;// 缓存中路径为小写
                byte[] data = NetFilesManager.LoadNetFileData(packagePath, fileName, loadType);
                if (data == null) {
                    sCachedTextureDic.Remove(key);
                    return fileRes;
                }
                Texture2D texture = new Texture2D(2, 2, format, mipmap);
                texture.LoadImage(data, true);
                fileRes.texture = texture;
            }
            fileRes.keepInMemory = keepInMemory;
            return fileRes;
        }

        /**
         * description : 加载Texture
         **/
        public static Texture2D LoadTexture(string filePath, TextureFormat format = TextureFormat.ARGB32, bool mipmap = false, NetFilesLoadType loadType = NetFilesLoadType.Raw, bool keepInMemory = false) {
            // The default load type is Raw, so texture bytes are decoded directly unless the
            // caller requests decryption. Returns null when loading failed.
            NetFileTexture fileRes = LoadNetFileTexture(filePath, format, mipmap, loadType, keepInMemory);
            return fileRes.texture;
        }

        /**
         * description : 加载Sprite
         **/
        public static Sprite LoadSprite(string filePath, TextureFormat format = TextureFormat.ARGB32, bool mipmap = false, NetFilesLoadType loadType = NetFilesLoadType.Raw, bool keepInMemory = false) {
            NetFileTexture fileRes = LoadNetFileTexture(filePath, format, mipmap, loadType, keepInMemory);
            // A sprite is made only once per cache entry. It covers the whole texture, is pivoted
            // at the center and uses Unity's default pixels-per-unit. Later calls reuse it, and a
            // failed load returns null.
            if (fileRes.texture && !fileRes.sprite) {
                fileRes.sprite = Sprite.Create(fileRes.texture, new Rect(0, 0, fileRes.texture.width, fileRes.texture.height), new Vector2(0.5f, 0.5f));
            }
            return fileRes.sprite;
        }

        /**
         * description : 加载Texture
         **/
        public static Texture2D LoadTexture(string packagePath, string fileName, TextureFormat format = TextureFormat.ARGB32, bool mipmap = false, NetFilesLoadType loadType = NetFilesLoadType.PackageRaw, bool keepInMemory = false) {
            NetFileTexture fileRes = LoadNetFileTexture(packagePath, fileName, format, mipmap, loadType, keepInMemory);
            return fileRes.texture;
        }

        /**
         * description : 加载Sprite
         **/
        public static Sprite LoadSprite(string packagePath, string fileName, TextureFormat format = TextureFormat.ARGB32, bool mipmap = false, NetFilesLoadType loadType = NetFilesLoadType.PackageRaw, bool keepInMemory = false) {
            NetFileTexture fileRes = LoadNetFileTexture(packagePath, fileName, format, mipmap, loadType, keepInMemory);
            // Same sprite creation as the loose-file LoadSprite, applied to a package entry.
            if (fileRes.texture && !fileRes.sprite) {
                fileRes.sprite = Sprite.Create(fileRes.texture, new Rect(0, 0, fileRes.texture.width, fileRes.texture.height), new Vector2(0.5f, 0.5f));
            }
            return fileRes.sprite;
        }


        /**
         * description : 释放资源
         **/
        public static void UnloadResource(string filePath) {
            // The key must be built exactly as at load time: the lowercased path. Unloading
            // ignores keepInMemory and destroys the sprite and texture shared by every caller.
            string key = filePath.ToLower();
            NetFileTexture fileRes;
            if (sCachedTextureDic.TryGetValue(key, out fileRes)) {
                if (fileRes != null) {
                    fileRes.DestroySelf();
                }
                sCachedTextureDic.Remove(key);
            }
        }

        /**
         * description : 释放资源
         **/
        public static void UnloadResource(string packagePath, string fileName) {
            // The key comes from the same helper as the package loaders, so the same package and
            // file pair finds the entry.
            string key = GetPackageNetFileCachePath(packagePath, fileName);
            NetFileTexture fileRes;
            if (sCachedTextureDic.TryGetValue(key, out fileRes)) {
                if (fileRes != null) {
                    fileRes.DestroySelf();
                }
                sCachedTextureDic.Remove(key);
            }
        }

        /**
         * description : 释放资源
         **/
        public static void UnloadAllResources(bool forceUnloadKeepInMemory = false) {
            // Keys are queued and removed after the loop, because removing from a Dictionary while
            // enumerating it throws.
            Queue<string> keyCacheQueue = new Queue<string>();
            foreach (var kv in sCachedTextureDic) {
                NetFileTexture fileRes = kv.Value;
                if (fileRes != null) {
                    // Entries flagged keepInMemory survive unless forceUnloadKeepInMemory is true.
                    if (forceUnloadKeepInMemory || !fileRes.keepInMemory) {
                        keyCacheQueue.Enqueue(fileRes.path);
                        fileRes.DestroySelf();
                    }
                } else {
                    // Null entries are always removed; they have no path, so the dictionary key is
                    // used instead.
                    keyCacheQueue.Enqueue(kv.Key);
                }
            }

            while (keyCacheQueue.Count > 0) {
                sCachedTextureDic.Remove(keyCacheQueue.Dequeue());
            }
        }
    }
}
