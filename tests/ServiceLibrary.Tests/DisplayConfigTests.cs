/*
 * Drives CDisplayConfig and its nested types through IgfxDev into the static store of
 * DisplayDriver. Most tests first assert the failing answer while nothing is held for the data
 * GUID, then Hold a driver struct and call again. They then check both the converted result and
 * what the library passed down: Asked gives the last request that went to GetDeviceData, and Held
 * gives what SetDeviceData stored. Because SetDeviceData replaces the held entry, a set followed
 * by a get reads back what was just sent.
 */
using System.Linq;
using IGFXDEVLib;
using Xunit;
using static ServiceLibrary.CDisplayConfig;

namespace ServiceLibrary.Tests
{
    /// <summary>
    /// The CDisplayConfig jobs, run through IgfxDev to the driver stand-in and back.
    /// </summary>
    public class DisplayConfigTests : HostTest
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so display is never shared
        /// between tests; DisplayDriver's store is static, however, and is shared.
        /// </summary>
        private readonly CDisplayConfig display = new CDisplayConfig();

        [Fact]
        public void DetectsAttachedDisplays()
        {
            CDevice detected = new CDevice();
            // With no detect data held, the mask is expected to be 0 and both bool forms are
            // expected to answer false.
            Assert.Equal(0u, display.GetAvailableDevices());
            Assert.False(display.GetAvailableDevices(ref detected));
            Assert.False(display.GetPassiveDetectDevices(ref detected));

            DisplayDriver.Hold(Utils.DetectDevice, new Utils.CUI_DETECT_DEVICE { dwAttachedDevices = Utils.CUIDEVICE_LFP1 | Utils.CUIDEVICE_DFP1 });

            Assert.Equal(Utils.CUIDEVICE_LFP1 | Utils.CUIDEVICE_DFP1, display.GetAvailableDevices());
            Assert.True(display.GetAvailableDevices(ref detected));
            Assert.Equal(Utils.CUIDEVICE_LFP1 | Utils.CUIDEVICE_DFP1, detected.U32DeviceID);
            Assert.True(display.GetPassiveDetectDevices(ref detected));
            // Asked keeps only the latest request for each GUID, so this checks the flags that
            // GetPassiveDetectDevices sent, not those of the earlier GetAvailableDevices calls.
            Assert.Equal(3u, ((Utils.CUI_DETECT_DEVICE)DisplayDriver.Asked(Utils.DetectDevice)).dwFlags);
        }

        [Fact]
        public void ReadsTheCurrentConfiguration()
        {
            CSystemConfig config = new CSystemConfig();
            Assert.False(display.GetConfiguration(ref config));

            Utils.CUI_SYSTEM_CONFIG driverConfig = new Utils.CUI_SYSTEM_CONFIG();
            driverConfig.Init();
            // An op mode of 8 is expected to read as an extended desktop with two active devices.
            driverConfig.dwOpMode = 8;
            driverConfig.DispCfg[0].dwDisplayDev = Utils.CUIDEVICE_LFP1;
            driverConfig.DispCfg[0].Resolution = VideoMode(1920, 1080, 60);
            driverConfig.DispCfg[0].iRight = 1920;
            driverConfig.DispCfg[0].iBottom = 1080;
            driverConfig.DispCfg[1].dwDisplayDev = Utils.CUIDEVICE_DFP1;
            driverConfig.DispCfg[1].Resolution = VideoMode(1280, 1024, 75);
            driverConfig.DispCfg[1].iLeft = 1920;
            driverConfig.DispCfg[1].iRight = 3200;
            driverConfig.DispCfg[1].iBottom = 1024;
            // Rotation 1 on slot 1 is expected to read as portrait; slot 0 keeps its 0 and reads
            // as landscape.
            driverConfig.dwDevRot[1] = 1;
            // The aspect option of slot 0 is expected to reach Scaling.u32AspectOption unchanged.
            driverConfig.dwDevAspectOption[0] = 2;
            DisplayDriver.Hold(Utils.CurSysConfig, driverConfig);

            Assert.True(display.GetConfiguration(ref config));
            Assert.Equal(eViewType.EXTENDED_DESKTOP, config.OpMode.ViewType);
            Assert.Equal(2, config.OpMode.U16NActiveDevices);
            Assert.Equal(Utils.CUIDEVICE_DFP1, config.DispCfg[1].DisplayDev.U32DeviceID);
            Assert.Equal(75, config.DispCfg[1].Resolution.U16RefreshRate);
            Assert.Equal(1920, config.DispCfg[1].Position.ILeft);
            Assert.True(config.DispCfg[0].DisplayOrientation.IsLandscape());
            Assert.True(config.DispCfg[1].DisplayOrientation.IsPortrait());
            Assert.Equal(2u, config.DispCfg[0].Scaling.u32AspectOption);
            // Slot 2 is left as Init made it and is expected to carry no device.
            Assert.Equal(0u, config.DispCfg[2].DisplayDev.U32DeviceID);
        }

