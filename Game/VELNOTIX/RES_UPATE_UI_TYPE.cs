namespace VELNOTIX
{
    /// <summary>
    /// The screens DownloadManager asks for. The values are handed to UILoadRes.SetUILoadResUIType
    /// as ints, so each must equal its UILoadRes.UIType.
    /// </summary>
    public enum RES_UPATE_UI_TYPE
    {
        CHECK_GOOD = 0,         // UIType.CheckRes
        NEED_UPATE_BIG = 1,     // UIType.GameVersion
        NEED_CONFIRM = 2,       // UIType.NewFileTip
        UPDATE_FROM_LOCAL = 4,  // UIType.DecompressRes
        READ_RES = 5,           // UIType.DeleteLegacyRes
    }
}
