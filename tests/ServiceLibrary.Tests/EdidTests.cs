/*
 * Tests how CEDID reads an EDID block through DisplayDriver and decodes its serial, name, gamma,
 * size, capabilities and modes, and how it names a monitor from the registry. Edid builds a
 * checksummed 128-byte block from hex, and HoldEdid makes DisplayDriver hold it under gEDID.
 * ReadMonitorEdid then requests block 2 for DFP1 and reads that block back. HostTest clears
 * DisplayDriver before each test, so a block must be held before GetEDIDBlock can succeed.
 */
using System;
using System.Linq;
using IGFXDEVLib;
using Microsoft.Win32;
using Xunit;
using static ServiceLibrary.CEDID;

namespace ServiceLibrary.Tests
{
    /// <summary>
    /// Reading an EDID from the driver stand-in and decoding it.
    /// </summary>
    public class EdidTests : HostTest
    {
        /// <summary>
        /// A version 1.3 EDID of a digital 52 x 29 cm monitor, maker code ABC, product 0x1234,
        /// named "Test Monitor", with 1920x1080 at 60 Hz as its first detailed timing.
        /// </summary>
        internal static readonly byte[] MonitorEdid = Edid(
            "00FFFFFFFFFFFF00 0443 3412 01000000 101E 0103 80341D78EA EE95A3544C99260F5054 210800" +
            "8180D1C0010101010101010101010101" +
            "023A801871382D40582C450009252100001E" +
            "000000FC0054657374204D6F6E69746F720A" +
            "000000FD00384C1E5311000A202020202020" +
            "000000FF00534E303030310A202020202020" +
            "00");

        private static byte[] Edid(string hex)
        {
            // Spaces only group the fields for reading; they are removed so that each pair of hex
            // digits parses as one byte.
            hex = hex.Replace(" ", "");
            byte[] edid = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
            // The hex stops before the checksum, so the resize pads with zeros up to the full
            // 128-byte block.
            Array.Resize(ref edid, 128);
            // Sets the checksum so that all 128 bytes sum to 0 mod 256. If the first 127 bytes sum
            // to 0x1F05, then 0x05 remains and the last byte is 251. When the sum is already 0 mod
            // 256, 256 casts to byte 0.
            edid[127] = (byte)(256 - edid.Take(127).Sum(b => b) % 256);
            return edid;
        }

        internal static void HoldEdid(byte[] edid)
        {
            // The structure is filled from 256 bytes, and every byte after the 128-byte block
            // stays zero.
            byte[] withUnused = new byte[256];
            edid.CopyTo(withUnused, 0);
            // The value is boxed because ByteArrayToStruct takes a ref object; it is cast back
            // when the value is held.
            object data = new Utils.EDIDDATA_V1();
            Utils.ByteArrayToStruct(withUnused, ref data);
            DisplayDriver.Hold(Utils.gEDID, new Utils.CUI_EDID_V1 { EDIDVersion = 0x0103, Edid = (Utils.EDIDDATA_V1)data });
        }

        internal static CEDID_V1_Block ReadMonitorEdid()
        {
            HoldEdid(MonitorEdid);
            // The block number and device set here are what the test later finds in the request
            // DisplayDriver was asked with.
            CEDID_V1_Block block = new CEDID_V1_Block { U32EDIDBlock = 2 };
            block.DsiplayDev.U32DeviceID = Utils.CUIDEVICE_DFP1;
            Assert.True(new CEDID().GetEDIDBlock(ref block));
            return block;
        }

        [Fact]
        public void ReadsAndDecodesAnEdid()
        {
            CEDID_V1_Block block = new CEDID_V1_Block();
            // A block that was never read, with nothing held, fails to read and yields an empty
            // monitor name.
            Assert.False(new CEDID().GetEDIDBlock(ref block));
            Assert.Equal("", block.MonitorName());

            block = ReadMonitorEdid();

            // Asked returns the request CEDID sent, which shows that the device and block number
            // were passed through.
            Utils.CUI_EDID_V1 asked = (Utils.CUI_EDID_V1)DisplayDriver.Asked(Utils.gEDID);
            Assert.Equal(Utils.CUIDEVICE_DFP1, asked.dwDevice);
            Assert.Equal(2u, asked.dwEDIDBlock);
            Assert.Equal("ABC1234", block.MonitorSerial());
            Assert.Equal("Test Monitor", block.MonitorName());
            Assert.Equal(2.2, block.GetGamma(), 6);
            double vertical = 0, horizontal = 0;
            Assert.True(block.GetDisplaySize(ref vertical, ref horizontal));
            // The size in centimetres is reported in inches, so 52 cm becomes 52 / 2.54, about
            // 20.47.
            Assert.Equal(52 / 2.54, horizontal, 6);
            Assert.Equal(29 / 2.54, vertical, 6);
            Assert.Equal((uint)(DisplayCapabilityFlagBit.DisplayTypeDpmsStandby | DisplayCapabilityFlagBit.DisplayTypeDpmsSuspend | DisplayCapabilityFlagBit.DisplayTypeDpmsActiveOff),
                block.GetDisplayCapabilities());
            Assert.True(block.IsDigitalDisplayType());

            CDisplayConfig.CModeList modes = new CDisplayConfig.CModeList();
            Assert.Equal(5u, block.GetEDIDModes(modes));
            Assert.Equal(new[] { "640x480@60", "800x600@60", "1024x768@60", "1280x1024@60", "1920x1080@60" },
                modes.Modes.Select(m => m.U16HzRes + "x" + m.U16VtRes + "@" + m.U16RefreshRate));

            // The raw block round-trips unchanged, checksum included.
            Assert.Equal(MonitorEdid, block.GetRawEDID());
            // After Clear, the raw data is all zero and the block no longer reads as digital.
            block.Clear();
            Assert.False(block.IsDigitalDisplayType());
            Assert.Equal(new byte[128], block.GetRawEDID());
        }

