/*
 * Compares two aspect-scaling settings. The options must be equal, and the two custom dimensions
 * must also match only when the option is Utils.AS_CUSTOM.
 */
using System;

namespace ServiceLibrary
{
    public class CAspectScaling
    {
        public uint u32AspectOption = 0;
        public uint u32DevCurrentXX = 0;
        public uint u32DevCurrentYY = 0;

        public Boolean Compare(CAspectScaling ComparisonData)
        {
            Boolean isMatched = false;

            if (ComparisonData.u32AspectOption == this.u32AspectOption)
            {
                // For any non-custom option, XX and YY are ignored, so two settings with the same
                // option but different leftover dimensions still match.
                if (Utils.AS_CUSTOM == ComparisonData.u32AspectOption)
                {
                    if ((ComparisonData.u32DevCurrentXX == this.u32DevCurrentXX) &&
                        (ComparisonData.u32DevCurrentYY == this.u32DevCurrentYY))
                    {
                        isMatched = true;
                    }
                }
                else
                {
                    isMatched = true;
                }
            }

            return isMatched;
        }
    }
}