        /// <summary>
        /// A clone of a CRT and a TV, both at 1024x768 at 60 Hz. The TV slot carries a standard and
        /// a 10 x 10 overscan, so the apply test can check that the TV parameters reach the driver
        /// struct.
        /// </summary>
        private static CSystemConfig CloneOfMonitorAndTV()
        {
            CSystemConfig config = new CSystemConfig();
            config.OpMode.ViewType = eViewType.CLONE_MODE;
            config.OpMode.U16NActiveDevices = 2;
            config.DispCfg[0].DisplayDev.U32DeviceID = Utils.CUIDEVICE_CRT1;
            config.DispCfg[0].Resolution.AssignFromCOMMode(VideoMode(1024, 768, 60));
            config.DispCfg[1].DisplayDev.U32DeviceID = Utils.CUIDEVICE_TV1;
            config.DispCfg[1].Resolution.AssignFromCOMMode(VideoMode(1024, 768, 60));
            config.DispCfg[1].TVParam.u32TvStandard = 1;
            config.DispCfg[1].TVParam.u32OverScanX = 10;
            config.DispCfg[1].TVParam.u32OverScanY = 10;
            return config;
        }

        [Fact]
        public void AppliesAConfiguration()
        {
            CSystemConfig config = CloneOfMonitorAndTV();

            // Succeeds with nothing held, because SetDeviceData in DisplayDriver always returns
            // true and stores the struct under CurSysConfig, where Held reads it.
            Assert.True(display.SetConfiguration(config));

            Utils.CUI_SYSTEM_CONFIG sent = (Utils.CUI_SYSTEM_CONFIG)DisplayDriver.Held(Utils.CurSysConfig);
            // A clone of two devices is expected to be sent as op mode 4.
            Assert.Equal(4u, sent.dwOpMode);
            Assert.Equal(Utils.CUIDEVICE_TV1, sent.DispCfg[1].dwDisplayDev);
            Assert.Equal(10u, sent.DispCfg[1].dwOverScanX);
            CSystemConfig readBack = new CSystemConfig();
            // GetConfiguration now answers from the struct just stored, so readBack is a full
            // round trip of config.
            Assert.True(display.GetConfiguration(ref readBack));
            Assert.True(readBack.CompareSysConfig(config));
            // GetDevIndexInCfg gives the slot that holds the device, or -1 when no slot does.
            Assert.Equal(1, readBack.GetDevIndexInCfg(Utils.CUIDEVICE_TV1));
            Assert.Equal(-1, readBack.GetDevIndexInCfg(Utils.CUIDEVICE_DFP1));
            // CompareSysConfig is expected to notice both the TV standard and the refresh rate.
            // The standard is restored before the rate is changed, so that each check differs in
            // one field only.
            readBack.DispCfg[1].TVParam.u32TvStandard = 2;
            Assert.False(readBack.CompareSysConfig(config));
            readBack.DispCfg[1].TVParam.u32TvStandard = 1;
            readBack.DispCfg[0].Resolution.U16RefreshRate = 75;
            Assert.False(readBack.CompareSysConfig(config));
        }

        /// <summary>
        /// Puts the devices into the view slots in the order given and sets the active count to
        /// their number.
        /// </summary>
        private static CConfig Config(eViewType viewType, params uint[] devices)
        {
            CConfig config = new CConfig();
            config.OpMode.ViewType = viewType;
            config.OpMode.U16NActiveDevices = (ushort)devices.Length;
            for (int i = 0; i < devices.Length; i++)
            {
                config.ConfigElements.Devices[i].U32DeviceID = devices[i];
            }
            return config;
        }

