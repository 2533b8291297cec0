namespace VELNOTIX
{
    /// <summary>
    /// Outcome of a ServerManager JSON request.
    /// </summary>
    public enum WWWJsonEventResultType
    {
        Success,
        NetError,
        ParseError,
    }
}
