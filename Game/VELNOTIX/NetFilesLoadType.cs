namespace VELNOTIX
{
    /// <summary>
    /// How NetFilesManager turns a file's bytes into data. The Package kinds read an entry of a
    /// .package zip; the others read a loose file.
    /// </summary>
    public enum NetFilesLoadType
    {
        Raw,
        Decrypt,
        DecryptGZip,
        GZip,
        PackageRaw,
        PackageDecrypt,
        PackageDecryptGZip,
    }
}
