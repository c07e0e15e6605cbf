/*
 * Holds a serializable description of an optimal mode: size, refresh rate, interlace flag, pixel
 * depth, rotation and a compensation setting.
 */
using System;

namespace ServiceLibrary
{
    [Serializable()]
    public class CThreePipe_COptimalMode
    {
        ushort u16OptimalHzRes;
        ushort u16OptimalVtRes;
        ushort u16OptimalRefreshRate;
        bool bIsInterlaced;
        ushort u16OptimalPixelDepth;
        ushort u16OptimalRotation;
        public CThreePipe_CAspectOptions OptimalCompensation;

        public ushort U16OptimalHzRes
        {
            get { return u16OptimalHzRes; }
            set { u16OptimalHzRes = value; }
        }

        public ushort U16OptimalVtRes
        {
            get { return u16OptimalVtRes; }
            set { u16OptimalVtRes = value; }
        }

        public ushort U16OptimalRefreshRate
        {
            get { return u16OptimalRefreshRate; }
            set { u16OptimalRefreshRate = value; }
        }

        public bool BIsInterlaced
        {
            get { return bIsInterlaced; }
            set { bIsInterlaced = value; }
        }

        public ushort U16OptimalPixelDepth
        {
            get { return u16OptimalPixelDepth; }
            set { u16OptimalPixelDepth = value; }
        }

        public ushort U16OptimalRotation
        {
            get { return u16OptimalRotation; }
            set { u16OptimalRotation = value; }
        }

        /// <summary>
        /// Creates the compensation object, so a new instance never holds a null
        /// OptimalCompensation. The field is public, so callers can still replace it.
        /// </summary>
        public CThreePipe_COptimalMode()
        {
            OptimalCompensation = new CThreePipe_CAspectOptions();
        }
    }
}