        [Fact]
        public void ListsChecksAndRepairsSupportedConfigurations()
        {
            CAvailableConfigs configs = new CAvailableConfigs();
            // With no test-config data held, the total is expected to be 0.
            Assert.Equal(0u, display.GetTotalConfig(ref configs));

            Utils.CUI_TEST_CONFIG testConfig = new Utils.CUI_TEST_CONFIG();
            testConfig.Init();
            // Each row is an op mode followed by its devices: one single panel, one clone of panel
            // and CRT, and two op-8 rows, panel with CRT and panel with DFP.
            uint[][] listed =
            {
                new uint[] { 1, Utils.CUIDEVICE_LFP1 },
                new uint[] { 4, Utils.CUIDEVICE_LFP1, Utils.CUIDEVICE_CRT1 },
                new uint[] { 8, Utils.CUIDEVICE_LFP1, Utils.CUIDEVICE_CRT1 },
                new uint[] { 8, Utils.CUIDEVICE_LFP1, Utils.CUIDEVICE_DFP1 },
            };
            for (int i = 0; i < listed.Length; i++)
            {
                testConfig.ConfigList[i].u32OperatingMode = listed[i][0];
                listed[i].Skip(1).ToArray().CopyTo(testConfig.ConfigList[i].u32DispDev, 0);
            }
            testConfig.u32Total = (uint)listed.Length;
            testConfig.u32AvailDev = Utils.CUIDEVICE_LFP1 | Utils.CUIDEVICE_CRT1 | Utils.CUIDEVICE_DFP1;
            DisplayDriver.Hold(Utils.TestConfig, testConfig);

            Assert.Equal(4u, display.GetTotalConfig(ref configs));
            Assert.Equal(testConfig.u32AvailDev, configs.u32AvailableDevs);
            // The rows are expected to be grouped by view type, with the extended group at index 2
            // and no twin group at all. The group at index 2 holds both op-8 views, as the next
            // assertion checks.
            Assert.Equal(2, configs.GetIndexOf(eViewType.EXTENDED_DESKTOP));
            Assert.Equal(-1, configs.GetIndexOf(eViewType.TWIN_MODE));
            Assert.Equal(2, configs.AvailableViewTypesList[2].AvailableViewsList[0].ViewList.Count);
            Assert.True(configs.IsValidConfig(Config(eViewType.EXTENDED_DESKTOP, Utils.CUIDEVICE_LFP1, Utils.CUIDEVICE_DFP1)));
            // Fails even though both devices are listed, because the only clone row pairs the
            // panel with the CRT, not with the DFP.
            Assert.False(configs.IsValidConfig(Config(eViewType.CLONE_MODE, Utils.CUIDEVICE_LFP1, Utils.CUIDEVICE_DFP1)));

            // A Starter edition has no extended desktop: every op-8 entry is skipped.
            WithRegistryValue(@"SOFTWARE\MICROSOFT\WINDOWS NT\CURRENTVERSION", "EditionID", "Starter", () =>
            {
                CAvailableConfigs starterConfigs = new CAvailableConfigs();
                display.GetTotalConfig(ref starterConfigs);
                // With the op-8 rows skipped, only single and clone groups are left, and the clone
                // group at index 1 holds its one view.
                Assert.Equal(-1, starterConfigs.GetIndexOf(eViewType.EXTENDED_DESKTOP));
                Assert.Single(starterConfigs.AvailableViewTypesList[1].AvailableViewsList[0].ViewList);
                Assert.False(starterConfigs.IsValidConfig(Config(eViewType.CLONE_MODE, Utils.CUIDEVICE_LFP1, Utils.CUIDEVICE_DFP1)));
            });

            // Another device in the slot that is not fixed.
            CConfig config = Config(eViewType.EXTENDED_DESKTOP, Utils.CUIDEVICE_LFP1, Utils.CUIDEVICE_CRT2);
            // Slot 0 is fixed, so LFP1 stays. Slot 1 is expected to become CRT1, the device that
            // the first extended row pairs with LFP1, rather than DFP1 from the second row.
            Assert.True(configs.MakeConfigValid(ref config, 0));
            Assert.Equal(Utils.CUIDEVICE_CRT1, config.ConfigElements.Devices[1].U32DeviceID);
            // A device in two slots: the slot that is not fixed is replaced.
            config = Config(eViewType.CLONE_MODE, Utils.CUIDEVICE_CRT1, Utils.CUIDEVICE_CRT1);
            // Slot 1 is fixed, so the repeated CRT1 in slot 0 is the one replaced, by LFP1, which
            // matches the clone row (LFP1, CRT1).
            Assert.True(configs.MakeConfigValid(ref config, 1));
            Assert.Equal(Utils.CUIDEVICE_LFP1, config.ConfigElements.Devices[0].U32DeviceID);
            Assert.Equal(Utils.CUIDEVICE_CRT1, config.ConfigElements.Devices[1].U32DeviceID);

            // An extended desktop over three devices is expected to convert to 16, and a fresh
            // COperatingMode to 0.
            Assert.Equal(16u, display.GetConvertedCOMOpMode(new COperatingMode { ViewType = eViewType.EXTENDED_DESKTOP, U16NActiveDevices = 3 }));
            Assert.Equal(0u, display.GetConvertedCOMOpMode(new COperatingMode()));
            // Going the other way, 32 is expected to read as a clone of three devices.
            COperatingMode opMode = display.GetConvertedUIOpMode(32);
            Assert.True(opMode.IsClone);
            Assert.Equal(3, opMode.U16NActiveDevices);
        }

        /// <summary>
        /// 1920x1080 appears four times: at 60 Hz with the default depth, at 60 Hz with depth 16,
        /// at 30 Hz interlaced with depth 32, and at 50 Hz. 1280x1024 appears once. The sorted
        /// lists have to merge these entries.
        /// </summary>
        private static readonly Utils.CUIVIDEO_MODE[] DriverModes =
        {
            VideoMode(1920, 1080, 60), VideoMode(1280, 1024, 60), VideoMode(1920, 1080, 60, 16),
            VideoMode(1920, 1080, 30, 32, true), VideoMode(1920, 1080, 50)
        };

        /// <summary>
        /// Init comes before the copy, and the count is set to 5 because only the first 5 entries
        /// of vmlModes are filled.
        /// </summary>
        private static Utils.CUIVIDEO_MODE_LIST DriverModeList()
        {
            Utils.CUIVIDEO_MODE_LIST list = new Utils.CUIVIDEO_MODE_LIST();
            list.Init();
            list.vmlNumModes = (ushort)DriverModes.Length;
            DriverModes.CopyTo(list.vmlModes, 0);
            return list;
        }

