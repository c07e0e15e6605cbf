/*
 * Represents a display mode (size, refresh rate, pixel depth, supported and preferred standards,
 * and interlace flag) and moves it between this class and two external mode structures. The
 * matching constructor and AssignFromCOMMode read a Utils.CUIVIDEO_MODE, and AssignToCOMMode
 * writes one back. The CUI_MODE_INFO overload fills only the size, rate, depth and flag. Compare
 * decides whether two modes count as the same, and Assign copies one CMode into another.
 */
using System;
using IGFXDEVLib;

namespace ServiceLibrary
{
    public class CMode
    {
        private ushort u16HzRes;
        private ushort u16VtRes;
        private ushort u16RefreshRate;
        private ushort u16PixelDepth;
        private uint u32SupportedStandard;
        private uint u32PreferredStandard;
        private bool bInterlaceFlag;

        public CMode()
        { }

        /// <summary>
        /// Sets only the size and the refresh rate. Pixel depth, both standards and the interlace
        /// flag stay at zero or false.
        /// </summary>
        public CMode(ushort u16HzResolution, ushort u16VtResolution, ushort u16RR)
        {
            u16HzRes = u16HzResolution;
            u16VtRes = u16VtResolution;
            u16RefreshRate = u16RR;
        }

        public CMode(Utils.CUIVIDEO_MODE COMMode)
        {
            u16HzRes = COMMode.vmHzRes; 
            u16VtRes = COMMode.vmVtRes;
            u16RefreshRate = COMMode.vmRefreshRate;
            u16PixelDepth = COMMode.vmPixelDepth;
            u32SupportedStandard = COMMode.dwSupportedStandard;
            u32PreferredStandard = COMMode.dwPreferredStandard;
            // Any nonzero InterlaceFlag counts as interlaced, so both 1 and 2 give true.
            bInterlaceFlag = (COMMode.InterlaceFlag > 0) ? true : false;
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

        public ushort U16RefreshRate
        {
            get { return u16RefreshRate; }
            set { u16RefreshRate = value; }
        }

        public ushort U16PixelDepth
        {
            get { return u16PixelDepth; }
            set { u16PixelDepth = value; }
        }

        public uint U32SupportedStandard
        {
            get { return u32SupportedStandard; }
            set { u32SupportedStandard = value; }
        }

        public uint U32PreferredStandard
        {
            get { return u32PreferredStandard; }
            set { u32PreferredStandard = value; }
        }

        public bool BInterlaceFlag
        {
            get { return bInterlaceFlag; }
            set { bInterlaceFlag = value; }
        }

        public void Clear()
        {
            U16HzRes = 0;
            U16VtRes = 0;
            U16RefreshRate = 0;
            U16PixelDepth = 0;
            U32SupportedStandard = 0;
            U32PreferredStandard = 0;
            BInterlaceFlag = false;
        }

        public void Assign(CMode Mode)
        {
            // Copies every field, including both standards. A null Mode throws on the first read.
            U16HzRes = Mode.U16HzRes;
            U16VtRes = Mode.U16VtRes;
            U16RefreshRate = Mode.U16RefreshRate;
            U16PixelDepth = Mode.U16PixelDepth;
            U32SupportedStandard = Mode.U32SupportedStandard;
            U32PreferredStandard = Mode.U32PreferredStandard;
            BInterlaceFlag = Mode.BInterlaceFlag;
        }

        public void AssignFromCOMMode(Utils.CUIVIDEO_MODE COMMode)
        {
            U16HzRes = COMMode.vmHzRes;
            U16VtRes = COMMode.vmVtRes;
            U16RefreshRate = COMMode.vmRefreshRate;
            U16PixelDepth = COMMode.vmPixelDepth;
            U32SupportedStandard = COMMode.dwSupportedStandard;
            U32PreferredStandard = COMMode.dwPreferredStandard;
            BInterlaceFlag = (COMMode.InterlaceFlag > 0) ? true : false;
        }

        /// <summary>
        /// This overload leaves the supported and preferred standards as they were. The flag is set
        /// only for an interlaced scan-line order.
        /// </summary>
        public void AssignFromCOMMode(CUI_MODE_INFO COMMode)
        {
            // Convert.ToUInt16 checks the range, so a source value above 65535 throws
            // OverflowException instead of being truncated.
            U16HzRes = Convert.ToUInt16(COMMode.wSourceX);
            U16VtRes = Convert.ToUInt16(COMMode.wSourceY);
            U16RefreshRate = Convert.ToUInt16(COMMode.wRefreshRate);
            U16PixelDepth = Convert.ToUInt16(COMMode.wColorBPP);
            BInterlaceFlag = (_CUI_SCAN_LINE_ORDER.CUI_SCAN_LINE_ORDER_INTERLACED == COMMode.bIsProgressive) ? true : false;
        }

        public void AssignToCOMMode(ref Utils.CUIVIDEO_MODE COMMode)
        {
            COMMode.vmHzRes = U16HzRes;
            COMMode.vmVtRes = U16VtRes;		
            COMMode.vmRefreshRate = U16RefreshRate;
            COMMode.vmPixelDepth = U16PixelDepth;
            COMMode.dwSupportedStandard = U32SupportedStandard;	
            COMMode.dwPreferredStandard = U32PreferredStandard;	
            // Convert.ToUInt16 turns the flag into 1 or 0. The constructor and AssignFromCOMMode
            // read these back as true and false through their > 0 test.
            COMMode.InterlaceFlag = Convert.ToUInt16(BInterlaceFlag);
        }

        public Boolean Compare(CMode CompareMode)
        {
            // Supported standards are left out of the comparison, so two modes that differ only
            // there still match. A different preferred standard makes them differ.
            Boolean isModeMatched = true;

            if ((u16HzRes != CompareMode.u16HzRes) ||
                (u16VtRes != CompareMode.u16VtRes) ||
                (u16RefreshRate != CompareMode.u16RefreshRate) ||
                (u16PixelDepth != CompareMode.u16PixelDepth) ||
                (bInterlaceFlag != CompareMode.bInterlaceFlag)||
                (u32PreferredStandard != CompareMode.u32PreferredStandard))
            {
                isModeMatched = false;
            }
            return isModeMatched;
        }
    }
}
