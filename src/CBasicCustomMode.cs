/*
 * Models a simple custom display mode (size, refresh rate, color, scan type, underscan and timing
 * algorithm) and converts it to and from Utils.CUI_BASIC_MODE. The constructor that takes that
 * structure and CopyToCOMMode move the same seven fields in opposite directions, so a round trip
 * keeps them all. U32HEffective and U32VEffective shrink the active size by the underscan on every
 * read. IsValid and ToString use these effective values as well as the stored ones.
 */
using System;

namespace ServiceLibrary
{
    public class CBasicCustomMode
    {
        private uint u32Color;
        private bool bScanType;
        private uint u32RR;
        private uint u32HActive;
        private uint u32VActive;
        private uint u32TimingAlgo;
        private uint u32Underscan;
        private Boolean isValid;

        public CBasicCustomMode()
        {
        }

        public CBasicCustomMode(Utils.CUI_BASIC_MODE COMBasicMode)
        {
            u32HActive = COMBasicMode.dwHActive;
            u32VActive = COMBasicMode.dwVActive;
            u32RR = COMBasicMode.dwRR;
            u32Color = COMBasicMode.dwColor;
            bScanType = COMBasicMode.bScanType;
            u32Underscan = COMBasicMode.dwUnderscan;
            u32TimingAlgo = COMBasicMode.dwTimingAlgo;
        }

        public uint U32Color
        {
            get { return u32Color; }
            set { u32Color = value; }
        }

        public bool BScanType
        {
            get { return bScanType; }
            set { bScanType = value; }
        }

        public uint U32RR
        {
            get { return u32RR; }
            set { u32RR = value; }
        }

        public uint U32HActive
        {
            get { return u32HActive; }
            set { u32HActive = value; }
        }

        public uint U32VActive
        {
            get { return u32VActive; }
            set { u32VActive = value; }
        }

        public uint U32TimingAlgo
        {
            get { return u32TimingAlgo; }
            set { u32TimingAlgo = value; }
        }

        public uint U32Underscan
        {
            get { return u32Underscan; }
            set { u32Underscan = value; }
        }

        public uint U32HEffective
        {
            get
            {
                // The underscan is scaled by 1.5 and then rounded by Convert.ToUInt32, which
                // rounds halves to even. So 1 gives 2, 3 gives 4 (from 4.5), and 10 gives 15.
                uint u32OverScan = Convert.ToUInt32(1.5 * u32Underscan);
                // The overscan is taken in thousandths of the active size, and the +0.5 rounds
                // before the cast truncates. For example, 1920 with an overscan of 15 gives 1920 -
                // 28.8 + 0.5 = 1891.7, which becomes 1891.
                uint u32HEFF = (uint)(u32HActive - u32HActive * (u32OverScan) / (1000.0) + 0.5);
                return u32HEFF;
            }
        }

        public uint U32VEffective
        {
            get
            {
                uint u32OverScan = Convert.ToUInt32(1.5 * u32Underscan);
                // Same calculation as the horizontal side: 1080 with an overscan of 15 gives 1080
                // - 16.2 + 0.5 = 1064.3, which becomes 1064.
                uint u32VEFF = (uint)(u32VActive - u32VActive * (u32OverScan) / (1000.0) + 0.5);
                return u32VEFF;
            }
        }

        public Boolean IsValid
        {
            get
            {
                // Reset to true on each read, and each failed rule only clears it.
                isValid = true;

                // validate HActive , VActive, VScanrate and Color
                if ((u32HActive < Utils.MIN_XRES) || (u32VActive < Utils.MIN_YRES) || (u32RR < Utils.MIN_RR)
                    || (u32RR > Utils.MAX_RR) || (u32Color == 0))
                {
                    // Reached for a size below the Utils minimums, a whole-number refresh rate
                    // outside MIN_RR to MAX_RR, or a zero color value.
                    isValid = false;
                }

                if (((u32HActive & 0x1) != 0) || ((u32VActive & 0x1) != 0))		// HActive and VActive lines must be even
                {
                    isValid = false;
                }

                if (((U32HEffective & 0x1) != 0) || ((U32VEffective & 0x1) != 0))		// HEff and VEff lines must be even
                {
                    // A size that passes every earlier check can still fail here. For example,
                    // 1920 with an underscan of 10 has an effective width of 1891, which is odd.
                    isValid = false;
                }

                return isValid;
            }
        }

        public void CopyToCOMMode(ref Utils.CUI_BASIC_MODE COMBasicMode)
        {
            COMBasicMode.dwHActive = u32HActive;
            COMBasicMode.dwVActive = u32VActive;
            COMBasicMode.dwRR = u32RR;
            COMBasicMode.dwColor = u32Color;
            COMBasicMode.bScanType = bScanType;
            COMBasicMode.dwUnderscan = u32Underscan;
            COMBasicMode.dwTimingAlgo = u32TimingAlgo;
        }

        public void Assign(CBasicCustomMode SourceBasicMode)
        {
            // A null source leaves this mode unchanged.
            if (SourceBasicMode != null)
            {
                u32HActive = SourceBasicMode.u32HActive;
                u32VActive = SourceBasicMode.u32VActive;
                u32RR = SourceBasicMode.u32RR;
                u32Color = SourceBasicMode.u32Color;
                bScanType = SourceBasicMode.bScanType;
                u32Underscan = SourceBasicMode.u32Underscan;
                u32TimingAlgo = SourceBasicMode.u32TimingAlgo;
            }
        }

        public override string ToString()
        {
            string Resolution;
            string ColorDepth;
            if (64 == u32Color)
            {
                ColorDepth = "All Color";
            }
            else
            {
                ColorDepth = u32Color.ToString() + " bpp";
            }
            // Shows the effective size rather than the active size, so 1920 x 1080 with an
            // underscan of 10 prints as 1891 x 1064.
            Resolution = U32HEffective.ToString() + " x " + U32VEffective.ToString() + " " + ColorDepth + " " + u32RR.ToString() + " Hz";
            return Resolution;
        }
    }
}