        private static void AssertSortedAndMerged(CSortedModeList modes)
        {
            // One entry per resolution is expected, in ascending order of width, so 1280 comes
            // before 1920.
            Assert.Equal(new ushort[] { 1280, 1920 }, modes.SortedModeList.Select(m => m.U16HzRes));
            CSortedMode fullHD = modes.FindXYResolution(1920, 1080);
            // The four 1920x1080 entries, which carry depths 32 and 16, are expected to combine
            // into the flags 8 | 4.
            Assert.Equal(8 | 4, fullHD.U16PixelDepth);
            // The two 60 Hz modes differ only in depth, so they merge into one scan rate; the
            // rates are expected in ascending order.
            Assert.Equal(new ushort[] { 30, 50, 60 }, fullHD.ScanRateList.Select(r => r.u16RefreshRate));
            Assert.True(fullHD.ScanRateList[0].IsInterlaced);
            // 31 Hz interlaced is expected to find the 30 Hz interlaced rate at index 0, so the
            // lookup does not need an exact rate. 60 Hz interlaced finds nothing, because the 60
            // Hz rate is progressive.
            Assert.Equal(0, fullHD.FindScanRateIndex(31, true));
            Assert.Equal(2, fullHD.FindScanRateIndex(60, false));
            Assert.Equal(-1, fullHD.FindScanRateIndex(60, true));
            // The 60 Hz rate of 1280x1024 repeats one already seen, so three distinct rates are
            // left: 30, 50 and 60.
            Assert.Equal(3, modes.SupportedRRList.Count);
            // (1024, 1280) is expected to give index 0, the 1280x1024 entry.
            Assert.Equal(0, modes.FindXYResolutionIndex(1024, 1280));
            Assert.Null(modes.FindXYResolution(800, 600));
        }

        [Fact]
        public void ListsGraphicsModesForTwoDisplays()
        {
            CDeviceModes deviceModes = new CDeviceModes();
            deviceModes.OpMode.ViewType = eViewType.CLONE_MODE;
            deviceModes.OpMode.U16NActiveDevices = 2;
            deviceModes.Views.Devices[0].U32DeviceID = Utils.CUIDEVICE_LFP1;
            deviceModes.Views.Devices[1].U32DeviceID = Utils.CUIDEVICE_DFP1;
            // A u32Flags of 1 is expected to reach the driver as dwFlags 2, as the check on the
            // request below shows.
            deviceModes.u32Flags = 1;
            Assert.Equal(0u, display.GetGraphicsModes(ref deviceModes));

            DisplayDriver.Hold(Utils.QuadViewMode, new Utils.CUIDEVICEMODE_WERROR { VidModeList = DriverModeList() });

            // This form is not sorted: all 5 modes come back in the held order, so entry 3 is the
            // 30 Hz interlaced mode.
            Assert.Equal(5u, display.GetGraphicsModes(ref deviceModes));
            Assert.Equal(5, deviceModes.VidModeList.Modes.Count);
            Assert.True(deviceModes.VidModeList.Modes[3].BInterlaceFlag);
            Utils.CUIDEVICEMODE_WERROR asked = (Utils.CUIDEVICEMODE_WERROR)DisplayDriver.Asked(Utils.QuadViewMode);
            // A clone of two is sent as op mode 4, with the device of slot 1 as the secondary
            // device.
            Assert.Equal(4u, asked.dwOperatingMode);
            Assert.Equal(2u, asked.dwFlags);
            Assert.Equal(Utils.CUIDEVICE_DFP1, asked.dwSecondaryDevice);

            // The sorted form uses the same GUID and flags but leaves the view slots empty, and
            // still expects the merged result that AssertSortedAndMerged checks.
            CSortedModeList sortedModes = new CSortedModeList();
            sortedModes.OpMode.ViewType = eViewType.CLONE_MODE;
            sortedModes.OpMode.U16NActiveDevices = 2;
            sortedModes.u32Flags = 1;
            Assert.Equal(5u, display.GetGraphicsModes(ref sortedModes));
            Assert.Equal(2u, ((Utils.CUIDEVICEMODE_WERROR)DisplayDriver.Asked(Utils.QuadViewMode)).dwFlags);
            AssertSortedAndMerged(sortedModes);
        }

        [Fact]
        public void ListsGraphicsModesForQuadView()
        {
            // Three active devices make the library ask with a quad-view mode list instead of a
            // CUIDEVICEMODE_WERROR, under the same QuadViewMode GUID, so the answer is held in
            // that type.
            Utils.CUI_QUADVIEW_MODE_LIST quadModes = new Utils.CUI_QUADVIEW_MODE_LIST();
            quadModes.Init();
            quadModes.VidModeList = DriverModeList();
            CSortedModeList sortedModes = new CSortedModeList();
            sortedModes.OpMode.ViewType = eViewType.EXTENDED_DESKTOP;
            sortedModes.OpMode.U16NActiveDevices = 3;
            Assert.Equal(0u, display.GetGraphicsModes(ref sortedModes));

            DisplayDriver.Hold(Utils.QuadViewMode, quadModes);

            Assert.Equal(5u, display.GetGraphicsModes(ref sortedModes));
            Utils.CUI_QUADVIEW_MODE_LIST asked = (Utils.CUI_QUADVIEW_MODE_LIST)DisplayDriver.Asked(Utils.QuadViewMode);
            // An extended desktop of three is sent as op mode 16, with dwDeviceModeInfo set to 1.
            Assert.Equal(16u, asked.dwOpMode);
            Assert.Equal(1u, asked.dwDeviceModeInfo);
            AssertSortedAndMerged(sortedModes);

            CDeviceModes deviceModes = new CDeviceModes();
            deviceModes.OpMode = sortedModes.OpMode;
            // The unsorted form with the same op mode keeps the held order, so its first mode is
            // 1920 wide.
            Assert.Equal(5u, display.GetGraphicsModes(ref deviceModes));
            Assert.Equal(1920, deviceModes.VidModeList.Modes[0].U16HzRes);
        }

