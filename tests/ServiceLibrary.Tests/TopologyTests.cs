using IGFXDEVLib;
using Xunit;

namespace ServiceLibrary.Tests
{
    /// <summary>
    /// Editing a topology and converting its paths and modes, which needs no host.
    /// </summary>
    public class TopologyTests
    {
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
            path.AssignToCOMPathInfo(ref driverPath);

            Assert.Equal(Utils.CUIDEVICE_TV1, driverPath.dwTargetId);
            Assert.Equal(CUI_IMP_ORDINAL.CUI_IMP_ORDINAL_SECONDARY, driverPath.eImpOrdinal);
            Assert.Equal(CUI_MODE_INFO_TYPE.CUI_MODE_PINNED, driverPath.eModeInfoType);
            Assert.Equal(1920, driverPath.iLeft);
            Assert.Equal(_CUI_SCAN_LINE_ORDER.CUI_SCAN_LINE_ORDER_INTERLACED, driverPath.modeInfo.bIsProgressive);
            Assert.Equal(3u, driverPath.modeInfo.tvFormats.dwCurrentTVFormat);
            Assert.Equal(20u, driverPath.modeInfo.dwOverScanX);

            CMode mode = new CMode();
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
