/*
 * Holds a compensation setting with custom X and Y values and compares two of them. The custom
 * values count only when the compensation equals Utils.AS_CUSTOM.
 */
using System;

namespace ServiceLibrary
{
    [Serializable()]
    public class CThreePipe_CAspectOptions
    {
        ushort u16Compensation;
        ushort u16CustomX; 
        ushort u16CustomY; 

        public ushort U16Compensation
        {
            get { return u16Compensation; }
            set { u16Compensation = value; }
        }
        public ushort U16CustomX
        {
            get { return u16CustomX; }
            set { u16CustomX = value; }
        }

        public ushort U16CustomY
        {
            get { return u16CustomY; }
            set { u16CustomY = value; }
        }

        /// <summary>
        /// The argument is passed by ref but never reassigned. A null argument throws.
        /// </summary>
        public bool compareCompensationArgs(ref CThreePipe_CAspectOptions compareCompensation)
        {
            bool isCompensationMatched = true;
            if (isCompensationMatched && (compareCompensation.U16Compensation != this.U16Compensation))
                isCompensationMatched = false;

            // Reached only when the compensation values already match, so testing the argument's
            // value here is the same as testing this object's.
            if (isCompensationMatched && 
				(Utils.AS_CUSTOM == compareCompensation.U16Compensation))
            {
                if (compareCompensation.u16CustomX != this.u16CustomX)
                    isCompensationMatched = false;
                if (compareCompensation.u16CustomY != this.u16CustomY)
                    isCompensationMatched = false;
            }

            return isCompensationMatched;
        }
    }
}