        [Fact]
        public void ReadsTheCurrentTopology()
        {
            CTopology topology = new CTopology();
            // With nothing held, the call is expected to fail and leave PathInfo empty.
            Assert.False(display.GetConfiguration(ref topology));
            Assert.Empty(topology.PathInfo);

            CUI_PATH_INFO panel = new CUI_PATH_INFO { dwTargetId = Utils.CUIDEVICE_LFP1, eImpOrdinal = CUI_IMP_ORDINAL.CUI_IMP_ORDINAL_PRIMARY, iRight = 1920, iBottom = 1080, modeInfo = Mode(1920, 1080, 60) };
            CUI_PATH_INFO monitor = new CUI_PATH_INFO { dwSourceId = 1, dwTargetId = Utils.CUIDEVICE_DFP1, eImpOrdinal = CUI_IMP_ORDINAL.CUI_IMP_ORDINAL_SECONDARY, iLeft = 1920, iRight = 3200, iBottom = 1024, modeInfo = Mode(1280, 1024, 75, true) };
            DisplayDriver.Hold(Utils.CurSysConfig3Pipe, new CUI_GET_CURRCONFIG_ARGS
            {
                systemTopology = new CUI_SYSTEM_TOPOLOGY { dwOpMode = 8, dwNumOfPaths = 2, bIsIDDCRotSupported = 1, pSafePathInfo = new[] { panel, monitor } }
            });

            // Op mode 8 is expected to read as extended, and a bIsIDDCRotSupported of 1 as true.
            Assert.True(display.GetConfiguration(ref topology));
            Assert.Equal(2u, topology.U32NumOfPaths);
            Assert.True(topology.OpMode.IsExtended);
            Assert.True(topology.bIsIDDCRotSupported);
            Assert.Equal(Imp_Ordinal.Secondary, topology.PathInfo[1].EImpOrdinal);
            Assert.Equal(Utils.CUIDEVICE_DFP1, topology.PathInfo[1].TargetDevice.U32DeviceID);
            Assert.Equal(1280, topology.PathInfo[1].CurrentHzRes);
            Assert.Equal(75, topology.PathInfo[1].CurrentRefreshRate);
            Assert.Equal(32, topology.PathInfo[1].currentMode.U16PixelDepth);
            // The fourth argument of Mode marks the monitor's mode as interlaced; the panel's
            // mode, built without it, is expected to read as progressive.
            Assert.True(topology.PathInfo[1].CurrentInterlacedFlag);
            Assert.False(topology.PathInfo[0].CurrentInterlacedFlag);
            Assert.Equal(1920, topology.PathInfo[1].Position.ILeft);
            // The primary device is expected to come from the path whose ordinal is primary, path
            // 0, which targets LFP1.
            Assert.Equal(Utils.CUIDEVICE_LFP1, topology.GetPrimaryDeviceID());
        }

        [Fact]
        public void ListsModesForATopology()
        {
            CTopology topology = TwoDisplayTopology();
            CThreePipe_CSortedModeList modes = new CThreePipe_CSortedModeList();
            // Fails while no mode list is held, and SortedModeList stays empty.
            Assert.False(display.getGraphicsModes(ref topology, ref modes));
            Assert.Empty(modes.SortedModeList);

            HoldModeList();

            Assert.True(display.getGraphicsModes(ref topology, ref modes));
            Assert.Equal(2, modes.SortedModeList.Count);
            // Here the rates are expected in the order 60 then 50, not ascending as in
            // AssertSortedAndMerged.
            Assert.Equal(new ushort[] { 60, 50 }, modes.FindXYResolution(1920, 1080).ModeInfo.Select(d => d.SupportedRefreshRate.u16RefreshRate));
            Assert.Equal(1, modes.FindXYResolutionIndex(1024, 1280));
            Assert.Equal(1920, modes.optimalMode.U16OptimalHzRes);
            Assert.Equal(60, modes.optimalMode.U16OptimalRefreshRate);
            Assert.Equal(5u, modes.u32flags);
            // The request is expected to carry the topology as given: op mode 8, two paths, and
            // path 1 with source 1 and left edge 1920.
            CUI_MODE_ENUM_ARGS asked = (CUI_MODE_ENUM_ARGS)DisplayDriver.Asked(Utils.ModeEnumArgsGuid);
            Assert.Equal(8u, asked.systemTopology.dwOpMode);
            Assert.Equal(2u, asked.systemTopology.dwNumOfPaths);
            Assert.Equal(1u, asked.systemTopology.pSafePathInfo[1].dwSourceId);
            Assert.Equal(1920, asked.systemTopology.pSafePathInfo[1].iLeft);

            topology.AddPath(Utils.CUIDEVICE_CRT1, new CThreePipe_CMode { U16HzRes = 1024, U16VtRes = 768, U16RefreshRate = 60 });
            topology.AddPath(Utils.CUIDEVICE_DFP2, new CThreePipe_CMode { U16HzRes = 1280, U16VtRes = 1024, U16RefreshRate = 60 });
            Assert.True(display.getGraphicsModes(ref topology, ref modes));
            // After two AddPath calls, the request is expected to hold four paths, and the one
            // added last, DFP2, is at index 3, so AddPath appends in call order.
            Assert.Equal(Utils.CUIDEVICE_DFP2, ((CUI_MODE_ENUM_ARGS)DisplayDriver.Asked(Utils.ModeEnumArgsGuid)).systemTopology.pSafePathInfo[3].dwTargetId);
        }

