/*
 * Runs CTopology through a full edit cycle, and runs CPathInfo and CMode through a conversion to
 * and from the driver's path structures, all on in-memory objects. The first test adds three
 * paths, assigns ordinals and positions, reorders them, deep-copies and compares, converts to
 * CSystemConfig in extended and clone views, and then removes paths until one remains. Each step
 * in it depends on the state the step before left behind. The second test writes a path into a
 * CUI_PATH_INFO and reads its mode back.
 */
using System.Linq;
using IGFXDEVLib;
using Xunit;

namespace ServiceLibrary.Tests
{
    /// <summary>
    /// Editing a topology and converting its paths and modes, which needs no host.
    /// </summary>
    public class TopologyTests
    {
        /// <summary>
        /// Every test mode uses a pixel depth of 32, so paths differ only in size and refresh rate.
        /// </summary>
        private static CThreePipe_CMode Mode(ushort x, ushort y, ushort refreshRate)
        {
            return new CThreePipe_CMode { U16HzRes = x, U16VtRes = y, U16RefreshRate = refreshRate, U16PixelDepth = 32 };
        }

        [Fact]
        public void EditsATopology()
        {
            CTopology topology = new CTopology();
            topology.OpMode.ViewType = eViewType.EXTENDED_DESKTOP;
            topology.AddPath(Utils.CUIDEVICE_LFP1, Mode(1920, 1080, 60));
            topology.AddPath(Utils.CUIDEVICE_DFP1, Mode(1280, 1024, 75));
            topology.AddPath(Utils.CUIDEVICE_CRT1, Mode(1024, 768, 60));
            Assert.Equal(3u, topology.U32NumOfPaths);
            Assert.Equal(3, topology.OpMode.U16NActiveDevices);
            Assert.Equal(1280, topology.PathInfo[1].CurrentHzRes);

            // Ordinals follow path order, and the default positions lay the paths side by side
            // from left 0 in that order: 0, then 1920 after the panel, then 1920 + 1280 = 3200
            // after the DFP.
            topology.AssigImpOrdinal();
            topology.AssignDefaultPosition();
            Assert.Equal(new[] { Imp_Ordinal.Primary, Imp_Ordinal.Secondary, Imp_Ordinal.Third }, topology.PathInfo.Select(p => p.EImpOrdinal).ToArray());
            Assert.Equal(new[] { 0, 1920, 3200 }, topology.PathInfo.Select(p => p.Position.ILeft));
            Assert.Equal(1024, topology.PathInfo[1].Position.IBottom);
            // Placement follows the ordinals: the monitor becomes primary, the panel third.
            topology.SwapImpOrdinals(topology.PathInfo[0], topology.PathInfo[2]);
            // With the CRT now first, widths 1024 and then 1280 give lefts of 0, 1024 and 1024 +
            // 1280 = 2304 for the CRT, the DFP and the panel.
            topology.AssignDefaultPositionBasedOnImpOrdinal();
            Assert.Equal(new[] { 2304, 1024, 0 }, topology.PathInfo.Select(p => p.Position.ILeft));
            Assert.Equal(Utils.CUIDEVICE_CRT1, topology.GetPrimaryDeviceID());

            CTopology copy = CTopology.DeepCopy(topology);
            Assert.True(copy.CompareTopology(ref topology));
            // swapPaths moves the whole path, so the CRT's width, ordinal and left all move with
            // it to index 0. The source topology still has the panel first, which shows the copy
            // shares no paths with it.
            Assert.True(copy.swapPaths(0, 2));
            Assert.Equal(Utils.CUIDEVICE_CRT1, copy.PathInfo[0].TargetDevice.U32DeviceID);
            Assert.Equal(1024, copy.PathInfo[0].CurrentHzRes);
            Assert.Equal(Imp_Ordinal.Third, copy.PathInfo[0].EImpOrdinal);
            Assert.Equal(2304, copy.PathInfo[0].Position.ILeft);
            Assert.Equal(0, copy.PathInfo[2].Position.ILeft);
            Assert.Equal(Utils.CUIDEVICE_LFP1, topology.PathInfo[0].TargetDevice.U32DeviceID);
            Assert.False(copy.CompareTopology(ref topology));
            copy = CTopology.DeepCopy(topology);
            copy.PathInfo[1].Position.ILeft = 1000;
            Assert.False(copy.CompareTopology(ref topology));
            copy = CTopology.DeepCopy(topology);
            // Dropping a path together with its count must also make the comparison fail.
            copy.PathInfo.RemoveAt(2);
            copy.U32NumOfPaths = 2;
            Assert.False(copy.CompareTopology(ref topology));

            CSystemConfig extended = new CSystemConfig();
            // Conversion returns 1 and keeps path order, so DispCfg[1] is the DFP, with its 75 Hz
            // rate and the left of 1024 from the ordinal-based placement.
            Assert.Equal(1u, topology.ConvertTopology(ref extended));
            Assert.True(extended.OpMode.IsExtended);
            Assert.Equal(3, extended.OpMode.U16NActiveDevices);
            Assert.Equal(Utils.CUIDEVICE_DFP1, extended.DispCfg[1].DisplayDev.U32DeviceID);
            Assert.Equal(75, extended.DispCfg[1].Resolution.U16RefreshRate);
            Assert.Equal(1024, extended.DispCfg[1].Position.ILeft);

            // Two paths remain, so the view stays extended. PathInfo[1] is now the CRT, and its
            // rate is zeroed before the clone conversion.
            topology.RemovePath(Utils.CUIDEVICE_DFP1);
            Assert.Equal(eViewType.EXTENDED_DESKTOP, topology.OpMode.ViewType);
            topology.OpMode.ViewType = eViewType.CLONE_MODE;
            topology.PathInfo[1].CurrentRefreshRate = 0;
            CSystemConfig clone = new CSystemConfig();
            // In clone mode the second entry takes the panel's width of 1920 and its 60 Hz, not
            // the CRT's own 1024 or its zeroed rate, and it is placed at left 0.
            Assert.Equal(1u, topology.ConvertTopology(ref clone));
            Assert.Equal(1920, clone.DispCfg[1].Resolution.U16HzRes);
            Assert.Equal(60, clone.DispCfg[1].Resolution.U16RefreshRate);
            Assert.Equal(0, clone.DispCfg[1].Position.ILeft);

            // With only one path left, the view type falls back to single display.
            topology.RemovePath(Utils.CUIDEVICE_CRT1);
            Assert.Equal(1u, topology.U32NumOfPaths);
            Assert.Equal(eViewType.SINGLE_DISPLAY, topology.OpMode.ViewType);
        }

