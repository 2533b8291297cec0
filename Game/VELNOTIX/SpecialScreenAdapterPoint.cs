using System;

namespace VELNOTIX
{
    /// <summary>
    /// The screen edges a SpecialScreenAdapterBhvr keeps clear of; they combine.
    /// </summary>
    [Flags]
    public enum SpecialScreenAdapterPoint
    {
        Left = 1,
        Right = 2,
        Bottom = 4,
    }
}