        [Fact]
        public void GivesTheOptimalModeForOnePath()
        {
            CTopology topology = TwoDisplayTopology();
            // Fails while no mode list is held, since GetOptimalMode in DisplayDriver then returns
            // false.
            Assert.False(display.GetOptimalMode(ref topology, 1));

            HoldModeList();

            // GetOptimalMode in DisplayDriver writes the optimal mode only into paths whose
            // mode-info type is 6. The test expects path 1 to get 1920x1080 and path 0 to keep 0.
            Assert.True(display.GetOptimalMode(ref topology, 1));
            Assert.Equal(1920, topology.PathInfo[1].optimalMode.U16OptimalHzRes);
            Assert.Equal(1080, topology.PathInfo[1].optimalMode.U16OptimalVtRes);
            Assert.Equal(0, topology.PathInfo[0].optimalMode.U16OptimalHzRes);
        }

        [Fact]
        public void ValidatesAndAdvisesATopology()
        {
            CThreePipe_CValidateAdviceConfigModeArgs valid = new CThreePipe_CValidateAdviceConfigModeArgs { reqTopology = TwoDisplayTopology(75) };
            Assert.False(display.ValidateMode(ref valid));

            HoldModeList();

            valid.validateError.Clear();
            Assert.True(display.ValidateMode(ref valid));
            // DisplayDriver reports 1 for a path whose source mode is in the held list and 2 for
            // one that is not, both per path and overall.
            Assert.Equal(1u, valid.U32Error);
            Assert.Equal(new uint[] { 1, 1 }, valid.validateError);

            CTopology invalidTopology = TwoDisplayTopology(85);
            CThreePipe_CValidateAdviceConfigModeArgs invalid = new CThreePipe_CValidateAdviceConfigModeArgs { reqTopology = invalidTopology };
            // At 85 Hz, path 0 passes and path 1 fails, giving {1, 2}. A plain validation with any
            // failing path returns false.
            Assert.False(display.ValidateMode(ref invalid));
            Assert.Equal(new uint[] { 1, 2 }, invalid.validateError);

            // Advice replaces each failing path's mode with the optimal mode of the list and
            // returns true. Path 1 becomes 1920 at 60 Hz, and path 0 keeps its passing 1920-wide
            // mode.
            Assert.True(display.AdviceMode(ref invalidTopology));
            Assert.Equal(1920, invalidTopology.PathInfo[1].CurrentHzRes);
            Assert.Equal(60, invalidTopology.PathInfo[1].CurrentRefreshRate);
            Assert.Equal(1920, invalidTopology.PathInfo[0].CurrentHzRes);
        }

        [Fact]
        public void GetsAndSetsAspectRatioScaling()
        {
            // Device index 1 is expected to make the request mark a secondary device and not a
            // primary one.
            CAspectOptions scaling = new CAspectOptions { u16DeviceIndex = 1 };
            scaling.curDevice.U32DeviceID = Utils.CUIDEVICE_DFP1;
            Assert.False(display.GetAspectRatioSettings(ref scaling));

            DisplayDriver.Hold(Utils.DisplayCompensation, new Utils.CUI_ASPECT_OPTIONS
            {
                dwCurrentAspectOption = 2,
                dwSupportedAspectOption = 0x0F,
                dwPreferredAspectOption = 4,
                customScalingX = new Utils.CUI_CUSTOM_SCALING { dwCustomActionMax = 100, dwCustomActionCurrent = 50, dwCustomStep = 1 },
                customScalingY = new Utils.CUI_CUSTOM_SCALING { dwCustomActionMax = 100, dwCustomActionCurrent = 60, dwCustomStep = 1 }
            });

            Assert.True(display.GetAspectRatioSettings(ref scaling));
            Utils.CUI_ASPECT_OPTIONS asked = (Utils.CUI_ASPECT_OPTIONS)DisplayDriver.Asked(Utils.DisplayCompensation);
            Assert.True(asked.bIsSecondaryDevice);
            Assert.False(asked.bIsPrimary);
            Assert.Equal(2u, scaling.u32CurrentAspectOption);
            Assert.Equal(0x0Fu, scaling.u32SupportedAspectOption);
            Assert.Equal(4u, scaling.u32PreferredAspectOption);
            Assert.Equal(60u, scaling.customScalingY.u32CustomActionCurrent);

            scaling.customScalingX.u32CustomActionCurrent = 40;
            Assert.True(display.SetAspectRatioSettings(scaling));
            // While the current option is not custom, the custom X value is expected not to reach
            // the driver: the stored struct has 0 there, not 40.
            Assert.Equal(0u, ((Utils.CUI_ASPECT_OPTIONS)DisplayDriver.Held(Utils.DisplayCompensation)).customScalingX.dwCustomActionCurrent);

            scaling.u32CurrentAspectOption = Utils.AS_CUSTOM;
            // With the custom option, the device ID and both custom values are expected in the
            // stored struct.
            Assert.True(display.SetAspectRatioSettings(scaling));
            Utils.CUI_ASPECT_OPTIONS sent = (Utils.CUI_ASPECT_OPTIONS)DisplayDriver.Held(Utils.DisplayCompensation);
            Assert.Equal(Utils.CUIDEVICE_DFP1, sent.u32DeviceID);
            Assert.Equal(40u, sent.customScalingX.dwCustomActionCurrent);
            Assert.Equal(60u, sent.customScalingY.dwCustomActionCurrent);
        }