        [Fact]
        public void NamesTheMonitorFromTheRegistry()
        {
            CEDID_V1_Block block = ReadMonitorEdid();
            // With no Enum\Display entry for the monitor yet, the name is empty.
            Assert.Equal("", block.GetName());

            const string description = "@monitor.inf,%abc1234%;Test Monitor (Digital)";
            // The key sits under the same ABC1234 that MonitorSerial returned.
            using (RegistryKey instance = Registry.LocalMachine.CreateSubKey(@"System\CurrentControlSet\Enum\Display\ABC1234\5&1234&0&UID4352"))
            {
                instance.SetValue("DeviceDesc", description);
            }

            // From the sixth Windows version on, the name is the part after the inf reference.
            string expected = Utils.IsRunningOnVista() ? "Test Monitor  Digital " : "@monitor.inf,%abc1234%;Test Monitor  Digital ";
            // The brackets in the description come back as spaces, so "(Digital)" becomes "
            // Digital ".
            Assert.Equal(expected, block.GetName());
        }

        [Fact]
        public void ListsEdidModesFromTheDriver()
        {
            CEDID_V1_Block block = ReadMonitorEdid();
            CDisplayConfig.CEdidModeList modes = new CDisplayConfig.CEdidModeList();
            // Nothing is held under gEDIDmodes, so no modes are listed.
            Assert.Equal(0u, block.GetEDIDModes(ref modes, Utils.CUIDEVICE_DFP1));

            DisplayDriver.Hold(Utils.gEDIDmodes, new Utils.CUI_EDID_MODE
            {
                ulNumOfModes = 4,
                stEdidModeInfo = new[]
                {
                    new Utils.CUIEDID_MODE_INFO { dwDotClock = 148500000, dwHTotal = 2200, dwVTotal = 1125, dwHActive = 1920, dwVActive = 1080 },
                    new Utils.CUIEDID_MODE_INFO { dwDotClock = 74250000, dwHTotal = 2200, dwVTotal = 1125, dwHActive = 1920, dwVActive = 1080, bInterlaced = 1 },
                    new Utils.CUIEDID_MODE_INFO { dwDotClock = 74250000, dwHTotal = 1650, dwVTotal = 750, dwHActive = 1280, dwVActive = 720 },
                    // 59.94 Hz rounds to 60: the same mode as the first.
                    new Utils.CUIEDID_MODE_INFO { dwDotClock = 148351648, dwHTotal = 2200, dwVTotal = 1125, dwHActive = 1920, dwVActive = 1080 }
                }
            });

            // The rate is the dot clock divided by HTotal × VTotal. The first mode gives 148500000
            // / 2475000 = 60, and the fourth gives 148351648 / 2475000 ≈ 59.94, which rounds to 60
            // and is dropped as a duplicate. That leaves three of the four modes.
            Assert.Equal(3u, block.GetEDIDModes(ref modes, Utils.CUIDEVICE_DFP1));
            Assert.Equal(Utils.CUIDEVICE_DFP1, ((Utils.CUI_EDID_MODE)DisplayDriver.Asked(Utils.gEDIDmodes)).dwDevice);
            // The 1280x720 mode comes first, not in the order the driver listed it.
            Assert.Equal(1280, modes.Modes[0].U16HzRes);
            Assert.Equal(60, modes.Modes[0].fRefreshRate);
            CEdidMode interlaced = modes.Modes.Single(m => m.BScanrate == 1);
            // The interlaced mode gives 74250000 / 2475000 = 30, and that rate is kept as it is.
            Assert.Equal(30, interlaced.fRefreshRate);
        }
    }
}
