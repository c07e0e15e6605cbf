using System;

namespace ServiceLibrary
{
    /// <summary>
    /// The devices of one view, one per display slot. Slot 0 is the primary display; an ID of 0
    /// marks an empty slot.
    /// </summary>
    public class CView
    {
        public CDevice[] Devices = new CDevice[CDisplayConfig.MAX_ACTIVE_DISPLAYS];

        public CView()
        {
            for (int i = 0; i < Devices.Length; i++)
            {
                Devices[i] = new CDevice();
            }
        }

        /// <summary>
        /// True when every slot holds the same device ID. Throws if CompareView is null.
        /// </summary>
        public Boolean Compare(CView CompareView)
        {
            return CompareExcluded(CompareView, (ushort)Devices.Length);
        }

        /// <summary>
        /// Like Compare, but the slot at u16ExcludedIndex is not looked at.
        /// </summary>
        public Boolean CompareExcluded(CView CompareView, ushort u16ExcludedIndex)
        {
            for (int i = 0; i < Devices.Length; i++)
            {
                if (i != u16ExcludedIndex &&
                    Devices[i].U32DeviceID != CompareView.Devices[i].U32DeviceID)
                {
                    return false;
                }
            }
            return true;
        }

        public Boolean IsDeviceRepeating()
        {
            ushort u16RepeatingIndex = 0;
            return IsDeviceRepeating(ref u16RepeatingIndex, (ushort)Devices.Length);
        }

        /// <summary>
        /// True when a non-zero device ID stands in two slots. u16RepeatingIndex then gives the
        /// later of the two slots, or the earlier one when the later is u16FixedIndex.
        /// </summary>
        public Boolean IsDeviceRepeating(ref ushort u16RepeatingIndex, ushort u16FixedIndex)
        {
            for (ushort i = 0; i < Devices.Length; i++)
            {
                for (ushort j = (ushort)(i + 1); j < Devices.Length; j++)
                {
                    if (0 != Devices[i].U32DeviceID && Devices[i].U32DeviceID == Devices[j].U32DeviceID)
                    {
                        u16RepeatingIndex = (j == u16FixedIndex) ? i : j;
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
