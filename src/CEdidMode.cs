/*
 * Holds one mode as a resolution, a refresh rate and a scan value, and tests two such modes for
 * exact equality.
 */
using System;

namespace ServiceLibrary
{
    public class CEdidMode
    {
        private ushort u16HzRes;
        private ushort u16VtRes;
        public ushort fRefreshRate;
        private ushort bScanrate;

        public CEdidMode()
        { }

        /// <summary>
        /// Stores all four arguments as given, with no range or consistency check.
        /// </summary>
        public CEdidMode(ushort u16HzResolution, ushort u16VtResolution, ushort fRR, ushort bInterlaced)
        {
            U16HzRes = u16HzResolution;
            U16VtRes = u16VtResolution;
            fRefreshRate = fRR;
            bScanrate = bInterlaced;
        }
    
        public ushort U16HzRes
        {
            get { return u16HzRes; }
            set { u16HzRes = value; }
        }

        public ushort U16VtRes
        {
            get { return u16VtRes; }
            set { u16VtRes = value; }
        }

        public ushort BScanrate
        {
            get { return bScanrate; }
            set { bScanrate = value; }
        }

        public Boolean Compare(CEdidMode CompareMode)
        {
            // All four fields must be equal for a match. A null argument throws instead of
            // returning false.
            Boolean isModeMatched = true;

            if ((u16HzRes != CompareMode.u16HzRes) ||
                (u16VtRes != CompareMode.u16VtRes) ||
                (fRefreshRate != CompareMode.fRefreshRate) ||
                (bScanrate != CompareMode.bScanrate))
            {
                isModeMatched = false;
            }
            return isModeMatched;
        }
    }
}
