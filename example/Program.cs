/*
 * Fills DisplayDriver's static store with answers for one notebook panel and one digital monitor,
 * then calls CDisplayConfig and CEDID as a client would and prints what comes back. LoadHost has
 * to run before any library call, because DisplayDriver answers a data GUID only after something
 * has been held under it. Each answer is held under the GUID that the matching library call asks
 * for: detection, the current configuration in both its per-slot form and its path-based topology
 * form, a mode list and an EDID. Main reads the monitor's EDID first and records its serial in
 * Utils, then reads the configuration, the topology and the modes.
 */
using System;
using System.Linq;
using IGFXDEVLib;
using ServiceLibrary;

namespace Example
{
    /// <summary>
    /// Loads the driver stand-in with a notebook panel and a digital monitor (the host's part),
    /// then calls the library as a control panel would and prints what it returns.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The monitor's EDID: version 1.3, maker code XYZ, a 53 x 30 cm "Wide Monitor" with
        /// 1920x1200 at 60 Hz as its first detailed timing.
        /// </summary>
        private const string MonitorEdid =
            "00FFFFFFFFFFFF00633A270F010000000C1F010380351E78EAEE95A3544C9926" +
            "0F5054210800D100B300818001010101010101010101283C80A070B023403020" +
            "360006442100001A000000FC0057696465204D6F6E69746F720A000000FD0038" +
            "4C1E5311000A202020202020000000FF0058595A303030310A202020202000F3";

        /// <summary>
        /// Builds a video mode whose pixel depth is always 32, whatever mode is asked for.
        /// </summary>
        private static Utils.CUIVIDEO_MODE Mode(ushort x, ushort y, ushort refreshRate)
        {
            return new Utils.CUIVIDEO_MODE { vmHzRes = x, vmVtRes = y, vmRefreshRate = refreshRate, vmPixelDepth = 32 };
        }

        /// <summary>
        /// Builds one path whose right edge is left plus the width, with the top left at 0 and a
        /// fixed 60 Hz progressive mode. For example, Path(DFP1, SECONDARY, 1366, 1920, 1200) spans
        /// 1366 to 3286, so it sits just right of a 1366-wide panel at 0.
        /// </summary>
        private static CUI_PATH_INFO Path(uint device, CUI_IMP_ORDINAL ordinal, int left, ushort x, ushort y)
        {
            return new CUI_PATH_INFO
            {
                dwTargetId = device, eImpOrdinal = ordinal, iLeft = left, iRight = left + x, iBottom = y,
                modeInfo = new CUI_MODE_INFO { wSourceX = x, wSourceY = y, wRefreshRate = 60, wColorBPP = 32, bIsProgressive = _CUI_SCAN_LINE_ORDER.CUI_SCAN_LINE_ORDER_PROGRESSIVE }
            };
        }

        private static void LoadHost()
        {
            // Environment.SetEnvironmentVariable with two arguments changes the variable for this
            // process only, so SystemRoot points at the program's own folder for the calls that
            // follow.
            Environment.SetEnvironmentVariable("SystemRoot", AppDomain.CurrentDomain.BaseDirectory);
            // The detect answer is a bitmask with both devices set, and GetAvailableDevices in
            // Main prints this mask.
            DisplayDriver.Hold(Utils.DetectDevice, new Utils.CUI_DETECT_DEVICE { dwAttachedDevices = Utils.CUIDEVICE_LFP1 | Utils.CUIDEVICE_DFP1 });

            Utils.CUI_SYSTEM_CONFIG config = new Utils.CUI_SYSTEM_CONFIG();
            config.Init();
            config.dwOpMode = Utils.CUIMODE_MDS;
            // The panel takes 0 to 1366, and the monitor starts where the panel ends: iLeft 1366
            // and iRight 1366 + 1920 = 3286. This gives a side-by-side layout.
            config.DispCfg[0] = new Utils.CUI_DISPLAY_CONFIG { dwDisplayDev = Utils.CUIDEVICE_LFP1, Resolution = Mode(1366, 768, 60), iRight = 1366, iBottom = 768 };
            config.DispCfg[1] = new Utils.CUI_DISPLAY_CONFIG { dwDisplayDev = Utils.CUIDEVICE_DFP1, Resolution = Mode(1920, 1200, 60), iLeft = 1366, iRight = 3286, iBottom = 1200 };
            DisplayDriver.Hold(Utils.CurSysConfig, config);
            // The same two displays as paths for the topology call: the panel is primary at 0 and
            // the monitor is secondary at 1366. dwNumOfPaths has to agree with the length of the
            // path array.
            DisplayDriver.Hold(Utils.CurSysConfig3Pipe, new CUI_GET_CURRCONFIG_ARGS
            {
                systemTopology = new CUI_SYSTEM_TOPOLOGY
                {
                    dwOpMode = Utils.CUIMODE_MDS, dwNumOfPaths = 2,
                    pSafePathInfo = new[] { Path(Utils.CUIDEVICE_LFP1, CUI_IMP_ORDINAL.CUI_IMP_ORDINAL_PRIMARY, 0, 1366, 768), Path(Utils.CUIDEVICE_DFP1, CUI_IMP_ORDINAL.CUI_IMP_ORDINAL_SECONDARY, 1366, 1920, 1200) }
                }
            });

            Utils.CUIDEVICEMODE_WERROR modes = new Utils.CUIDEVICEMODE_WERROR();
            modes.VidModeList.Init();
            // Two resolutions at two refresh rates each: 1366x768 at 60 and 40 Hz, and 1024x768 at
            // 60 and 75 Hz.
            Utils.CUIVIDEO_MODE[] listed = { Mode(1366, 768, 60), Mode(1024, 768, 60), Mode(1366, 768, 40), Mode(1024, 768, 75) };
            listed.CopyTo(modes.VidModeList.vmlModes, 0);
            // The array of the list is filled only from index 0, so the count is set separately to
            // tell how many entries are real; here that is 4.
            modes.VidModeList.vmlNumModes = (ushort)listed.Length;
            DisplayDriver.Hold(Utils.QuadViewMode, modes);

            byte[] edid = new byte[256];
            // Each pair of hex digits becomes one byte, so a string of n characters fills the
            // first n/2 bytes of the 256-byte buffer. Bytes past that stay 0.
            for (int i = 0; i < MonitorEdid.Length / 2; i++)
            {
                edid[i] = Convert.ToByte(MonitorEdid.Substring(2 * i, 2), 16);
            }
            // ByteArrayToStruct takes the target by ref as object, so the struct is boxed into an
            // object variable first and cast back when it is held.
            object edidData = new Utils.EDIDDATA_V1();
            Utils.ByteArrayToStruct(edid, ref edidData);
            DisplayDriver.Hold(Utils.gEDID, new Utils.CUI_EDID_V1 { EDIDVersion = 0x0103, Edid = (Utils.EDIDDATA_V1)edidData });
        }