        [Fact]
        public void ReadsDeviceAndConnectorInfo()
        {
            CDeviceInfo info = new CDeviceInfo();
            info.DisplayDev.U32DeviceID = Utils.CUIDEVICE_DFP1;
            CConnectorInfo connector = new CConnectorInfo();
            connector.DisplayDev.U32DeviceID = Utils.CUIDEVICE_DFP1;
            // Both calls are expected to fail while nothing is held under their GUIDs.
            Assert.False(display.GetDisplayDeviceInfo(ref info));
            Assert.False(display.GetConnectorInfo(ref connector));

            DisplayDriver.Hold(Utils.DeviceInfo, new Utils.CUI_DEVICE_INFO { bIsHDMIDevice = true, bIsAudioSupportedDevice = true, NativeMode = VideoMode(1920, 1080, 60) });
            DisplayDriver.Hold(Utils.ConnectorInfo, new Utils.CUI_CONNECTOR_INFO { dwSupportedConnector = 0x0C, dwAttachedConnector = 0x08, dwActiveConnector = 0x08 });

            Assert.True(display.GetDisplayDeviceInfo(ref info));
            Assert.True(info.bIsHDMIDevice);
            Assert.True(info.bIsAudioSupportedDevice);
            // The DP flag was left false in the held struct and is expected to stay false.
            Assert.False(info.bIsDPDevice);
            Assert.Equal(1080, info.NativeMode.U16VtRes);
            Assert.Equal(32, info.NativeMode.U16PixelDepth);
            Assert.True(display.GetConnectorInfo(ref connector));
            Assert.Equal(0x0Cu, connector.u32SupportedConnector);
            Assert.Equal(0x08u, connector.u32ActiveConnector);
            // The connector request is expected to carry the device ID that was set on connector.
            Assert.Equal(Utils.CUIDEVICE_DFP1, ((Utils.CUI_CONNECTOR_INFO)DisplayDriver.Asked(Utils.ConnectorInfo)).dwDeviceID);
        }

        [Fact]
        public void AddsListsTimesAndRemovesCustomModes()
        {
            CCustomModeInfo basic = new CCustomModeInfo { U32Flag = 1 };
            basic.DisplayDev.U32DeviceID = Utils.CUIDEVICE_DFP1;
            basic.BasicMode = new CBasicCustomMode { U32HActive = 1600, U32VActive = 900, U32RR = 60, U32Color = 32, U32Underscan = 5 };
            Assert.True(display.AddCustomMode(ref basic));
            Utils.CUI_ADD_CUSTOM_MODE sent = (Utils.CUI_ADD_CUSTOM_MODE)DisplayDriver.Held(Utils.AddCustomModes);
            Assert.Equal(1600u, sent.BasicMode.dwHActive);
            // An underscan of 5 is expected to be sent as 8, and U32Flag is expected to be reset
            // to 0 after the add.
            Assert.Equal(8u, sent.BasicMode.dwUnderscan);
            Assert.Equal(0u, basic.U32Flag);

            CCustomModeInfo advanced = new CCustomModeInfo { U32Flag = 2 };
            advanced.AdvMode.U32HActive = 1920;
            advanced.AdvMode.U32VActive = 1080;
            advanced.AdvMode.DVScanRate = 59.94;
            Assert.True(display.AddCustomMode(ref advanced));
            sent = (Utils.CUI_ADD_CUSTOM_MODE)DisplayDriver.Held(Utils.AddCustomModes);
            // The scan rate is expected in hundredths of a hertz: 59.94 becomes 5994. The basic
            // part is 0 because this add replaced the whole struct held before.
            Assert.Equal(5994u, sent.AdvMode.dwVScanRate);
            Assert.Equal(0u, sent.BasicMode.dwHActive);

            CCustomModeList list = new CCustomModeList();
            list.DisplayDev.U32DeviceID = Utils.CUIDEVICE_DFP1;
            // With no custom list held, the count is expected to be 0.
            Assert.Equal(0u, display.GetCustomModes(ref list));
            Utils.CUI_CUSTOM_MODE_LIST driverList = new Utils.CUI_CUSTOM_MODE_LIST();
            driverList.Init();
            driverList.dwTotalModes = 2;
            // CopyToCOMMode writes the basic mode added above into entry 0 of the driver list.
            basic.BasicMode.CopyToCOMMode(ref driverList.Modelist[0]);
            driverList.Modelist[1] = new Utils.CUI_BASIC_MODE { dwHActive = 1280, dwVActive = 720, dwRR = 50, dwColor = 32 };
            DisplayDriver.Hold(Utils.CustomModeList, driverList);
            Assert.Equal(2u, display.GetCustomModes(ref list));
            Assert.Equal(720u, list.Modelist[1].U32VActive);

            CCustomModeTiming timing = new CCustomModeTiming();
            timing.BasicMode.Assign(list.Modelist[1]);
            // Fails while no timing is held, but the request is still recorded, and its 720 is
            // checked below.
            Assert.False(display.GetCustomModeTiming(ref timing));
            DisplayDriver.Hold(Utils.CustomModeTiming, new Utils.CUI_CUSTOM_MODE_TIMING
            {
                AdvMode = new Utils.CUI_ADV_MODE { dwHActive = 1280, dwVActive = 720, dwHFrontPorch = 440, dwVScanRate = 5000 }
            });
            Assert.True(display.GetCustomModeTiming(ref timing));
            Assert.Equal(720u, ((Utils.CUI_CUSTOM_MODE_TIMING)DisplayDriver.Asked(Utils.CustomModeTiming)).BasicMode.dwVActive);
            // 5000 hundredths comes back as 50.0 Hz.
            Assert.Equal(50.0, timing.AdvMode.DVScanRate);
            Assert.Equal(440u, timing.AdvMode.U32HFrontPorch);

            list.Modelist.RemoveAt(0);
            // Only the 1280x720 entry is left after removing entry 0 locally. What is sent
            // replaces the list held under CustomModeList, so later reads of custom modes would
            // see this one entry.
            Assert.True(display.RemoveCustomModes(ref list));
            Utils.CUI_CUSTOM_MODE_LIST removed = (Utils.CUI_CUSTOM_MODE_LIST)DisplayDriver.Held(Utils.CustomModeList);
            Assert.Equal(1u, removed.dwTotalModes);
            Assert.Equal(1280u, removed.Modelist[0].dwHActive);
        }

