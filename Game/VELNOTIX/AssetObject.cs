using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace VELNOTIX
{
    #region Assetbundle资源基础信息
    [Serializable]
    public class AssetObject
    {
        /// <summary>
        /// Full asset address; the part after "#" is the asset name, as in the example.
        /// </summary>
        public string assetUri;                   // eg:/filePath/Resources/aaa/bbb#ccc
        public string assetName;                  // eg:ccc
        public string assetbundlePath;
        public UnityEngine.Object obj;          // the real unity object
        public AssetBundle assetbundle;         // assetbundle hold the object (only bundle has bundle not exist in object)
        public AssetType assetType;             // the type of asset
        public ObjectType objectType;           // the type of the object
        public bool keepInMemory;
        /// <summary>
        /// Count of current users of this asset.
        /// </summary>
        public int refCount;
    }
    #endregion
}