        [Fact]
        public void ConvertsPathsAndModesForTheDriver()
        {
            CPathInfo path = new CPathInfo { U32SourceID = 1, EImpOrdinal = Imp_Ordinal.Secondary, EModeInfoType = ModeInfoType.Mode_Pinned };
            path.TargetDevice.U32DeviceID = Utils.CUIDEVICE_TV1;
            path.currentMode = new CThreePipe_CMode { U16HzRes = 720, U16VtRes = 480, U16RefreshRate = 30, U16PixelDepth = 32, BInterlaceFlag = true };
            path.currentMode.TVParam.u32TVFormat = 3;
            path.currentMode.TVParam.u32OverScanX = 20;
            path.Position.ILeft = 1920;

            CUI_PATH_INFO driverPath = new CUI_PATH_INFO();
            // driverPath is passed by ref and filled from the path: device ID, ordinal, mode info
            // type, left edge, and the mode with its interlace flag, TV format and overscan.
            path.AssignToCOMPathInfo(ref driverPath);

            Assert.Equal(Utils.CUIDEVICE_TV1, driverPath.dwTargetId);
            Assert.Equal(CUI_IMP_ORDINAL.CUI_IMP_ORDINAL_SECONDARY, driverPath.eImpOrdinal);
            Assert.Equal(CUI_MODE_INFO_TYPE.CUI_MODE_PINNED, driverPath.eModeInfoType);
            Assert.Equal(1920, driverPath.iLeft);
            Assert.Equal(_CUI_SCAN_LINE_ORDER.CUI_SCAN_LINE_ORDER_INTERLACED, driverPath.modeInfo.bIsProgressive);
            Assert.Equal(3u, driverPath.modeInfo.tvFormats.dwCurrentTVFormat);
            Assert.Equal(20u, driverPath.modeInfo.dwOverScanX);

            CMode mode = new CMode();
            // Reading the mode back restores the height and the interlace flag. The second write
            // over the same driverPath shows that a cleared flag comes back as progressive and
            // does not carry over from the first write.
            mode.AssignFromCOMMode(driverPath.modeInfo);
            Assert.Equal(480, mode.U16VtRes);
            Assert.True(mode.BInterlaceFlag);
            path.currentMode.BInterlaceFlag = false;
            path.AssignToCOMPathInfo(ref driverPath);
            mode.AssignFromCOMMode(driverPath.modeInfo);
            Assert.False(mode.BInterlaceFlag);
        }
    }
}
