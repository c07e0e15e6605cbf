/*
 * Models a detailed custom display timing and derives its totals, horizontal scan rate and pixel
 * clock from the stored values. Setters only store raw numbers. U32HTotal and U32VTotal add the
 * active, porch and sync widths on every read, DHScanRate multiplies the vertical total by
 * DVScanRate, and DPixelClock multiplies that scan rate by the horizontal total. As a result, a
 * change to any timing field shows up in every derived value at once. IsValid checks the stored
 * fields against limits in Utils, Assign copies every settable field from another instance, and
 * ToString builds a one-line label.
 */
using System;

namespace ServiceLibrary
{
    public class CAdvCustomMode
    {
        private uint u32Color;
        private bool bScanType;
        private uint u32HActive;
        private uint u32HFrontPorch;
        private uint u32HBackPorch;
        private uint u32HSyncWidth;
        private bool bHSyncPolarity;
        private uint u32VActive;
        private uint u32VFrontPorch;
        private uint u32VBackPorch;
        private uint u32VSyncWidth;
        private bool bVSyncPolarity;
        private double dVScanRate;
        /// <summary>
        /// Overwritten with a fresh sum on every read of U32HTotal, so the getter never returns a
        /// stale total.
        /// </summary>
        private uint u32HTotal;
        private uint u32VTotal;
        private double dPixelClock;
        private Boolean isValid;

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

        public uint U32HActive
        {
            get { return u32HActive; }
            set { u32HActive = value; }
        }

        public uint U32HFrontPorch
        {
            get { return u32HFrontPorch; }
            set { u32HFrontPorch = value; }
        }

        public uint U32HBackPorch
        {
            get { return u32HBackPorch; }
            set { u32HBackPorch = value; }
        }

        public uint U32HSyncWidth
        {
            get { return u32HSyncWidth; }
            set { u32HSyncWidth = value; }
        }

        public bool BHSyncPolarity
        {
            get { return bHSyncPolarity; }
            set { bHSyncPolarity = value; }
        }

        public double DHScanRate
        {
            // Multiplies first and then divides by 1000, so a vertical total of 806 lines at a
            // rate of 60 gives 806 * 60 / 1000 = 48.36. A DVScanRate of zero gives zero.
            get { return (U32VTotal * DVScanRate) / (1000); }
        }

        public uint U32VActive
        {
            get { return u32VActive; }
            set { u32VActive = value; }
        }

        public uint U32VFrontPorch
        {
            get { return u32VFrontPorch; }
            set { u32VFrontPorch = value; }
        }

        public uint U32VBackPorch
        {
            get { return u32VBackPorch; }
            set { u32VBackPorch = value; }
        }

        public uint U32VSyncWidth
        {
            get { return u32VSyncWidth; }
            set { u32VSyncWidth = value; }
        }

        public bool BVSyncPolarity
        {
            get { return bVSyncPolarity; }
            set { bVSyncPolarity = value; }
        }

        public double DVScanRate
        {
            get { return dVScanRate; }
            set { dVScanRate = value; }
        }

        public uint U32HTotal
        {
            get
            {
                // Plain uint addition, so a sum too large for a uint wraps around in an unchecked
                // build. Example: 1024 + 24 + 160 + 136 = 1344.
                u32HTotal = u32HActive + u32HFrontPorch + u32HBackPorch + u32HSyncWidth;
                return u32HTotal;
            }
        }

        public uint U32VTotal
        {
            get
            {
                u32VTotal = u32VActive + u32VFrontPorch + u32VBackPorch + u32VSyncWidth;
                return u32VTotal;
            }
        }

        public double DPixelClock
        {
            get
            {
                // Chains both derived properties. With a DHScanRate of 48.36 and a horizontal
                // total of 1344, the result is 48.36 * 1344 / 1000, about 64.996. Both inputs are
                // recomputed here, so nothing needs refreshing first.
                dPixelClock = (DHScanRate * U32HTotal) / (1000);
                return dPixelClock;
            }
        }

        public Boolean IsValid
        {
            get
            {
                // Starts as true on each read, and every failed check only clears it, so a single
                // failing rule makes the mode invalid.
                isValid = true;

                // validate HActive , VActive, VScanrate and Color
                if ((u32HActive < Utils.MIN_XRES) || (u32VActive < Utils.MIN_YRES) || (dVScanRate < Utils.MIN_RR)
                    || (dVScanRate > Utils.MAX_RR) || (u32Color == 0))
                {
                    // Reached for an active size below the Utils minimums, a zero color value, or
                    // a refresh rate outside MIN_RR to MAX_RR. The refresh rate is compared as a
                    // double, so 59.94 is tested unrounded.
                    isValid = false;
                }

                // Runs even when the range test has already failed. A 1023-pixel width fails here
                // because bit 0 is set.
                if (((u32HActive & 0x1) != 0) || ((u32VActive & 0x1) != 0))		// HActive and VActive lines must be even
                {
                    isValid = false;
                }

                return isValid;
            }
        }

        public override string ToString()
        {
            string Resolution;
            string ColorDepth;
            // A color value of 64 is shown as "All Color" instead of a bit count.
            if (64 == u32Color)
            {
                ColorDepth = "All Color";
            }
            else
            {
                ColorDepth = u32Color.ToString() + " bpp";
            }
            // Convert.ToUInt32 rounds the refresh rate to the nearest whole number, so 59.94
            // prints as 60. A typical result is "1024 x 768 32 bpp 60 Hz".
            Resolution = u32HActive.ToString() + " x " + u32VActive.ToString() + " " + ColorDepth + " " +
                Convert.ToUInt32(dVScanRate).ToString() + " Hz";
            return Resolution;
        }

        public void Assign(CAdvCustomMode SourceAdvMode)
        {
            // A null source leaves every field unchanged. The totals, scan rate and pixel clock
            // are not copied, because their getters rebuild them from the copied fields.
            if (SourceAdvMode != null)
            {
                u32HActive = SourceAdvMode.u32HActive;
                u32VActive = SourceAdvMode.u32VActive;
                u32Color = SourceAdvMode.u32Color;
                bScanType = SourceAdvMode.bScanType;
                u32HBackPorch = SourceAdvMode.u32HBackPorch;
                u32HFrontPorch = SourceAdvMode.u32HFrontPorch;
                u32HSyncWidth = SourceAdvMode.u32HSyncWidth;
                bHSyncPolarity = SourceAdvMode.bHSyncPolarity;
                dVScanRate = SourceAdvMode.dVScanRate;
                u32VBackPorch = SourceAdvMode.u32VBackPorch;
                u32VFrontPorch = SourceAdvMode.u32VFrontPorch;
                u32VSyncWidth = SourceAdvMode.u32VSyncWidth;
                bVSyncPolarity = SourceAdvMode.bVSyncPolarity;
            }
        }
    }
}
