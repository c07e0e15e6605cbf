/*
 * Holds TV mode parameters in serializable form and compares two sets of them.
 */
using System;

namespace ServiceLibrary
{
    [Serializable()]
    public class CThreePipe_CTVModeParams
    {
        public bool bIsHDTV;
        public UInt32 u32SupportedTVFormats;
        public UInt32 u32TVFormat;
        public UInt32 u32OverScanX;
        public UInt32 u32OverScanY;

        public Boolean Compare(CThreePipe_CTVModeParams ComparisonData)
        {
            Boolean isMatched = true;

            // Only the TV format and the two overscan values count. bIsHDTV and the supported
            // formats are ignored, and a null argument throws.
            if ((ComparisonData.u32TVFormat != this.u32TVFormat) ||
                (ComparisonData.u32OverScanX != this.u32OverScanX) ||
                (ComparisonData.u32OverScanY != this.u32OverScanY))
            {
                isMatched = false;
            }

            return isMatched;
        }
    }
}