        private static void Main()
        {
            // Must come first: every call below reads what LoadHost held.
            LoadHost();
            CDisplayConfig display = new CDisplayConfig();

            // X4 prints the device mask as at least four hex digits.
            Console.WriteLine("Attached displays: 0x{0:X4}", display.GetAvailableDevices());

            CEDID.CEDID_V1_Block monitor = new CEDID.CEDID_V1_Block { U32EDIDBlock = 2 };
            monitor.DsiplayDev.U32DeviceID = Utils.CUIDEVICE_DFP1;
            // Fills monitor through ref. MonitorSerial, MonitorName, GetDisplaySize and
            // GetEDIDModes below all read from this filled block.
            new CEDID().GetEDIDBlock(ref monitor);
            // No device is marked as HDMI and DFP1 is marked as a DFP before the monitor's serial
            // is recorded against DFP1 in DevSerialList.
            Utils.SetHDMIIDs(0);
            Utils.SetDFPIDs(Utils.CUIDEVICE_DFP1);
            Utils.DevSerialList.Add(new Utils.CIntStringPair(Utils.CUIDEVICE_DFP1, monitor.MonitorSerial()));

            CSystemConfig config = new CSystemConfig();
            display.GetConfiguration(ref config);
            Console.WriteLine("Configuration: {0}", Utils.GetOpModeDisplayString((uint)config.OpMode.ViewType));
            // Only the first U16NActiveDevices slots are printed, because DispCfg also has slots
            // past the active ones.
            foreach (CDspConfig dsp in config.DispCfg.Take(config.OpMode.U16NActiveDevices))
            {
                Console.WriteLine("  {0}: {1} x {2} at {3} Hz, left {4}", Utils.GetDeviceDisplayStrings(dsp.DisplayDev.U32DeviceID),
                    dsp.Resolution.U16HzRes, dsp.Resolution.U16VtRes, dsp.Resolution.U16RefreshRate, dsp.Position.ILeft);
            }

            CTopology topology = new CTopology();
            // The CTopology overload reads the path-based form held under CurSysConfig3Pipe, not
            // the per-slot form read just above.
            display.GetConfiguration(ref topology);
            Console.WriteLine("Topology: {0} paths", topology.U32NumOfPaths);
            foreach (CPathInfo path in topology.PathInfo)
            {
                Console.WriteLine("  {0}: {1}, {2} x {3}", path.EImpOrdinal, Utils.GetDeviceDisplayStrings(path.TargetDevice.U32DeviceID), path.CurrentHzRes, path.CurrentVtRes);
            }

            // Asks with the op mode just read and the panel in slot 0. Each entry of
            // SortedModeList is one resolution with its list of scan rates.
            CDisplayConfig.CSortedModeList modes = new CDisplayConfig.CSortedModeList { OpMode = config.OpMode };
            modes.Views.Devices[0].U32DeviceID = Utils.CUIDEVICE_LFP1;
            display.GetGraphicsModes(ref modes);
            Console.WriteLine("Graphics modes of the notebook panel:");
            foreach (CDisplayConfig.CSortedMode mode in modes.SortedModeList)
            {
                Console.WriteLine("  {0} x {1}: {2} Hz", mode.U16HzRes, mode.U16VtRes, string.Join(", ", mode.ScanRateList));
            }

            double height = 0, width = 0;
            // Height comes first in the argument order, so the print below swaps the two to show
            // width x height, to one decimal.
            monitor.GetDisplaySize(ref height, ref width);
            CDisplayConfig.CModeList edidModes = new CDisplayConfig.CModeList();
            monitor.GetEDIDModes(edidModes);
            Console.WriteLine("Monitor EDID: {0}, serial {1}, {2:F1} x {3:F1} inches", monitor.MonitorName(), monitor.MonitorSerial(), width, height);
            Console.WriteLine("  modes: {0}", string.Join(", ", edidModes.Modes.Select(m => m.U16HzRes + "x" + m.U16VtRes + "@" + m.U16RefreshRate)));
        }
    }
}