        [Fact]
        public void ReadsStereo3DCapabilities()
        {
            CS3DCaps caps = new CS3DCaps();
            caps.DisplayDev.U32DeviceID = Utils.CUIDEVICE_DFP1;
            Assert.False(display.GetS3DCaps(ref caps));

            // The array has CUI_MAX_S3D_MODES entries, but only the first ulNumEntries, here 2,
            // are expected in S3DModelist.
            Utils.CUI_S3D_CAPS driverCaps = new Utils.CUI_S3D_CAPS { bSupportsS3DLRFrames = true, ulNumEntries = 2, S3DCapsPerMode = new Utils.CUI_S3D_MODE_CAPS[Utils.CUI_MAX_S3D_MODES] };
            driverCaps.S3DCapsPerMode[0] = new Utils.CUI_S3D_MODE_CAPS { ulResWidth = 1920, ulResHeight = 1080, ulRefreshRate = 24, ucBPP = 32, dwMonitorS3DFormats = 1 };
            driverCaps.S3DCapsPerMode[1] = new Utils.CUI_S3D_MODE_CAPS { ulResWidth = 1280, ulResHeight = 720, ulRefreshRate = 60, bInterlaced = true };
            DisplayDriver.Hold(Utils.S3DGetCaps, driverCaps);

            Assert.True(display.GetS3DCaps(ref caps));
            Assert.Equal(2, caps.S3DModelist.Count);
            Assert.Equal(24u, caps.S3DModelist[0].U32RefreshRate);
            Assert.Equal(1u, caps.S3DModelist[0].U32MonitorS3DFormats);
            Assert.True(caps.S3DModelist[1].IsInterlaced);
            // Clear is expected to reset the format to CUI_eNonS3D and empty the mode list.
            caps.Clear();
            Assert.Equal(eCUIS3DFormat.CUI_eNonS3D, caps.eCurrentS3DFormat);
            Assert.Empty(caps.S3DModelist);
        }

        [Fact]
        public void GetsAndSetsHdmiInfo()
        {
            CHDMIInfo hdmi = new CHDMIInfo { uiDeviceID = Utils.CUIDEVICE_DFP1 };
            Assert.False(display.GetHDMIInfo(ref hdmi));

            DisplayDriver.Hold(Utils.AVIFrameInfo, new Utils.CUI_AVI_INFOFRAME { dwDeviceID = Utils.CUIDEVICE_DFP1, bITContent = true, dwQuantRange = 2, dwAspectRatio = 1, dwFlags = 3 });
            Assert.True(display.GetHDMIInfo(ref hdmi));
            Assert.True(hdmi.bITContent);
            Assert.Equal(2u, hdmi.uiQRange);
            Assert.Equal(3u, hdmi.uiFlags);

            hdmi.uiQRange = 1;
            hdmi.uiFlags = 0;
            // With uiFlags 0, the set is expected to fail and store nothing, so the held
            // quantization range stays 2.
            Assert.False(display.SetHDMIInfo(ref hdmi));
            Assert.Equal(2u, ((Utils.CUI_AVI_INFOFRAME)DisplayDriver.Held(Utils.AVIFrameInfo)).dwQuantRange);
            hdmi.uiFlags = 1;
            // With uiFlags 1, the set succeeds and the new range 1 is stored.
            Assert.True(display.SetHDMIInfo(ref hdmi));
            Assert.Equal(1u, ((Utils.CUI_AVI_INFOFRAME)DisplayDriver.Held(Utils.AVIFrameInfo)).dwQuantRange);
        }
    }
}
