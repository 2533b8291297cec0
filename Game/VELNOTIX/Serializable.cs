namespace VELNOTIX
{
    /// <summary>
    /// Data that turns into bytes and back, such as the language table and the module plug-in list.
    /// </summary>
    public interface Serializable
    {
        byte[] Serialize();
        void Deserialize(byte[] serialized);
    }
}
