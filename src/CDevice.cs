/*
 * Holds one display device ID, which is a bitmask that can carry several device bits, as the
 * detect result LFP1 | DFP1 does. Each Is* test masks the ID with one CUIDEVICE_ALL_* group from
 * Utils, so more than one test can be true at once.
 */
using System;

namespace ServiceLibrary
{
    /// <summary>
    /// A display device, named by its device ID bit (Utils.CUIDEVICE_*).
    /// </summary>
    [Serializable]
    public class CDevice
    {
        /// <summary>
        /// The default is 0, which stands for no device; every Is* test is false for it.
        /// </summary>
        private uint u32DeviceID;

        public CDevice()
        { }

        public CDevice(uint u32DevID)
        {
            u32DeviceID = u32DevID;
        }

        public uint U32DeviceID
        {
            get { return u32DeviceID; }
            set { u32DeviceID = value; }
        }

        public bool IsCRT()
        {
            return (u32DeviceID & Utils.CUIDEVICE_ALL_CRT) != 0;
        }

        public bool IsTV()
        {
            return (u32DeviceID & Utils.CUIDEVICE_ALL_TV) != 0;
        }

        public bool IsDFP()
        {
            return (u32DeviceID & Utils.CUIDEVICE_ALL_DFP) != 0;
        }

        public bool IsLFP()
        {
            return (u32DeviceID & Utils.CUIDEVICE_ALL_LFP) != 0;
        }
    }
}
