using System;

namespace ServiceLibrary
{
    /// <summary>
    /// Power-saving states a display reports in its EDID, one flag bit each.
    /// </summary>
    [Flags]
    public enum DisplayCapabilityFlagBit
    {
        DisplayTypeDpmsStandby = 0x1,
        DisplayTypeDpmsSuspend = 0x2,
        DisplayTypeDpmsActiveOff = 0x4
    }
}
