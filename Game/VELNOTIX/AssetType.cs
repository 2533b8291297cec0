namespace VELNOTIX
{
    /// <summary>
    /// Where an AssetObject was loaded from.
    /// </summary>
    public enum AssetType
    {
        Resource,
        AssetBundle,
    }

    /// <summary>
    /// The kind of Unity object an AssetObject holds; Other for any kind not listed.
    /// </summary>
    public enum ObjectType
    {
        GameObject,
        Shader,
        Texture,
        AudioClip,
        Material,
        Font,
        Mesh,
        AnimatorOverrideController,
        Other,
    }
}
