/*
 * Bridges the UI's display objects (topologies, operating modes, device views, mode lists,
 * scaling, custom modes, HDMI and S3D data) to the driver interface obtained from IgfxDev. Nearly
 * every public method follows one path: get a driver instance, copy fields from the caller's
 * object into a request structure, make one GetDeviceData, PutDeviceData or dedicated call, then
 * copy the reply back and report success as a Boolean or a count. Two private translators convert
 * between the UI view type plus active-device count and the driver's numeric operating-mode
 * constants, and most requests pass through them. Flat mode lists are regrouped by resolution,
 * with scan rates and pixel depths merged and sorted, and the nested helper classes hold those
 * results. Most methods swallow exceptions and report failure through their return value, while
 * two show an error dialog instead.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using ServiceLibrary.HelperClasses;
using IGFXDEVLib;

namespace ServiceLibrary
{
    /// <summary>
    /// The only state is the cached devInstance. Most methods fetch a fresh instance through
    /// IgfxDev.GetDevInstance() into a local named DevInstance, which hides the DevInstance
    /// property inside that method. Only GetConfiguration(ref CTopology), GetAvailableDevices(ref
    /// CDevice) and GetDisplayDeviceInfo go through the cached property.
    /// </summary>
    public class CDisplayConfig
    {
        /// <summary>
        /// Upper bound on displays per configuration. It sizes the path array sent by
        /// getGraphicsModes, the device IDs copied per test configuration in GetTotalConfig and the
        /// BasicDispCfg array; the legacy and quad-view requests likewise read four fixed slots
        /// from Views.Devices.
        /// </summary>
        public const uint MAX_ACTIVE_DISPLAYS = 4;
        /// <summary>
        /// Backing field for the DevInstance property. It stays null until the first read fills it
        /// or a caller assigns an instance through the internal setter.
        /// </summary>
        private IgfxDevInterface devInstance;

		//mode and view control interfaces
        
        public Boolean AdviceMode(ref CTopology ValTopology)
        {
            // Validates the caller's topology and, only if validation fails, asks for advice and
            // writes the advised mode into each path's currentMode. The result is true whenever no
            // exception occurs, whether validation passed or advice was applied. It is false when
            // no instance exists or any step throws.
            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance)
            {
                try
                {
                    // Only source, target and ordinal are sent per path; every mode field stays at
                    // the value the new structure starts with, unlike ValidateMode, which sends
                    // the full current mode.
                    CUI_VAL_ADV_CFG_MODE_ARGS configModeArgs = new CUI_VAL_ADV_CFG_MODE_ARGS();
                    // A view type the translator does not map sets dwOpMode to 0. A clone or
                    // extended mode with a device count other than 2, 3 or 4 leaves it at the
                    // structure's starting value.
                    TranslateViewOpModetoCOMOpMode(ValTopology.OpMode, ref configModeArgs.systemTopology.dwOpMode);
                    configModeArgs.systemTopology.dwNumOfPaths = ValTopology.U32NumOfPaths;
                    // The path array is sized from U32NumOfPaths, and the loop reads PathInfo by
                    // the same index, so PathInfo must hold at least that many entries or the
                    // indexer throws and the method returns false.
                    configModeArgs.systemTopology.pSafePathInfo = new CUI_PATH_INFO[ValTopology.U32NumOfPaths];
                    for(int i=0; i<configModeArgs.systemTopology.dwNumOfPaths; i++)
                    {
                        configModeArgs.systemTopology.pSafePathInfo[i].dwSourceId = ValTopology.PathInfo[i].U32SourceID;
                        configModeArgs.systemTopology.pSafePathInfo[i].dwTargetId = ValTopology.PathInfo[i].TargetDevice.U32DeviceID;
                        // The cast goes through the enum's numeric value, so the two ordinal
                        // enums must keep matching numbers.
                        configModeArgs.systemTopology.pSafePathInfo[i].eImpOrdinal = (CUI_IMP_ORDINAL)ValTopology.PathInfo[i].EImpOrdinal;
                    }

                    configModeArgs.operation = CUI_VAL_ADV_CFG_MODE_OPERATION.CUI_VAL_ADV_VALIDATE;
                    CUI_VAL_ADV_CFG_MODE_ARGS configModeArgsOut = new CUI_VAL_ADV_CFG_MODE_ARGS();
                    // This first call only validates. Its Boolean decides whether the advice round
                    // below is needed at all.
                    Boolean returnValue = DevInstance.ValidateOrAdviseCfgModeArgs(Utils.ValidateAdviseArgs, configModeArgs, ref configModeArgsOut);

                    if (!returnValue)
                    {
                        // The same input is reused with only the operation switched to advice, so
                        // the driver sees exactly the topology that failed validation.
                        configModeArgs.operation = CUI_VAL_ADV_CFG_MODE_OPERATION.CUI_VAL_ADV_ADVICE_MODE;
                        DevInstance.ValidateOrAdviseCfgModeArgs(Utils.ValidateAdviseArgs, configModeArgs, ref configModeArgsOut);
                        // The loop bound comes from the driver's output path count, and both the
                        // output array and ValTopology.PathInfo are indexed by the same i. Fields
                        // not copied here, such as the interlace flag, keep their previous values
                        // in currentMode.
                        for (int i = 0; i < configModeArgsOut.systemTopology.dwNumOfPaths; i++)
                        {
                            // Resolution, refresh rate, colour depth and rotation come from the
                            // advised modeInfo. Compensation comes from its current-compensation
                            // block, matching the fields ValidateMode sends.
                            ValTopology.PathInfo[i].currentMode.U16HzRes = configModeArgsOut.systemTopology.pSafePathInfo[i].modeInfo.wSourceX;
                            ValTopology.PathInfo[i].currentMode.U16VtRes = configModeArgsOut.systemTopology.pSafePathInfo[i].modeInfo.wSourceY;
                            ValTopology.PathInfo[i].currentMode.U16RefreshRate = configModeArgsOut.systemTopology.pSafePathInfo[i].modeInfo.wRefreshRate;
                            ValTopology.PathInfo[i].currentMode.U16PixelDepth = configModeArgsOut.systemTopology.pSafePathInfo[i].modeInfo.wColorBPP;
                            ValTopology.PathInfo[i].currentMode.U16Rotation = configModeArgsOut.systemTopology.pSafePathInfo[i].modeInfo.wRotation;
                            ValTopology.PathInfo[i].currentMode.compensationArgs.U16Compensation = configModeArgsOut.systemTopology.pSafePathInfo[i].modeInfo.systemCompensation.stCurrentCompensation.wCompensation;
                            ValTopology.PathInfo[i].currentMode.compensationArgs.U16CustomX = configModeArgsOut.systemTopology.pSafePathInfo[i].modeInfo.systemCompensation.stCurrentCompensation.wCustomX;
                            ValTopology.PathInfo[i].currentMode.compensationArgs.U16CustomY = configModeArgsOut.systemTopology.pSafePathInfo[i].modeInfo.systemCompensation.stCurrentCompensation.wCustomY;
                        }
                    }
                }
                catch (Exception e)
                {
                    // An exception in marshalling or in either driver call reports failure.
                    // ValTopology may already hold advised values for paths copied before the
                    // throw.
                    return false;
                }
                // Reached both when validation passes and after the advice copy, so both outcomes
                // count as success.
                return true;
            }
            // No driver instance: nothing is sent and ValTopology is left untouched.
            return false;
        }

        /// <summary>
        /// Sends the full requested topology for validation only and reports per-pipe results.
        /// U32Error receives the driver's overall code, and validateError gains one entry per
        /// element of dwValidateError, appended after anything already in the list. Worked example:
        /// dwError 1 with per-pipe codes {1, 1, 0} appends 1, 1, 0 and returns false; dwError 1
        /// with {1, 1} returns true. Any other dwError appends the codes and returns false.
        /// </summary>
        public Boolean ValidateMode(ref CThreePipe_CValidateAdviceConfigModeArgs ValArgs)
        {
            Boolean returnValue = false;
            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance)
            {
                try
                {
                    CUI_VAL_ADV_CFG_MODE_ARGS configModeArgs = new CUI_VAL_ADV_CFG_MODE_ARGS();
                    TranslateViewOpModetoCOMOpMode(ValArgs.reqTopology.OpMode, ref configModeArgs.systemTopology.dwOpMode);
                    configModeArgs.systemTopology.dwNumOfPaths = ValArgs.reqTopology.U32NumOfPaths;
                    configModeArgs.systemTopology.pSafePathInfo = new CUI_PATH_INFO[ValArgs.reqTopology.U32NumOfPaths];
                    for (int i = 0; i < configModeArgs.systemTopology.dwNumOfPaths; i++)
                    {
                        configModeArgs.systemTopology.pSafePathInfo[i].dwSourceId = ValArgs.reqTopology.PathInfo[i].U32SourceID;
                        configModeArgs.systemTopology.pSafePathInfo[i].dwTargetId = ValArgs.reqTopology.PathInfo[i].TargetDevice.U32DeviceID;
                        configModeArgs.systemTopology.pSafePathInfo[i].eImpOrdinal = (CUI_IMP_ORDINAL)ValArgs.reqTopology.PathInfo[i].EImpOrdinal;
                        // Unlike AdviceMode, the whole current mode is sent, including resolution,
                        // rotation, refresh rate, scan order, compensation and colour depth, so
                        // the driver judges the exact requested mode.
                        configModeArgs.systemTopology.pSafePathInfo[i].modeInfo.wSourceX = ValArgs.reqTopology.PathInfo[i].currentMode.U16HzRes;
                        configModeArgs.systemTopology.pSafePathInfo[i].modeInfo.wSourceY = ValArgs.reqTopology.PathInfo[i].currentMode.U16VtRes;
                        configModeArgs.systemTopology.pSafePathInfo[i].modeInfo.wRotation = ValArgs.reqTopology.PathInfo[i].currentMode.U16Rotation;
                        configModeArgs.systemTopology.pSafePathInfo[i].modeInfo.wRefreshRate = ValArgs.reqTopology.PathInfo[i].currentMode.U16RefreshRate;
                        // BInterlaceFlag true selects the interlaced scan-line order and false the
                        // progressive one, despite the driver field's name.
                        configModeArgs.systemTopology.pSafePathInfo[i].modeInfo.bIsProgressive = (ValArgs.reqTopology.PathInfo[i].currentMode.BInterlaceFlag == true) ? _CUI_SCAN_LINE_ORDER.CUI_SCAN_LINE_ORDER_INTERLACED : _CUI_SCAN_LINE_ORDER.CUI_SCAN_LINE_ORDER_PROGRESSIVE;
                        configModeArgs.systemTopology.pSafePathInfo[i].modeInfo.systemCompensation.stCurrentCompensation.wCompensation = ValArgs.reqTopology.PathInfo[i].currentMode.compensationArgs.U16Compensation;
                        configModeArgs.systemTopology.pSafePathInfo[i].modeInfo.systemCompensation.stCurrentCompensation.wCustomX = ValArgs.reqTopology.PathInfo[i].currentMode.compensationArgs.U16CustomX;
                        configModeArgs.systemTopology.pSafePathInfo[i].modeInfo.systemCompensation.stCurrentCompensation.wCustomY = ValArgs.reqTopology.PathInfo[i].currentMode.compensationArgs.U16CustomY;
                        configModeArgs.systemTopology.pSafePathInfo[i].modeInfo.wColorBPP = ValArgs.reqTopology.PathInfo[i].currentMode.U16PixelDepth;
                    }
                    //Finally call the validate function
                    configModeArgs.operation = CUI_VAL_ADV_CFG_MODE_OPERATION.CUI_VAL_ADV_VALIDATE;
                    CUI_VAL_ADV_CFG_MODE_ARGS configModeArgsOut = new CUI_VAL_ADV_CFG_MODE_ARGS();
                    // Success is judged below from dwError and dwValidateError in the output, not
                    // from this call's Boolean.
                    DevInstance.ValidateOrAdviseCfgModeArgs(Utils.ValidateAdviseArgs, configModeArgs, ref configModeArgsOut);
                    ValArgs.U32Error = configModeArgsOut.dwError;
                    if (1 == configModeArgsOut.dwError)
                    {
                        returnValue = true;
                        for (int i = 0; i < configModeArgsOut.dwValidateError.Length; i++)
                        {
                            ValArgs.validateError.Add(configModeArgsOut.dwValidateError[i]);
                            if (1 != configModeArgsOut.dwValidateError[i])
                            {
                                returnValue = false;//we need to let atleast one pipe pass so that essentials can apply settings
                            }
                        }
                    }
                    else
                    {
                        returnValue = false;
                        for (int i = 0; i < configModeArgsOut.dwValidateError.Length; i++)
                        {
                            ValArgs.validateError.Add(configModeArgsOut.dwValidateError[i]);
                        }
                    }
                }
                catch (Exception e)
                {
                }
            }
            // Exceptions are swallowed, so the result is whatever returnValue held when the
            // failure occurred: false unless the failure came after the success branch set it
            // true.
            return returnValue;
        }
        
        //Internal Instance
        internal IgfxDevInterface DevInstance
        {
            get
            {
                // Lazily fetches the instance on the first read and caches it. A null result is
                // stored as null, so the next read tries again. The setter replaces the cached
                // instance, and assigning null re-enables lazy fetching.
                return devInstance ?? (devInstance = IgfxDev.GetDevInstance());
            }
            set
            {
                devInstance = value;
            }
        }

        /// <summary>
        /// Returns dwAttachedDevices after an active detection request. When no instance exists or
        /// GetDeviceData fails, it returns the value carried by the freshly built request, so the
        /// return value alone does not show whether detection ran.
        /// </summary>
        public UInt32 GetAvailableDevices()
        {
            Utils.CUI_DETECT_DEVICE devList = new Utils.CUI_DETECT_DEVICE();
            // This call and GetPassiveDetectDevices differ only in dwFlags, active detection here
            // and passive there. Each selects a different detection request to the driver.
            devList.dwFlags = Utils.CUI_DETECTDEVICE_DO_ACTIVE_DETECTION;
            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance)
            {
                // GetDeviceData takes the request boxed in an Object by reference, so the reply
                // must be read back from _ddObj. That is why devList is reassigned from it after a
                // successful call.
                Object _ddObj = devList;
                if (DevInstance.GetDeviceData(Utils.DetectDevice, ref _ddObj))
                {
                    devList = (Utils.CUI_DETECT_DEVICE)_ddObj;
                }
            }
            return devList.dwAttachedDevices;
        }

        //Qplay
        public Boolean GetPassiveDetectDevices(ref CDevice DetectedDevs)
        {
            // Writes the passively detected devices into DetectedDevs only when the call succeeds.
            // Otherwise DetectedDevs is untouched and the result is false.
            Boolean returnValue = false;
            Utils.CUI_DETECT_DEVICE devList = new Utils.CUI_DETECT_DEVICE();
            devList.dwFlags = Utils.CUI_DETECTDEVICE_DO_PASSIVE_DETECTION;

            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance)
            {
                Object _ddObj = devList;
                if (DevInstance.GetDeviceData(Utils.DetectDevice, ref _ddObj))
                {
                    devList = (Utils.CUI_DETECT_DEVICE)_ddObj;
                    DetectedDevs.U32DeviceID = devList.dwAttachedDevices;
                    returnValue = true;
                }
            }
            return returnValue;
        }

        //3pipe CDisplay Api

        public Boolean GetIsConfigValid(ref CBasicSystemConfig sysConfig)
        {
            return true;
        }

        /// <summary>
        /// Enumerates the modes the driver supports for a requested topology and returns them
        /// grouped by resolution in reqModeList, together with the optimal mode and the driver's
        /// flags. Each path is described by target, mode-info type, ordinal, source, current mode
        /// and, for extended desktop, position. This method has no exception handler, so exceptions
        /// from marshalling or the driver reach the caller.
        /// </summary>
        public Boolean getGraphicsModes(ref CTopology reqTopology, ref CThreePipe_CSortedModeList reqModeList)
        {
            Boolean returnValue = false;
            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance)
            {
                CUI_MODE_ENUM_ARGS modeEnumArgs = new CUI_MODE_ENUM_ARGS();
                // The path array always has MAX_ACTIVE_DISPLAYS entries whatever U32NumOfPaths
                // says. A topology with more than four paths therefore throws
                // IndexOutOfRangeException in the loop below.
                modeEnumArgs.systemTopology.pSafePathInfo = new CUI_PATH_INFO[MAX_ACTIVE_DISPLAYS];
                TranslateViewOpModetoCOMOpMode(reqTopology.OpMode, ref modeEnumArgs.systemTopology.dwOpMode);
                modeEnumArgs.systemTopology.dwNumOfPaths = reqTopology.U32NumOfPaths;
                for (int i = 0; i < reqTopology.U32NumOfPaths; i++)
                {
                    modeEnumArgs.systemTopology.pSafePathInfo[i].dwTargetId = reqTopology.PathInfo[i].TargetDevice.U32DeviceID;
                    modeEnumArgs.systemTopology.pSafePathInfo[i].eModeInfoType = (CUI_MODE_INFO_TYPE)reqTopology.PathInfo[i].EModeInfoType;
                    modeEnumArgs.systemTopology.pSafePathInfo[i].eImpOrdinal = (CUI_IMP_ORDINAL)reqTopology.PathInfo[i].EImpOrdinal;
                    // In extended desktop each path gets its own source, numbered by its position
                    // in the list (0, 1, 2, 3). Every other view type drives all paths from source
                    // 0.
                    if (eViewType.EXTENDED_DESKTOP == reqTopology.OpMode.ViewType)
                    {
                        modeEnumArgs.systemTopology.pSafePathInfo[i].dwSourceId = (uint)i;
                    }
                    else
                    {
                        modeEnumArgs.systemTopology.pSafePathInfo[i].dwSourceId = 0;
                    }
                    // TV targets carry their format and overscan values, while other targets carry
                    // the refresh rate. Example: a TV path sends u32TVFormat, u32OverScanX and
                    // u32OverScanY and leaves wRefreshRate at its starting value.
                    if (reqTopology.PathInfo[i].TargetDevice.IsTV())
                    {
                        modeEnumArgs.systemTopology.pSafePathInfo[i].modeInfo.tvFormats.dwCurrentTVFormat = reqTopology.PathInfo[i].currentMode.TVParam.u32TVFormat;
                        modeEnumArgs.systemTopology.pSafePathInfo[i].modeInfo.dwOverScanX = reqTopology.PathInfo[i].currentMode.TVParam.u32OverScanX;
                        modeEnumArgs.systemTopology.pSafePathInfo[i].modeInfo.dwOverScanY = reqTopology.PathInfo[i].currentMode.TVParam.u32OverScanY;
                    }
                    else
                    {
                        modeEnumArgs.systemTopology.pSafePathInfo[i].modeInfo.wRefreshRate = reqTopology.PathInfo[i].currentMode.U16RefreshRate;
                    }
                    modeEnumArgs.systemTopology.pSafePathInfo[i].modeInfo.wSourceX = reqTopology.PathInfo[i].currentMode.U16HzRes;
                    modeEnumArgs.systemTopology.pSafePathInfo[i].modeInfo.wSourceY = reqTopology.PathInfo[i].currentMode.U16VtRes;
                    modeEnumArgs.systemTopology.pSafePathInfo[i].modeInfo.wRotation = reqTopology.PathInfo[i].currentMode.U16Rotation;
                    modeEnumArgs.systemTopology.pSafePathInfo[i].modeInfo.wColorBPP = reqTopology.PathInfo[i].currentMode.U16PixelDepth;
                    modeEnumArgs.systemTopology.pSafePathInfo[i].modeInfo.systemCompensation.stCurrentCompensation.wCompensation = reqTopology.PathInfo[i].currentMode.compensationArgs.U16Compensation;
                    modeEnumArgs.systemTopology.pSafePathInfo[i].modeInfo.systemCompensation.stCurrentCompensation.wCustomX = reqTopology.PathInfo[i].currentMode.compensationArgs.U16CustomX;
                    modeEnumArgs.systemTopology.pSafePathInfo[i].modeInfo.systemCompensation.stCurrentCompensation.wCustomY = reqTopology.PathInfo[i].currentMode.compensationArgs.U16CustomY;
                    if (reqTopology.PathInfo[i].currentMode.BInterlaceFlag)
                    {
                        modeEnumArgs.systemTopology.pSafePathInfo[i].modeInfo.bIsProgressive = _CUI_SCAN_LINE_ORDER.CUI_SCAN_LINE_ORDER_INTERLACED;
                    }
                    else
                    {
                        modeEnumArgs.systemTopology.pSafePathInfo[i].modeInfo.bIsProgressive = _CUI_SCAN_LINE_ORDER.CUI_SCAN_LINE_ORDER_PROGRESSIVE;
                    }
                    // Desktop rectangles matter only in extended desktop; other view types send
                    // the positions the new structure starts with.
                    if (eViewType.EXTENDED_DESKTOP == reqTopology.OpMode.ViewType)
                    {
                        modeEnumArgs.systemTopology.pSafePathInfo[i].iTop = reqTopology.PathInfo[i].Position.ITop;
                        modeEnumArgs.systemTopology.pSafePathInfo[i].iBottom = reqTopology.PathInfo[i].Position.IBottom;
                        modeEnumArgs.systemTopology.pSafePathInfo[i].iLeft = reqTopology.PathInfo[i].Position.ILeft;
                        modeEnumArgs.systemTopology.pSafePathInfo[i].iRight = reqTopology.PathInfo[i].Position.IRight;
                    }
                }
                // On success the optimal mode and the mode list are read from modeEnumArgs.
                // FreeModeEnumArgs runs after every read of modeEnumArgs, whether or not
                // enumeration succeeded.
                returnValue = DevInstance.GetModeEnumArgs(Utils.ModeEnumArgsGuid, ref modeEnumArgs);
                if (returnValue)
                {
                    // The optimal mode is reported once for the whole request, not once per path.
                    reqModeList.optimalMode.U16OptimalHzRes = modeEnumArgs.optimalMode.wSourceX;
                    reqModeList.optimalMode.U16OptimalVtRes = modeEnumArgs.optimalMode.wSourceY;
                    reqModeList.optimalMode.U16OptimalRefreshRate = Convert.ToUInt16(modeEnumArgs.optimalMode.wRefreshRate);
                    reqModeList.optimalMode.U16OptimalPixelDepth = modeEnumArgs.optimalMode.wColorBPP;
                    reqModeList.optimalMode.U16OptimalRotation = modeEnumArgs.optimalMode.wRotation;
                    reqModeList.optimalMode.OptimalCompensation.U16Compensation = modeEnumArgs.optimalMode.systemCompensation.stCurrentCompensation.wCompensation;
                    reqModeList.optimalMode.OptimalCompensation.U16CustomX = modeEnumArgs.optimalMode.systemCompensation.stCurrentCompensation.wCustomX;
                    reqModeList.optimalMode.OptimalCompensation.U16CustomY = modeEnumArgs.optimalMode.systemCompensation.stCurrentCompensation.wCustomY;
                    
                    reqModeList.u32flags = modeEnumArgs.dwFlags;
                    CThreePipe_CSortedMode currentMode = new CThreePipe_CSortedMode();
                    // Groups consecutive modes with the same resolution into one
                    // CThreePipe_CSortedMode; a change in width or height closes the current group
                    // and opens a new one. Example: 1024x768@60, 1024x768@75, 1280x1024@60 yield
                    // two groups holding two and one details. A resolution that reappears after a
                    // different one starts a second group, so the result follows the driver's
                    // ordering.
                    for (int i = 0; i < modeEnumArgs.dwNumOfModes; i++)
                    {
                        if (0 != i)
                        {
                            if (currentMode.U16HzRes != modeEnumArgs.pSafeModeInfo[i].wSourceX
                            || currentMode.U16VtRes != modeEnumArgs.pSafeModeInfo[i].wSourceY)
                            {
                                reqModeList.SortedModeList.Add(currentMode);
                                //Create a new one
                                currentMode = new CThreePipe_CSortedMode();
                                currentMode.U16HzRes = modeEnumArgs.pSafeModeInfo[i].wSourceX;
                                currentMode.U16VtRes = modeEnumArgs.pSafeModeInfo[i].wSourceY;
                            }
                        }
                        else
                        {
                            currentMode = new CThreePipe_CSortedMode();
                            currentMode.U16HzRes = modeEnumArgs.pSafeModeInfo[i].wSourceX;
                            currentMode.U16VtRes = modeEnumArgs.pSafeModeInfo[i].wSourceY;
                        }
                        // Each driver mode becomes one details entry. It holds refresh rate and
                        // interlace (recorded both in the scan rate and in BIsInterlaced), colour
                        // depth, rotation, and preferred and supported compensation.
                        CThreePipe_CSortedModeDetails details = new CThreePipe_CSortedModeDetails();

                        details.SupportedRefreshRate.u16RefreshRate = Convert.ToUInt16(modeEnumArgs.pSafeModeInfo[i].wRefreshRate);
                        if (_CUI_SCAN_LINE_ORDER.CUI_SCAN_LINE_ORDER_INTERLACED == modeEnumArgs.pSafeModeInfo[i].bIsProgressive)
                        {
                            details.SupportedRefreshRate.IsInterlaced = true;
                            details.BIsInterlaced = true;
                        }
                        else
                        {
                            details.SupportedRefreshRate.IsInterlaced = false;
                            details.BIsInterlaced = false;
                        }
                        details.U16PixelDepth = modeEnumArgs.pSafeModeInfo[i].wColorBPP;
                        details.SupportedRotation = Convert.ToUInt32(modeEnumArgs.pSafeModeInfo[i].wRotation);
                        details.PreferredCompensation.U16Compensation = Convert.ToUInt16(modeEnumArgs.pSafeModeInfo[i].stPreferredCompensation.wCompensation);
                        details.PreferredCompensation.U16CustomX = modeEnumArgs.pSafeModeInfo[i].stPreferredCompensation.wCustomX;
                        details.PreferredCompensation.U16CustomY = modeEnumArgs.pSafeModeInfo[i].stPreferredCompensation.wCustomY;
                        details.SupportedCompensation.U16Compensation = Convert.ToUInt16(modeEnumArgs.pSafeModeInfo[i].systemCompensation.stCompensationCaps.wCompensation);
                        details.SupportedCompensation.U16CustomX = modeEnumArgs.pSafeModeInfo[i].systemCompensation.stCompensationCaps.wCustomX;
                        details.SupportedCompensation.U16CustomY = modeEnumArgs.pSafeModeInfo[i].systemCompensation.stCompensationCaps.wCustomY;
                        currentMode.ModeInfo.Add(details);
                    }
                    // Appends the last open group. With zero modes this still adds one empty group
                    // whose resolution is 0x0.
                    reqModeList.SortedModeList.Add(currentMode);
                }
                DevInstance.FreeModeEnumArgs();
            }
            // False when the driver is unavailable or the enumeration fails; SortedModeList is
            // then unchanged.
            return returnValue;
        }

        public Boolean ValidateAdviseConfigMode(ref CValidateAdviceCfgMode ValAdvConfigMode)
        {
            return true;
        }

        /// <summary>
        /// Reads the current configuration through the cached DevInstance property and rebuilds
        /// SysTopology from it: path count, operating mode, the bIsIDDCRotSupported flag and one
        /// CPathInfo per path.
        /// </summary>
        public Boolean GetConfiguration(ref CTopology SysTopology)
        {
            if (null != DevInstance)
            {
                try
                {
                    CUI_GET_CURRCONFIG_ARGS CurConfig = new CUI_GET_CURRCONFIG_ARGS();
                    
                    // The request goes out by value, and the reply is the returned object, cast
                    // back to the same structure.
                    CurConfig = (CUI_GET_CURRCONFIG_ARGS)DevInstance.GetCurrentSystemConfigWithoutRef(Utils.CurSysConfig3Pipe, CurConfig);
                    SysTopology.U32NumOfPaths = CurConfig.systemTopology.dwNumOfPaths;
                    // The operating mode must be translated before the loop, because the loop
                    // reads SysTopology.OpMode.IsExtended to decide whether to copy positions.
                    TranslateCOMOpModetoViewOpMode(ref SysTopology.OpMode, CurConfig.systemTopology.dwOpMode);
                    SysTopology.bIsIDDCRotSupported = Convert.ToBoolean(CurConfig.systemTopology.bIsIDDCRotSupported);
                    
                    int PipeIndex = 0;
                    // PathInfo is replaced rather than cleared, so earlier entries are dropped and
                    // any other holder of the old list keeps it unchanged.
                    SysTopology.PathInfo = new List<CPathInfo>();
                    for (; PipeIndex < SysTopology.U32NumOfPaths; PipeIndex++)
                    {
                        CPathInfo currPathInfo = new CPathInfo();
                        currPathInfo.U32SourceID = CurConfig.systemTopology.pSafePathInfo[PipeIndex].dwSourceId;
                        currPathInfo.TargetDevice.U32DeviceID = CurConfig.systemTopology.pSafePathInfo[PipeIndex].dwTargetId;
                        currPathInfo.EImpOrdinal = (Imp_Ordinal)CurConfig.systemTopology.pSafePathInfo[PipeIndex].eImpOrdinal;
                        currPathInfo.currentMode.U16HzRes = CurConfig.systemTopology.pSafePathInfo[PipeIndex].modeInfo.wSourceX;
                        currPathInfo.currentMode.U16VtRes = CurConfig.systemTopology.pSafePathInfo[PipeIndex].modeInfo.wSourceY;
                        currPathInfo.currentMode.U16RefreshRate = CurConfig.systemTopology.pSafePathInfo[PipeIndex].modeInfo.wRefreshRate;
                        // Only the two known scan-line orders set BInterlaceFlag. Any other value
                        // leaves the flag as the new CPathInfo initialised it.
                        if (_CUI_SCAN_LINE_ORDER.CUI_SCAN_LINE_ORDER_PROGRESSIVE == CurConfig.systemTopology.pSafePathInfo[PipeIndex].modeInfo.bIsProgressive)
                        {
                            currPathInfo.currentMode.BInterlaceFlag = false;
                        }
                        else if (_CUI_SCAN_LINE_ORDER.CUI_SCAN_LINE_ORDER_INTERLACED == CurConfig.systemTopology.pSafePathInfo[PipeIndex].modeInfo.bIsProgressive)
                        {
                            currPathInfo.currentMode.BInterlaceFlag = true;
                        }
                        currPathInfo.currentMode.U16Rotation = CurConfig.systemTopology.pSafePathInfo[PipeIndex].modeInfo.wRotation;
                        // The driver's colour depth is stored as it is, as the other three-pipe
                        // reads do.
                        currPathInfo.currentMode.U16PixelDepth = Convert.ToUInt16(CurConfig.systemTopology.pSafePathInfo[PipeIndex].modeInfo.wColorBPP);
                        // Preferred and current compensation are kept apart:
                        // preferredCompensationArgs from stPreferredCompensation, compensationArgs
                        // from the current compensation block.
                        currPathInfo.currentMode.preferredCompensationArgs.U16Compensation = CurConfig.systemTopology.pSafePathInfo[PipeIndex].modeInfo.stPreferredCompensation.wCompensation;
                        currPathInfo.currentMode.preferredCompensationArgs.U16CustomX = CurConfig.systemTopology.pSafePathInfo[PipeIndex].modeInfo.stPreferredCompensation.wCustomX;
                        currPathInfo.currentMode.preferredCompensationArgs.U16CustomY = CurConfig.systemTopology.pSafePathInfo[PipeIndex].modeInfo.stPreferredCompensation.wCustomY;
                        currPathInfo.currentMode.compensationArgs.U16Compensation = CurConfig.systemTopology.pSafePathInfo[PipeIndex].modeInfo.systemCompensation.stCurrentCompensation.wCompensation;
                        currPathInfo.currentMode.compensationArgs.U16CustomX = CurConfig.systemTopology.pSafePathInfo[PipeIndex].modeInfo.systemCompensation.stCurrentCompensation.wCustomX;
                        currPathInfo.currentMode.compensationArgs.U16CustomY = CurConfig.systemTopology.pSafePathInfo[PipeIndex].modeInfo.systemCompensation.stCurrentCompensation.wCustomY;
                        // TV targets report 60 whatever the driver returned. GetOptimalMode
                        // applies the same value when sending TV paths.
                        if (currPathInfo.TargetDevice.IsTV())
                        {
                            currPathInfo.currentMode.U16RefreshRate = 60;
                        }
                        // Positions are copied only for extended operating modes; other paths keep
                        // the default Position of a new CPathInfo.
                        if (true == SysTopology.OpMode.IsExtended)
                        {
                            currPathInfo.Position.ILeft = CurConfig.systemTopology.pSafePathInfo[PipeIndex].iLeft;
                            currPathInfo.Position.IRight = CurConfig.systemTopology.pSafePathInfo[PipeIndex].iRight;
                            currPathInfo.Position.ITop = CurConfig.systemTopology.pSafePathInfo[PipeIndex].iTop;
                            currPathInfo.Position.IBottom = CurConfig.systemTopology.pSafePathInfo[PipeIndex].iBottom;
                        }
                        SysTopology.PathInfo.Add(currPathInfo);
                    }
                }
                catch (Exception e)
                {
                    // Exceptions are shown to the user and the method returns false. Paths
                    // added before the failure remain in SysTopology.PathInfo.
                    Errors.ShowExceptionDialog(e);
                    return false;
                }
            }
            // An unavailable driver leaves SysTopology untouched and still returns true.
            return true;
        }

        // get Optimal mode for one Pipe (Send Restricted)
        
        public Boolean GetOptimalMode(ref CTopology OptTopology, int optPath)
        {
            // Asks the driver for the optimal mode of one path, optPath, while describing every
            // path of OptTopology. Only that path's mode-info type is replaced by 6, and only its
            // optimalMode fields are written back. optPath must lie between 0 and U32NumOfPaths -
            // 1. Otherwise no path is marked, and the read-back after a successful call indexes
            // out of range, which is caught, shown in a dialog and reported as false.
            Boolean returnValue = false;
            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance)
            {
                try
                {
                    CUI_GET_CURRCONFIG_ARGS OptimalSysConfig = new CUI_GET_CURRCONFIG_ARGS();
                    int i = 0;
                    // The path array is sized from U32NumOfPaths, so PathInfo must hold at least
                    // that many entries for the loop below.
                    OptimalSysConfig.systemTopology.dwNumOfPaths = OptTopology.U32NumOfPaths;
                    TranslateViewOpModetoCOMOpMode(OptTopology.OpMode, ref OptimalSysConfig.systemTopology.dwOpMode);
                    OptimalSysConfig.systemTopology.pSafePathInfo = new CUI_PATH_INFO[OptTopology.U32NumOfPaths];
                    for (i = 0; i < OptTopology.U32NumOfPaths; i++)
                    {
                        if (i == optPath)
                        {
                            OptimalSysConfig.systemTopology.pSafePathInfo[i].eModeInfoType = (CUI_MODE_INFO_TYPE)(6);
                        }
                        else
                        {
                            OptimalSysConfig.systemTopology.pSafePathInfo[i].eModeInfoType = (CUI_MODE_INFO_TYPE)OptTopology.PathInfo[i].EModeInfoType;
                        }
                        OptimalSysConfig.systemTopology.pSafePathInfo[i].dwSourceId = OptTopology.PathInfo[i].U32SourceID;
                        OptimalSysConfig.systemTopology.pSafePathInfo[i].dwTargetId = OptTopology.PathInfo[i].TargetDevice.U32DeviceID;
                        OptimalSysConfig.systemTopology.pSafePathInfo[i].eImpOrdinal = (CUI_IMP_ORDINAL)OptTopology.PathInfo[i].EImpOrdinal;
                        OptimalSysConfig.systemTopology.pSafePathInfo[i].modeInfo.wSourceX = OptTopology.PathInfo[i].currentMode.U16HzRes;
                        OptimalSysConfig.systemTopology.pSafePathInfo[i].modeInfo.wSourceY = OptTopology.PathInfo[i].currentMode.U16VtRes;
                        OptimalSysConfig.systemTopology.pSafePathInfo[i].modeInfo.wRefreshRate = OptTopology.PathInfo[i].currentMode.U16RefreshRate;
                        OptimalSysConfig.systemTopology.pSafePathInfo[i].modeInfo.wRotation = OptTopology.PathInfo[i].currentMode.U16Rotation;
                        OptimalSysConfig.systemTopology.pSafePathInfo[i].modeInfo.wColorBPP = OptTopology.PathInfo[i].currentMode.U16PixelDepth;
                        OptimalSysConfig.systemTopology.pSafePathInfo[i].modeInfo.systemCompensation.stCurrentCompensation.wCompensation = OptTopology.PathInfo[i].currentMode.compensationArgs.U16Compensation;
                        OptimalSysConfig.systemTopology.pSafePathInfo[i].modeInfo.systemCompensation.stCurrentCompensation.wCustomX = OptTopology.PathInfo[i].currentMode.compensationArgs.U16CustomX;
                        OptimalSysConfig.systemTopology.pSafePathInfo[i].modeInfo.systemCompensation.stCurrentCompensation.wCustomY = OptTopology.PathInfo[i].currentMode.compensationArgs.U16CustomY;
                        if (OptTopology.PathInfo[i].TargetDevice.IsTV())
                        {
                            // TV paths send 60 as the refresh rate, overriding the value copied
                            // just above.
                            OptimalSysConfig.systemTopology.pSafePathInfo[i].modeInfo.wRefreshRate = 60;
                        }
                    }
                    returnValue = DevInstance.GetOptimalMode(Utils.OptimalModeGuid, ref OptimalSysConfig);
                    if (returnValue)
                    {
                        // Only the chosen path's optimal fields change; the other paths'
                        // optimalMode entries keep their earlier values.
                        OptTopology.PathInfo[optPath].optimalMode.U16OptimalHzRes = OptimalSysConfig.systemTopology.pSafePathInfo[optPath].modeInfo.wSourceX;
                        OptTopology.PathInfo[optPath].optimalMode.U16OptimalVtRes = OptimalSysConfig.systemTopology.pSafePathInfo[optPath].modeInfo.wSourceY;
                        OptTopology.PathInfo[optPath].optimalMode.U16OptimalRefreshRate = OptimalSysConfig.systemTopology.pSafePathInfo[optPath].modeInfo.wRefreshRate;
                        OptTopology.PathInfo[optPath].optimalMode.U16OptimalPixelDepth = OptimalSysConfig.systemTopology.pSafePathInfo[optPath].modeInfo.wColorBPP;
                        OptTopology.PathInfo[optPath].optimalMode.U16OptimalRotation = OptimalSysConfig.systemTopology.pSafePathInfo[optPath].modeInfo.wRotation;
                    }
                    // The driver's optimal-mode result is freed after it is read, on both success
                    // and failure of the call.
                    DevInstance.FreeOptimalMode();
                }
                catch (Exception e)
                {
                    Errors.ShowExceptionDialog(e);
                    returnValue = false;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Maps a driver operating-mode constant to a view type and active-device count and returns
        /// the count. CUIMODE_STANDARD gives single display with one device. CUIMODE_SPIPE_SIM
        /// (twin), CUIMODE_MPIPE_SIM (clone) and CUIMODE_MDS (extended) give two. The TRIVIEW and
        /// QUADVIEW constants give three and four, split between clone and extended. Any other
        /// value gives UNKNOWN with zero devices, which makes the display loops of callers run zero
        /// times.
        /// </summary>
        private UInt16 TranslateCOMOpModetoViewOpMode(ref COperatingMode OpMode, UInt32 u32OpMode)
        {
            switch (u32OpMode)
            {
                case Utils.CUIMODE_STANDARD:
                    {
                        OpMode.ViewType = eViewType.SINGLE_DISPLAY;
                        OpMode.U16NActiveDevices = 1;
                    }
                    break;
                case Utils.CUIMODE_SPIPE_SIM:
                    {
                        OpMode.ViewType = eViewType.TWIN_MODE;
                        OpMode.U16NActiveDevices = 2;
                    }
                    break;
                case Utils.CUIMODE_MPIPE_SIM:
                    {
                        OpMode.ViewType = eViewType.CLONE_MODE;
                        OpMode.U16NActiveDevices = 2;
                    }
                    break;
                case Utils.CUIMODE_TRIVIEW_CLONE:
                    {
                        OpMode.ViewType = eViewType.CLONE_MODE;
                        OpMode.U16NActiveDevices = 3;
                    }
                    break;
                case Utils.CUIMODE_QUADVIEW_CLONE:
                    {
                        OpMode.ViewType = eViewType.CLONE_MODE;
                        OpMode.U16NActiveDevices = 4;
                    }
                    break;
                case Utils.CUIMODE_MDS:
                    {
                        OpMode.ViewType = eViewType.EXTENDED_DESKTOP;
                        OpMode.U16NActiveDevices = 2;
                    }
                    break;
                case Utils.CUIMODE_TRIVIEW:
                    {
                        OpMode.ViewType = eViewType.EXTENDED_DESKTOP;
                        OpMode.U16NActiveDevices = 3;
                    }
                    break;
                case Utils.CUIMODE_QUADVIEW:
                    {
                        OpMode.ViewType = eViewType.EXTENDED_DESKTOP;
                        OpMode.U16NActiveDevices = 4;
                    }
                    break;
                default:
                    {
                        OpMode.ViewType = eViewType.UNKNOWN;
                        OpMode.U16NActiveDevices = 0;
                    }
                    break;
            }
            return OpMode.U16NActiveDevices;
        }

        /// <summary>
        /// Inverse of TranslateCOMOpModetoViewOpMode, writing into u32OpMode and returning it.
        /// Single display and twin ignore the device count; clone and extended need exactly 2, 3 or
        /// 4 devices. A null OpMode, or clone or extended with another count, leaves u32OpMode
        /// unchanged, and an unrecognised view type sets it to 0. Example: EXTENDED_DESKTOP with 3
        /// devices gives CUIMODE_TRIVIEW, which translates back to EXTENDED_DESKTOP with 3.
        /// TWIN_MODE with any count gives CUIMODE_SPIPE_SIM, which comes back with 2.
        /// </summary>
        private UInt32 TranslateViewOpModetoCOMOpMode(COperatingMode OpMode, ref UInt32 u32OpMode)
        {
            if (null != OpMode)
            {
                switch (OpMode.ViewType)
                {
                    case eViewType.SINGLE_DISPLAY:
                        {
                            u32OpMode = Utils.CUIMODE_STANDARD;
                            break;
                        }
                    case eViewType.TWIN_MODE:
                        {
                            u32OpMode = Utils.CUIMODE_SPIPE_SIM;
                            break;
                        }
                    case eViewType.CLONE_MODE:
                        {
                            switch (OpMode.U16NActiveDevices)
                            {
                                case 2:
                                    {
                                        u32OpMode = Utils.CUIMODE_MPIPE_SIM;
                                    }
                                    break;
                                case 3:
                                    {
                                        u32OpMode = Utils.CUIMODE_TRIVIEW_CLONE;
                                    }
                                    break;
                                case 4:
                                    {
                                        u32OpMode = Utils.CUIMODE_QUADVIEW_CLONE;
                                    }
                                    break;
                            }
                        }
                        break;
                    case eViewType.EXTENDED_DESKTOP:
                        {
                            switch (OpMode.U16NActiveDevices)
                            {
                                case 2:
                                    {
                                        u32OpMode = Utils.CUIMODE_MDS;
                                    }
                                    break;
                                case 3:
                                    {
                                        u32OpMode = Utils.CUIMODE_TRIVIEW;
                                    }
                                    break;
                                case 4:
                                    {
                                        u32OpMode = Utils.CUIMODE_QUADVIEW;
                                    }
                                    break;
                            }
                        }
                        break;
                    default:
                        {
                            u32OpMode = 0;
                        }
                        break;
                }
            }
            return u32OpMode;
        }

        /// <summary>
        /// Builds the available configurations from the driver's test-configuration table, grouped
        /// first by view type and then by active-device count, each group holding one CView per
        /// configuration. configs is reset first, and u32AvailableDevs takes the driver's value.
        /// The return is the loop counter: u32Total after a full pass, skipped entries included; 0
        /// when the driver call fails; or the index reached when an exception stopped the loop.
        /// </summary>
        public UInt32 GetTotalConfig(ref CAvailableConfigs configs)
        {
            UInt32 _index = 0;
            Utils.CUI_TEST_CONFIG _TestConfig = new Utils.CUI_TEST_CONFIG();
            _TestConfig.Init();
            configs.u32AvailableDevs = 0;
            configs.AvailableViewTypesList.Clear();

            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance && null != configs)
            {
                try
                {
                    Object _ddObj = _TestConfig;
                    if (DevInstance.GetDeviceData(Utils.TestConfig, ref _ddObj))
                    {
                        _TestConfig = (Utils.CUI_TEST_CONFIG)_ddObj;
                        configs.u32AvailableDevs = _TestConfig.u32AvailDev;
                    
                        CAvailableViewTypes _CurretViewType = new CAvailableViewTypes();
                        CAvailableViews _CurretViews = new CAvailableViews();
                        CView _view;
                        UInt32 _currentOpMode = 0;
                        String _os = null;
                        String _os_Win7 = "Starter";
                        Boolean _isWin7Starter = false;
                        RegistryKey _Key = null;

                        // The Windows edition is read from the registry. An EditionID containing
                        // "Starter" sets the flag that skips CUIMODE_MDS entries below; a missing
                        // key leaves the flag false.
                        _Key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\MICROSOFT\\WINDOWS NT\\CURRENTVERSION");
                        if (_Key != null)
                        {
                            _os = Convert.ToString(_Key.GetValue("EditionID", 0));
                            if (_os != null)
                            {
                                _isWin7Starter = _os.Contains(_os_Win7);
                                _Key.Close();
                            } 
                        }
                        // The loop runs over every driver entry. Entries skipped for the Starter
                        // edition still count toward the returned index and do not update
                        // _currentOpMode.
                        for (_index = 0; _index < _TestConfig.u32Total; _index++)
                        {
                            Int32 _i;
                            Boolean _OpmodeFound = false, _Nodeviceviewfound = false;
                            COperatingMode _CurretOpMode;
                            
                            //win7 starter doesn't support exhh multi
                            if (_isWin7Starter && _TestConfig.ConfigList[_index].u32OperatingMode == Utils.CUIMODE_MDS)
                                continue;
                            // A bucket is looked up only when the operating mode differs from the
                            // previous entry's. Entries continuing a run of the same mode are
                            // added to the same _CurretViews, so the table is read as runs of
                            // equal modes.
                            if (_currentOpMode != _TestConfig.ConfigList[_index].u32OperatingMode)
                            {
                                _CurretOpMode = new COperatingMode();
                                _currentOpMode = _TestConfig.ConfigList[_index].u32OperatingMode;
                                TranslateCOMOpModetoViewOpMode(ref _CurretOpMode, _currentOpMode);
                                _i = 0;
                                // Searches the existing view types. On a match it looks for a
                                // views group with the same device count, creating one if absent,
                                // and then breaks out of both loops. Example: CUIMODE_MDS and then
                                // CUIMODE_TRIVIEW both map to EXTENDED_DESKTOP, so the second run
                                // finds that view type and adds a 3-device group beside the
                                // 2-device one.
                                for (; _i < configs.AvailableViewTypesList.Count; _i++)
                                {
                                    CAvailableViewTypes _tempViewType = configs.AvailableViewTypesList[_i];
                                    if (_CurretOpMode.ViewType == _tempViewType.ViewType)
                                    {
                                        _OpmodeFound = true;
                                        _CurretViewType = _tempViewType;
                                       _i = 0;
                                        for (; _i < _CurretViewType.AvailableViewsList.Count; _i++)
                                        {
                                            CAvailableViews _tempViews = _CurretViewType.AvailableViewsList[_i];
                                            if (_CurretOpMode.U16NActiveDevices == _tempViews.u16NActiveDevices)
                                            {
                                                _Nodeviceviewfound = true;
                                                _CurretViews = _tempViews;
                                                break;
                                            }
                                        }
                                        if (_Nodeviceviewfound)
                                            break;
                                        _CurretViews = new CAvailableViews();
                                        _CurretViews.u16NActiveDevices = _CurretOpMode.U16NActiveDevices;
                                        _CurretViewType.AvailableViewsList.Add(_CurretViews);
                                        break;
                                    }
                                }
                                // No matching view type: a new one is added holding a single views
                                // group for this device count.
                                if (!_OpmodeFound)
                                {
                                    _CurretViewType = new CAvailableViewTypes();
                                    _CurretViewType.ViewType = _CurretOpMode.ViewType;
                                    configs.AvailableViewTypesList.Add(_CurretViewType);
                                    _CurretViews = new CAvailableViews();
                                    _CurretViews.u16NActiveDevices = _CurretOpMode.U16NActiveDevices;
                                    _CurretViewType.AvailableViewsList.Add(_CurretViews);
                                }
                            }
                            // Each table row becomes one CView, and all MAX_ACTIVE_DISPLAYS
                            // entries of its u32DispDev array are copied into the view's device
                            // slots.
                            _view = new CView();
                            uint _dispCntr = 0;
                            for (_dispCntr = 0; _dispCntr < MAX_ACTIVE_DISPLAYS; _dispCntr++)
                            {
                                _view.Devices[_dispCntr].U32DeviceID = _TestConfig.ConfigList[_index].u32DispDev[_dispCntr];
                            }
                            _view.IsDeviceRepeating();
                            _CurretViews.ViewList.Add(_view);
                        }
                    }
                }
                catch(Exception e)
                {
                }
            }
            return _index;
        }

        /// <summary>
        /// Chooses the mode-list request by device count. More than two active devices use the
        /// quad-view request and two or fewer use the legacy one; for example, 3 goes to
        /// GetQuadViewGraphicModes. Both return the number of modes received.
        /// </summary>
        public UInt32 GetGraphicsModes(ref CDeviceModes devModes)
        {
            UInt32 returnValue = 0;
            if (devModes.OpMode.U16NActiveDevices > 2)
            {
                returnValue = GetQuadViewGraphicModes(ref devModes);
            }
            else
            {
                returnValue = GetLegacyGraphicsModes(ref devModes);
            }
            return returnValue;
        }

        /// <summary>
        /// Same dispatch as the CDeviceModes overload, but the chosen method returns the modes
        /// grouped by resolution in a CSortedModeList.
        /// </summary>
        public UInt32 GetGraphicsModes(ref CSortedModeList devModes)
        {
            UInt32 returnValue = 0;
            if (devModes.OpMode.U16NActiveDevices > 2)
            {
                returnValue = GetQuadViewGraphicModes(ref devModes);
            }
            else
            {
                returnValue = GetLegacyGraphicsModes(ref devModes);
            }
            return returnValue;
        }

        /// <summary>
        /// Fetches the flat mode list for up to four devices in the given operating mode.
        /// VidModeList is emptied, then gets one CMode per returned entry. u32Flags is sent plus
        /// one, as in the sorted-list overload, so 0 goes out as 1. Returns the number of modes
        /// copied, or 0 when no instance exists or the call fails.
        /// </summary>
        public UInt32 GetLegacyGraphicsModes(ref CDeviceModes devModes)
        {
            UInt32 _index = 0;
            Utils.CUIDEVICEMODE_WERROR ModeList = new Utils.CUIDEVICEMODE_WERROR();

            TranslateViewOpModetoCOMOpMode(devModes.OpMode, ref ModeList.dwOperatingMode);
            // View device slots 0 to 3 go out as the primary, secondary, third and fourth device.
            ModeList.dwPrimaryDevice = devModes.Views.Devices[0].U32DeviceID;
            ModeList.dwSecondaryDevice = devModes.Views.Devices[1].U32DeviceID;
            ModeList.dwThirDevice = devModes.Views.Devices[2].U32DeviceID;
            ModeList.dwFourthDevice = devModes.Views.Devices[3].U32DeviceID;
            ModeList.dwFlags = devModes.u32Flags + 1;
            devModes.VidModeList.Modes.Clear(); //To remove any garbage

            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance && null != devModes)
            {
                try
                {
                    Object _ddObj = ModeList;
                    // Both the legacy and the quad-view methods use the Utils.QuadViewMode
                    // identifier; only the request structure differs.
                    if (DevInstance.GetDeviceData(Utils.QuadViewMode, ref _ddObj))
                    {
                        ModeList = (Utils.CUIDEVICEMODE_WERROR)_ddObj;

                        //Now translate the _VidModeList to devModes.VidModeList
                        for (_index = 0; _index < ModeList.VidModeList.vmlNumModes; _index++)
                        {
                            // Each driver mode becomes a CMode built directly from the mode
                            // structure.
                            CMode _vidMode = new CMode(ModeList.VidModeList.vmlModes[_index]);
                            devModes.VidModeList.Modes.Add(_vidMode);
                        }
                    }
                }
                catch (Exception e)
                {
                }
            }
            return _index;
        }

        /// <summary>
        /// Fetches the flat mode list and folds it into devModes: one CSortedMode per distinct
        /// resolution, each holding a union of colour-depth bits and its distinct scan rates. It
        /// also builds list-wide unions of depths, TV standards and scan rates. All lists are
        /// sorted at the end. Returns the number of driver modes processed.
        /// </summary>
        public UInt32 GetLegacyGraphicsModes(ref CSortedModeList devModes)
        {
            UInt32 _index = 0;
            Utils.CUIDEVICEMODE_WERROR ModeList = new Utils.CUIDEVICEMODE_WERROR();
            // Sorted modes, the depth union and the refresh list are reset before anything is
            // sent, so a failed call leaves them empty.
            devModes.SortedModeList.Clear(); //To remove any garbage
            devModes.u32SupportedBPPs = 0;
            devModes.SupportedRRList.Clear(); // To remove any garbage

            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance && null != devModes)
            {
                try
                {
                    TranslateViewOpModetoCOMOpMode(devModes.OpMode, ref ModeList.dwOperatingMode);
                    ModeList.dwPrimaryDevice = devModes.Views.Devices[0].U32DeviceID;
                    ModeList.dwSecondaryDevice = devModes.Views.Devices[1].U32DeviceID;
                    ModeList.dwThirDevice = devModes.Views.Devices[2].U32DeviceID;
                    ModeList.dwFourthDevice = devModes.Views.Devices[3].U32DeviceID;
                    ModeList.dwFlags = devModes.u32Flags + 1; //This is incremented by one because Essentials has 0 indexed Enum (base index = 0) wherease COM has 1 (base index = 1)

                    // The caller's FixedMode travels with the request in the driver's mode format.
                    devModes.FixedMode.AssignToCOMMode(ref ModeList.FixedMode);
                    
                    Object _ddObj = ModeList;
                    if (DevInstance.GetDeviceData(Utils.QuadViewMode, ref _ddObj))
                    {
                        ModeList = (Utils.CUIDEVICEMODE_WERROR)_ddObj;
                        Boolean IsInterlaced = false;

                        //Now translate the _VidModeList to devModes.VidModeList
                        for (_index = 0; _index < ModeList.VidModeList.vmlNumModes; _index++)
                        {
                            Utils.CUIVIDEO_MODE COMMode = ModeList.VidModeList.vmlModes[_index];
                            
                            // Finds or creates the entry for this resolution, so later modes at
                            // the same resolution merge into it.
                            CSortedMode _currtSortedMode = devModes.FindXYResolution(COMMode.vmHzRes, COMMode.vmVtRes);
                            if (null == _currtSortedMode)
                            {
                                _currtSortedMode = new CSortedMode(COMMode.vmHzRes, COMMode.vmVtRes, 0);
                                devModes.SortedModeList.Add(_currtSortedMode);
                            }
                            // Depth bits accumulate by OR after a right shift by two. Example:
                            // modes at 16 and 32 bpp for 1024x768 contribute 4 and 8, giving 12
                            // for that entry, and u32SupportedBPPs gathers the same bits across
                            // all resolutions.
                            _currtSortedMode.U16PixelDepth |= (ushort)(COMMode.vmPixelDepth >> 2);
                            //((supported BPP >> 2) << 0) or ((supported BPP >> 3 & 0x2 ) << 1)
                            devModes.u32SupportedBPPs |= _currtSortedMode.U16PixelDepth;
                            // The entry keeps only the standard of the last mode seen at its
                            // resolution, while u32SupportedTVStds ORs the standards of all modes.
                            _currtSortedMode.U32SupportedStandard = COMMode.dwSupportedStandard;
                            devModes.u32SupportedTVStds |= COMMode.dwSupportedStandard;
                            // Any positive InterlaceFlag counts as interlaced.
                            IsInterlaced = (COMMode.InterlaceFlag > 0) ? true : false;

                            //Scan Rate
                            List<CScanRate> _currentScanRateList = _currtSortedMode.ScanRateList;
                            // A scan rate is added to the entry only if that refresh-rate and
                            // interlace pair is new for it, and to SupportedRRList only if it is
                            // new list-wide. Example: 60 progressive and 60 interlaced are two
                            // separate rates, while a second 60 progressive is ignored.
                            if (_currentScanRateList.Exists(sRate => sRate.u16RefreshRate == COMMode.vmRefreshRate && sRate.IsInterlaced == IsInterlaced) == false)
                            {
                                CScanRate _currtScanRate = new CScanRate(COMMode.vmRefreshRate, IsInterlaced);
                                _currtSortedMode.ScanRateList.Add(_currtScanRate);
                                List<CScanRate> _currentSupportedRRList = devModes.SupportedRRList;
                                if (_currentSupportedRRList.Exists(sRate => sRate.u16RefreshRate == COMMode.vmRefreshRate && sRate.IsInterlaced == IsInterlaced) == false)
                                {
                                    _currtScanRate = new CScanRate(COMMode.vmRefreshRate, IsInterlaced);
                                    devModes.SupportedRRList.Add(_currtScanRate);
                                }
                            }
                        }
                        // Scan rates are sorted by refresh rate only, and List.Sort is not stable,
                        // so progressive and interlaced entries at the same rate may end up in
                        // either order.
                        foreach (CSortedMode _currMode in devModes.SortedModeList)
                        {
                            _currMode.ScanRateList.Sort((sRate1, sRate2) => (sRate1.u16RefreshRate.CompareTo(sRate2.u16RefreshRate)));
                        }
                        devModes.SupportedRRList.Sort((sRate1, sRate2) => (sRate1.u16RefreshRate.CompareTo(sRate2.u16RefreshRate)));
                        // Resolutions are sorted by width and then height through
                        // CSortedMode.CompareTo.
                        devModes.SortedModeList.Sort((sMode1, sMode2) => (sMode1.CompareTo(sMode2)));
                    }
                }
                catch (Exception e)
                {
                }
            }
            return _index;
        }

        /// <summary>
        /// Quad-view counterpart of the legacy CDeviceModes request. It sends the four device IDs,
        /// the translated operating mode and u32Flags plus one in dwDeviceModeInfo, then appends
        /// one CMode per returned mode. Returns the number of modes copied.
        /// </summary>
        public UInt32 GetQuadViewGraphicModes(ref CDeviceModes QVModeList)
        {
            UInt32 _index = 0;
            Utils.CUI_QUADVIEW_MODE_LIST _VidModeList = new Utils.CUI_QUADVIEW_MODE_LIST();

            //MyConfig Device and Resolution List
            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance && null != QVModeList)
            {
                try
                {
                    TranslateViewOpModetoCOMOpMode(QVModeList.OpMode, ref _VidModeList.dwOpMode);
                    _VidModeList.dwPrimaryDevice = QVModeList.Views.Devices[0].U32DeviceID;
                    _VidModeList.dwSecondaryDevice = QVModeList.Views.Devices[1].U32DeviceID;
                    _VidModeList.dwThirdDevice = QVModeList.Views.Devices[2].U32DeviceID;
                    _VidModeList.dwFourthDevice = QVModeList.Views.Devices[3].U32DeviceID;
                    _VidModeList.dwDeviceModeInfo = QVModeList.u32Flags + 1; /* This is incremented by one because Essentials has 0 indexed Enum (base index = 0) wherease COM has 1 (base index = 1) */
                    QVModeList.VidModeList.Modes.Clear();

                    Object _ddObj = _VidModeList;
                    if (DevInstance.GetDeviceData(Utils.QuadViewMode, ref _ddObj))
                    {
                        _VidModeList = (Utils.CUI_QUADVIEW_MODE_LIST)_ddObj;

                        //Now translate the _VidModeList to devModes.VidModeList
                        for (_index = 0; _index < _VidModeList.VidModeList.vmlNumModes; _index++)
                        {
                            CMode _vidMode = new CMode(_VidModeList.VidModeList.vmlModes[_index]);
                            QVModeList.VidModeList.Modes.Add(_vidMode);
                        }
                    }
                }
                catch (Exception e)
                {
                }
            }
            return _index;
        }

        /// <summary>
        /// Quad-view counterpart of the sorted legacy request, with the same grouping, OR-ing and
        /// sorting; only the request structure and the field carrying the flags differ.
        /// </summary>
        public UInt32 GetQuadViewGraphicModes(ref CSortedModeList QVModeList)
        {
            UInt32 _index = 0;
            Utils.CUI_QUADVIEW_MODE_LIST _VidModeList = new Utils.CUI_QUADVIEW_MODE_LIST();

            //MyConfig Device and Resolution List
            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance && null != QVModeList)
            {
                try
                {
                    TranslateViewOpModetoCOMOpMode(QVModeList.OpMode, ref _VidModeList.dwOpMode);
                    _VidModeList.dwPrimaryDevice = QVModeList.Views.Devices[0].U32DeviceID;
                    _VidModeList.dwSecondaryDevice = QVModeList.Views.Devices[1].U32DeviceID;
                    _VidModeList.dwThirdDevice = QVModeList.Views.Devices[2].U32DeviceID;
                    _VidModeList.dwFourthDevice = QVModeList.Views.Devices[3].U32DeviceID;
                    _VidModeList.dwDeviceModeInfo = QVModeList.u32Flags + 1; /* This is incremented by one because Essentials has 0 indexed Enum (base index = 0) wherease COM has 1 (base index = 1) */
                    QVModeList.SortedModeList.Clear(); //To remove any garbage
                    QVModeList.u32SupportedBPPs = 0;
                    QVModeList.SupportedRRList.Clear(); //To remove any garbage
                    
                    Object _ddObj = _VidModeList;
                    Boolean IsInterlaced = false;
                    if (DevInstance.GetDeviceData(Utils.QuadViewMode, ref _ddObj))
                    {
                        _VidModeList = (Utils.CUI_QUADVIEW_MODE_LIST)_ddObj;
                        //Now translate the _VidModeList to devModes.VidModeList
                        for (_index = 0; _index < _VidModeList.VidModeList.vmlNumModes; _index++)
                        {
                            Utils.CUIVIDEO_MODE COMMode = _VidModeList.VidModeList.vmlModes[_index];
                            CSortedMode _currtSortedMode = QVModeList.FindXYResolution(COMMode.vmHzRes, COMMode.vmVtRes);
                            if (null == _currtSortedMode)
                            {
                                _currtSortedMode = new CSortedMode(COMMode.vmHzRes, COMMode.vmVtRes, 0);
                                QVModeList.SortedModeList.Add(_currtSortedMode);
                            }
                            // Same depth folding as the legacy sorted list: a 32 bpp mode
                            // contributes 8 and a 16 bpp mode contributes 4.
                            _currtSortedMode.U16PixelDepth |= (ushort)(COMMode.vmPixelDepth >> 2);
                            //((supported BPP >> 2) << 0) or ((supported BPP >> 3 & 0x2 ) << 1)
                            QVModeList.u32SupportedBPPs |= _currtSortedMode.U16PixelDepth;
                            _currtSortedMode.U32SupportedStandard = COMMode.dwSupportedStandard;
                            QVModeList.u32SupportedTVStds |= COMMode.dwSupportedStandard;
                            IsInterlaced = (COMMode.InterlaceFlag > 0) ? true : false;

                            //Scan Rate
                            List<CScanRate> _currentScanRateList = _currtSortedMode.ScanRateList;
                            // The same pair rule applies: a refresh-rate and interlace combination
                            // is added once per resolution and once to SupportedRRList.
                            if (_currentScanRateList.Exists(sRate => sRate.u16RefreshRate == COMMode.vmRefreshRate && sRate.IsInterlaced == IsInterlaced) == false)
                            {
                                CScanRate _currtScanRate = new CScanRate(COMMode.vmRefreshRate, IsInterlaced);
                                _currtSortedMode.ScanRateList.Add(_currtScanRate);
                                List<CScanRate> _currentSupportedRRList = QVModeList.SupportedRRList;
                                if (_currentSupportedRRList.Exists(sRate => sRate.u16RefreshRate == COMMode.vmRefreshRate && sRate.IsInterlaced == IsInterlaced) == false)
                                {
                                    _currtScanRate = new CScanRate(COMMode.vmRefreshRate, IsInterlaced);
                                    QVModeList.SupportedRRList.Add(_currtScanRate);
                                }
                            }
                        }
                        foreach (CSortedMode _currMode in QVModeList.SortedModeList)
                        {
                            _currMode.ScanRateList.Sort((sRate1, sRate2) => (sRate1.u16RefreshRate.CompareTo(sRate2.u16RefreshRate)));
                        }
                        QVModeList.SupportedRRList.Sort((sRate1, sRate2) => (sRate1.u16RefreshRate.CompareTo(sRate2.u16RefreshRate)));
                        QVModeList.SortedModeList.Sort((sMode1, sMode2) => (sMode1.CompareTo(sMode2)));
                    }
                }
                catch (Exception e)
                {
                }
            }
            return _index;
        }

        /// <summary>
        /// Reads the current system configuration and fills one DispCfg entry per active device, as
        /// counted by the translated operating mode, so SysConfig.DispCfg must hold at least that
        /// many entries. Positions are copied only for extended desktop and TV parameters only for
        /// TV devices; other fields keep their prior values. An unrecognised operating mode gives
        /// zero devices and still returns true.
        /// </summary>
        public Boolean GetConfiguration(ref CSystemConfig SysConfig)
        {
            Boolean returnValue = false;

            Utils.CUI_SYSTEM_CONFIG _SysCfg = new Utils.CUI_SYSTEM_CONFIG();
            _SysCfg.Init();
            
            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance && null != SysConfig)
            {
                try
                {
                    UInt32 _dispCntr = 0;
                    Object _ddObj = _SysCfg;
                    if (DevInstance.GetDeviceData(Utils.CurSysConfig, ref _ddObj))
                    {
                        _SysCfg = (Utils.CUI_SYSTEM_CONFIG)_ddObj;

                        // The translation must come before the loop, since it supplies both the
                        // loop bound and the view type tested inside.
                        TranslateCOMOpModetoViewOpMode(ref SysConfig.OpMode, _SysCfg.dwOpMode);

                        for (_dispCntr = 0; _dispCntr < SysConfig.OpMode.U16NActiveDevices; _dispCntr++)
                        {
                            SysConfig.DispCfg[_dispCntr].DisplayDev.U32DeviceID = _SysCfg.DispCfg[_dispCntr].dwDisplayDev;
                            // Resolution is converted from the driver's mode format by
                            // AssignFromCOMMode.
                            SysConfig.DispCfg[_dispCntr].Resolution.AssignFromCOMMode(_SysCfg.DispCfg[_dispCntr].Resolution);
                            // Orientation comes from the per-device dwDevRot array, not from the
                            // display entry; CRotation lists its values.
                            SysConfig.DispCfg[_dispCntr].DisplayOrientation.Orientation = _SysCfg.dwDevRot[_dispCntr];
                            if (eViewType.EXTENDED_DESKTOP == SysConfig.OpMode.ViewType)
                            {
                                SysConfig.DispCfg[_dispCntr].Position.IBottom = _SysCfg.DispCfg[_dispCntr].iBottom;
                                SysConfig.DispCfg[_dispCntr].Position.ILeft = _SysCfg.DispCfg[_dispCntr].iLeft;
                                SysConfig.DispCfg[_dispCntr].Position.IRight = _SysCfg.DispCfg[_dispCntr].iRight;
                                SysConfig.DispCfg[_dispCntr].Position.ITop = _SysCfg.DispCfg[_dispCntr].iTop;
                            }

                            // Scaling comes from three per-device arrays indexed by the same
                            // counter as DispCfg.
                            SysConfig.DispCfg[_dispCntr].Scaling.u32AspectOption = _SysCfg.dwDevAspectOption[_dispCntr];
                            SysConfig.DispCfg[_dispCntr].Scaling.u32DevCurrentXX = _SysCfg.dwDevCurrentXX[_dispCntr];
                            SysConfig.DispCfg[_dispCntr].Scaling.u32DevCurrentYY = _SysCfg.dwDevCurrentYY[_dispCntr];

                            if (SysConfig.DispCfg[_dispCntr].DisplayDev.IsTV())
                            {
                                SysConfig.DispCfg[_dispCntr].TVParam.bIsHDTV = _SysCfg.DispCfg[_dispCntr].bIsHDTV;
                                SysConfig.DispCfg[_dispCntr].TVParam.u32AvbStandard = _SysCfg.DispCfg[_dispCntr].dwAvbStandard;
                                SysConfig.DispCfg[_dispCntr].TVParam.u32TvFormat = _SysCfg.DispCfg[_dispCntr].dwTvFormat;
                                SysConfig.DispCfg[_dispCntr].TVParam.u32TvStandard = _SysCfg.DispCfg[_dispCntr].dwTvStandard;
                                SysConfig.DispCfg[_dispCntr].TVParam.u32OverScanX = _SysCfg.DispCfg[_dispCntr].dwOverScanX;
                                SysConfig.DispCfg[_dispCntr].TVParam.u32OverScanY = _SysCfg.DispCfg[_dispCntr].dwOverScanY;
                                SysConfig.DispCfg[_dispCntr].TVParam.u32Flags = _SysCfg.DispCfg[_dispCntr].dwFlags;
                            }
                        }
                        returnValue = true;
                    }
                }
                catch (Exception e)
                {
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Mirror of the CSystemConfig read. It builds the driver's system configuration from
        /// SysConfig for as many devices as the operating mode's active count and writes it with
        /// PutDeviceData. Returns true only when the write call reports success.
        /// </summary>
        public Boolean SetConfiguration(CSystemConfig SysConfig)
        {
            Boolean returnValue = false;

            Utils.CUI_SYSTEM_CONFIG _SysCfg = new Utils.CUI_SYSTEM_CONFIG();
            _SysCfg.Init();

            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance && null != SysConfig)
            {
                try
                {
                    UInt32 _dispCntr = 0;

                    // The device loop below is bounded by SysConfig.OpMode.U16NActiveDevices as
                    // the caller set it, not by anything the translation returns.
                    TranslateViewOpModetoCOMOpMode(SysConfig.OpMode, ref _SysCfg.dwOpMode);

                    for (_dispCntr = 0; _dispCntr < SysConfig.OpMode.U16NActiveDevices; _dispCntr++)
                    {
                        _SysCfg.DispCfg[_dispCntr].dwDisplayDev = SysConfig.DispCfg[_dispCntr].DisplayDev.U32DeviceID;
                        // Resolution is converted into the driver's mode format by
                        // AssignToCOMMode.
                        SysConfig.DispCfg[_dispCntr].Resolution.AssignToCOMMode(ref _SysCfg.DispCfg[_dispCntr].Resolution);
                        _SysCfg.dwDevRot[_dispCntr] = SysConfig.DispCfg[_dispCntr].DisplayOrientation.Orientation;

                        // Positions are sent only for extended desktop; other view types send the
                        // values the initialised structure holds.
                        if (eViewType.EXTENDED_DESKTOP == SysConfig.OpMode.ViewType)
                        {
                            _SysCfg.DispCfg[_dispCntr].iBottom = SysConfig.DispCfg[_dispCntr].Position.IBottom;
                            _SysCfg.DispCfg[_dispCntr].iLeft = SysConfig.DispCfg[_dispCntr].Position.ILeft;
                            _SysCfg.DispCfg[_dispCntr].iRight = SysConfig.DispCfg[_dispCntr].Position.IRight;
                            _SysCfg.DispCfg[_dispCntr].iTop = SysConfig.DispCfg[_dispCntr].Position.ITop;
                        }
                        _SysCfg.dwDevAspectOption[_dispCntr] = SysConfig.DispCfg[_dispCntr].Scaling.u32AspectOption;
                        _SysCfg.dwDevCurrentXX[_dispCntr] = SysConfig.DispCfg[_dispCntr].Scaling.u32DevCurrentXX;
                        _SysCfg.dwDevCurrentYY[_dispCntr] = SysConfig.DispCfg[_dispCntr].Scaling.u32DevCurrentYY;

                        if (SysConfig.DispCfg[_dispCntr].DisplayDev.IsTV())
                        {
                            _SysCfg.DispCfg[_dispCntr].bIsHDTV = SysConfig.DispCfg[_dispCntr].TVParam.bIsHDTV;
                            _SysCfg.DispCfg[_dispCntr].dwAvbStandard = SysConfig.DispCfg[_dispCntr].TVParam.u32AvbStandard;
                            _SysCfg.DispCfg[_dispCntr].dwTvFormat = SysConfig.DispCfg[_dispCntr].TVParam.u32TvFormat;
                            _SysCfg.DispCfg[_dispCntr].dwTvStandard = SysConfig.DispCfg[_dispCntr].TVParam.u32TvStandard;
                            _SysCfg.DispCfg[_dispCntr].dwOverScanX = SysConfig.DispCfg[_dispCntr].TVParam.u32OverScanX;
                            _SysCfg.DispCfg[_dispCntr].dwOverScanY = SysConfig.DispCfg[_dispCntr].TVParam.u32OverScanY;
                            _SysCfg.DispCfg[_dispCntr].dwFlags = SysConfig.DispCfg[_dispCntr].TVParam.u32Flags;
                        }
                    }
                    // These two flags go out with every write, after the per-device data.
                    _SysCfg.bIsInvOptimizationReqd = SysConfig.bIsInvOptimizationReqd;
                    _SysCfg.bOnlyDispSettingsChanged = SysConfig.bOnlyDispSettingsChanged;

                    Object _ddObj = _SysCfg;
                    if (DevInstance.PutDeviceData(Utils.CurSysConfig, ref _ddObj))
                    {
                        _SysCfg = (Utils.CUI_SYSTEM_CONFIG)_ddObj;
                        returnValue = true;
                    }
                }
                catch (Exception e)
                {
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Active detection through the cached DevInstance property and GetDeviceDataWithoutRef,
        /// whose reply is the returned object rather than a by-reference argument. The result is
        /// true once the reply is stored; any exception turns it into false.
        /// </summary>
        public Boolean GetAvailableDevices(ref CDevice DetectedDevs)
        {
            Boolean returnValue = false;
            Utils.CUI_DETECT_DEVICE devList = new Utils.CUI_DETECT_DEVICE();
            devList.dwFlags = Utils.CUI_DETECTDEVICE_DO_ACTIVE_DETECTION;

            if (null != DevInstance && null != DetectedDevs)
            {
                try
                {
                    devList = (Utils.CUI_DETECT_DEVICE)DevInstance.GetDeviceDataWithoutRef(Utils.DetectDevice, devList);
                    DetectedDevs.U32DeviceID = devList.dwAttachedDevices;
                    returnValue = true;
                }
                catch (Exception e)
                {
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Queries the scaling options of one device within a view. The request carries the device,
        /// its current mode, the operating mode, all four device IDs of the view and a flag for the
        /// slot the device occupies. The reply fills the current, supported and preferred aspect
        /// options and the custom X and Y ranges: current, maximum, minimum, default and step.
        /// </summary>
        public Boolean GetAspectRatioSettings(ref CAspectOptions Scaling)
        {
            Boolean returnValue = false;
            Utils.CUI_ASPECT_OPTIONS _scaling = new Utils.CUI_ASPECT_OPTIONS();
            
            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance && null != Scaling)
            {
                try
                {
                    _scaling.u32DeviceID = Scaling.curDevice.U32DeviceID;
                    Scaling.currentMode.AssignToCOMMode(ref _scaling.mode);
                    TranslateViewOpModetoCOMOpMode(Scaling.OpMode, ref _scaling.dwOperatingMode);
                    _scaling.dwPrimaryDevice = Scaling.Views.Devices[0].U32DeviceID;
                    _scaling.dwSecondaryDevice = Scaling.Views.Devices[1].U32DeviceID;
                    _scaling.dwThirdDevice = Scaling.Views.Devices[2].U32DeviceID;
                    _scaling.dwFourthDevice = Scaling.Views.Devices[3].U32DeviceID;
                    _scaling.bIsPrimary = false;
                    _scaling.bIsSecondaryDevice = false;
                    _scaling.bIsThirdDevice = false;
                    _scaling.bIsFourthDevice = false;
                    // u16DeviceIndex 0 to 3 sets exactly one of the four slot flags. Any other
                    // value leaves all four false.
                    switch(Scaling.u16DeviceIndex)
                    {
                        case 0:
                            {
                                _scaling.bIsPrimary = true;
                            }
                            break;
                        case 1:
                            {
                                _scaling.bIsSecondaryDevice = true;
                            }
                            break;
                        case 2:
                            {
                                _scaling.bIsThirdDevice = true;
                            }
                            break;
                        case 3:
                            {
                                _scaling.bIsFourthDevice = true;
                            }
                            break;
                    }

                    Object _ddObj = _scaling;
                    if (DevInstance.GetDeviceData(Utils.DisplayCompensation, ref _ddObj))
                    {
                        _scaling = (Utils.CUI_ASPECT_OPTIONS)_ddObj;
                        Scaling.u32CurrentAspectOption = _scaling.dwCurrentAspectOption;
                        Scaling.u32SupportedAspectOption = _scaling.dwSupportedAspectOption;
                        Scaling.u32PreferredAspectOption = _scaling.dwPreferredAspectOption;
                        Scaling.customScalingX.u32CustomActionCurrent = _scaling.customScalingX.dwCustomActionCurrent;
                        Scaling.customScalingX.u32CustomActionMax = _scaling.customScalingX.dwCustomActionMax;
                        Scaling.customScalingX.u32CustomActionMin = _scaling.customScalingX.dwCustomActionMin;
                        Scaling.customScalingX.u32CustomDefault = _scaling.customScalingX.dwCustomDefault;
                        Scaling.customScalingX.u32CustomStep = _scaling.customScalingX.dwCustomStep;
                        Scaling.customScalingY.u32CustomActionCurrent = _scaling.customScalingY.dwCustomActionCurrent;
                        Scaling.customScalingY.u32CustomActionMax = _scaling.customScalingY.dwCustomActionMax;
                        Scaling.customScalingY.u32CustomActionMin = _scaling.customScalingY.dwCustomActionMin;
                        Scaling.customScalingY.u32CustomDefault = _scaling.customScalingY.dwCustomDefault;
                        Scaling.customScalingY.u32CustomStep = _scaling.customScalingY.dwCustomStep;
                        returnValue = true;
                    }
                }
                catch(Exception e)
                {
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Writes the aspect option of one device, with the request built the same way as in
        /// GetAspectRatioSettings. Returns true when PutDeviceData reports success.
        /// </summary>
        public Boolean SetAspectRatioSettings(CAspectOptions Scaling)
        {
            Boolean returnValue = false;
            Utils.CUI_ASPECT_OPTIONS _scaling = new Utils.CUI_ASPECT_OPTIONS();

            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance && null != Scaling)
            {
                try
                {
                    _scaling.u32DeviceID = Scaling.curDevice.U32DeviceID;
                    Scaling.currentMode.AssignToCOMMode(ref _scaling.mode);
                    TranslateViewOpModetoCOMOpMode(Scaling.OpMode, ref _scaling.dwOperatingMode);
                    _scaling.dwPrimaryDevice = Scaling.Views.Devices[0].U32DeviceID;
                    _scaling.dwSecondaryDevice = Scaling.Views.Devices[1].U32DeviceID;
                    _scaling.dwThirdDevice = Scaling.Views.Devices[2].U32DeviceID;
                    _scaling.dwFourthDevice = Scaling.Views.Devices[3].U32DeviceID;
                    _scaling.bIsPrimary = false;
                    _scaling.bIsSecondaryDevice = false;
                    _scaling.bIsThirdDevice = false;
                    _scaling.bIsFourthDevice = false;
                    switch (Scaling.u16DeviceIndex)
                    {
                        case 0:
                            {
                                _scaling.bIsPrimary = true;
                            }
                            break;
                        case 1:
                            {
                                _scaling.bIsSecondaryDevice = true;
                            }
                            break;
                        case 2:
                            {
                                _scaling.bIsThirdDevice = true;
                            }
                            break;
                        case 3:
                            {
                                _scaling.bIsFourthDevice = true;
                            }
                            break;
                    }
                    // The current and supported options are always sent; the preferred option is
                    // not.
                    _scaling.dwCurrentAspectOption = Scaling.u32CurrentAspectOption;
                    _scaling.dwSupportedAspectOption = Scaling.u32SupportedAspectOption;
                    // Custom scaling goes out only when the current option is the customise
                    // option, and only the current X and Y positions, not their limits or steps.
                    if ((uint)(Utils.CUI_DISPLAY_COMPENSATION_ASPECT_RATIO.CUI_DISPLAY_COMPENSATION_ASPECT_RATIO_CUSTOMIZE) == _scaling.dwCurrentAspectOption)
                    {
                        _scaling.customScalingX.dwCustomActionCurrent = Scaling.customScalingX.u32CustomActionCurrent;
                        _scaling.customScalingY.dwCustomActionCurrent = Scaling.customScalingY.u32CustomActionCurrent;                       
                    }
                    Object _ddObj = _scaling;
                    if (DevInstance.PutDeviceData(Utils.DisplayCompensation, ref _ddObj))
                    {
                       returnValue = true;
                    }
                }
                catch (Exception e)
                {
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Reads device details through the cached DevInstance property, sending only the device
        /// ID. The native mode's interlace flag becomes true for any positive InterlaceFlag.
        /// Returns true unless an exception occurs, because GetDeviceDataWithoutRef reports no
        /// success value.
        /// </summary>
        public Boolean GetDisplayDeviceInfo(ref CDeviceInfo DevInfo)
        {
            Boolean returnValue = false;
            Utils.CUI_DEVICE_INFO _deviceInfo = new Utils.CUI_DEVICE_INFO();

            if (null != DevInstance && null != DevInfo)
            {
                try
                {
                    _deviceInfo.dwDeviceID = DevInfo.DisplayDev.U32DeviceID;
                    _deviceInfo = (Utils.CUI_DEVICE_INFO)DevInstance.GetDeviceDataWithoutRef(Utils.DeviceInfo, _deviceInfo);

                    DevInfo.bIsAudioSupportedDevice = _deviceInfo.bIsAudioSupportedDevice;
                    DevInfo.bIsCEDevice = _deviceInfo.bIsCEDevice;
                    DevInfo.bIsDisplayLinkDevice = _deviceInfo.bIsDisplayLinkDevice;
                    DevInfo.bIsDPDevice = _deviceInfo.bIsDPDevice;
                    DevInfo.bIsHDMIDevice = _deviceInfo.bIsHDMIDevice;
                    DevInfo.bIsXVYCCSupportedDevice = _deviceInfo.bIsXVYCCSupportedDevice;
                    DevInfo.NativeMode.U16HzRes = _deviceInfo.NativeMode.vmHzRes;
                    DevInfo.NativeMode.U16VtRes = _deviceInfo.NativeMode.vmVtRes;
                    DevInfo.NativeMode.U16RefreshRate = _deviceInfo.NativeMode.vmRefreshRate;
                    DevInfo.NativeMode.U16PixelDepth = _deviceInfo.NativeMode.vmPixelDepth;
                    DevInfo.NativeMode.BInterlaceFlag = ((_deviceInfo.NativeMode.InterlaceFlag > 0) ? true : false);
                    DevInfo.NativeMode.U32SupportedStandard = _deviceInfo.NativeMode.dwSupportedStandard;
                    DevInfo.NativeMode.U32PreferredStandard = _deviceInfo.NativeMode.dwPreferredStandard;
                    returnValue = true;
                }
                catch (Exception e)
                {
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the supported, attached and active connector values and device info for one
        /// device. ConnectorInfo is unchanged when the call fails.
        /// </summary>
        public Boolean GetConnectorInfo(ref CConnectorInfo ConnectorInfo)
        {
            Boolean returnValue = false;
            Utils.CUI_CONNECTOR_INFO _connectorInfo = new Utils.CUI_CONNECTOR_INFO();

            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance && null != ConnectorInfo)
            {
                try
                {
                    _connectorInfo.dwDeviceID = ConnectorInfo.DisplayDev.U32DeviceID;
                    Object _ddObj = _connectorInfo;
                    if (DevInstance.GetDeviceData(Utils.ConnectorInfo, ref _ddObj))
                    {
                        _connectorInfo = (Utils.CUI_CONNECTOR_INFO)_ddObj;
                        ConnectorInfo.u32ActiveConnector = _connectorInfo.dwActiveConnector;
                        ConnectorInfo.u32AttachedConnector = _connectorInfo.dwAttachedConnector;
                        ConnectorInfo.u32DeviceInfo = _connectorInfo.dwDeviceInfo;
                        ConnectorInfo.u32SupportedConnector = _connectorInfo.dwSupportedConnector;
                        returnValue = true;
                    }
                }
                catch (Exception e)
                {
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Adds a custom mode for a device, sending the basic or the advanced timing block
        /// according to U32Flag; any other flag value sends neither block. On success U32Flag is
        /// overwritten with the driver's extended error code, and on a failed call it becomes 1. An
        /// exception leaves U32Flag as it was and returns false.
        /// </summary>
        public Boolean AddCustomMode(ref CCustomModeInfo ModeInfo)
        {
            Boolean returnValue = false;
            Utils.CUI_ADD_CUSTOM_MODE _modeInfo = new Utils.CUI_ADD_CUSTOM_MODE();

            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance && null != ModeInfo)
            {
                try
                {
                    _modeInfo.dwDeviceID = ModeInfo.DisplayDev.U32DeviceID;
                    _modeInfo.dwFlag = ModeInfo.U32Flag;
                    _modeInfo.bForceModeAddition = ModeInfo.BForceModeAddition;
                    
                    switch (ModeInfo.U32Flag)
                    {
                        case Utils.CUI_FLAG_BASIC_MODE:
                            {
                                _modeInfo.BasicMode.dwHActive = ModeInfo.BasicMode.U32HActive;
                                _modeInfo.BasicMode.dwVActive = ModeInfo.BasicMode.U32VActive;
                                _modeInfo.BasicMode.dwRR = ModeInfo.BasicMode.U32RR;
                                _modeInfo.BasicMode.dwColor = ModeInfo.BasicMode.U32Color;
                                _modeInfo.BasicMode.bScanType = ModeInfo.BasicMode.BScanType;
                                _modeInfo.BasicMode.dwTimingAlgo = ModeInfo.BasicMode.U32TimingAlgo;
                                // Underscan is scaled by 1.5 and rounded by Convert.ToUInt32,
                                // which rounds halves to even: 10 becomes 15, 3 becomes 4 (4.5
                                // rounds down) and 5 becomes 8 (7.5 rounds up).
                                _modeInfo.BasicMode.dwUnderscan = Convert.ToUInt32(ModeInfo.BasicMode.U32Underscan * 1.50);
                            }
                            break;
                        case Utils.CUI_FLAG_ADV_MODE:
                            {
                                _modeInfo.AdvMode.bHSyncPolarity = ModeInfo.AdvMode.BHSyncPolarity;
                                _modeInfo.AdvMode.bScanType = ModeInfo.AdvMode.BScanType;
                                _modeInfo.AdvMode.bVSyncPolarity = ModeInfo.AdvMode.BVSyncPolarity;
                                _modeInfo.AdvMode.dwColor = ModeInfo.AdvMode.U32Color;
                                _modeInfo.AdvMode.dwHActive = ModeInfo.AdvMode.U32HActive;
                                _modeInfo.AdvMode.dwHBackPorch = ModeInfo.AdvMode.U32HBackPorch;
                                _modeInfo.AdvMode.dwHFrontPorch = ModeInfo.AdvMode.U32HFrontPorch;
                                _modeInfo.AdvMode.dwHSyncWidth = ModeInfo.AdvMode.U32HSyncWidth;
                                _modeInfo.AdvMode.dwVActive = ModeInfo.AdvMode.U32VActive;
                                _modeInfo.AdvMode.dwVBackPorch = ModeInfo.AdvMode.U32VBackPorch;
                                _modeInfo.AdvMode.dwVFrontPorch = ModeInfo.AdvMode.U32VFrontPorch;
                                // The scan rate travels in hundredths and is rounded to the
                                // nearest integer: 59.94 becomes 5994. GetCustomModeTiming divides
                                // by 100.0 to reverse it.
                                _modeInfo.AdvMode.dwVScanRate = Convert.ToUInt32(ModeInfo.AdvMode.DVScanRate * 100);
                                _modeInfo.AdvMode.dwVSyncWidth = ModeInfo.AdvMode.U32VSyncWidth;
                            }
                            break;
                    }
                    
                    Object _ddObj = _modeInfo;
                    if (DevInstance.PutDeviceData(Utils.AddCustomModes, ref _ddObj))
                    {
                        _modeInfo = (Utils.CUI_ADD_CUSTOM_MODE)_ddObj;
                        // The caller reads the outcome from U32Flag after the call, since the
                        // Boolean only reports that the write went through.
                        ModeInfo.U32Flag = (uint)_modeInfo.ErrorInfo.ExtendedError;
                        returnValue = true;
                    }
                    else
                    {
                        ModeInfo.U32Flag = 1; //Set the unhandled reaon.
                    }
                }
                catch (Exception e)
                {
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Appends the device's custom modes to ModeList.Modelist without clearing it, one
        /// CBasicCustomMode per entry up to dwTotalModes, and returns the number appended. The
        /// request is prepared by Init before the device ID and flag are set.
        /// </summary>
        public UInt32 GetCustomModes(ref CCustomModeList ModeList)
        {
            UInt32 _index = 0;
            Utils.CUI_CUSTOM_MODE_LIST _modeInfo = new Utils.CUI_CUSTOM_MODE_LIST();
            _modeInfo.Init();

            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance && null != ModeList)
            {
                try
                {
                    _modeInfo.dwDeviceID = ModeList.DisplayDev.U32DeviceID;
                    _modeInfo.dwFlag = ModeList.U32Flag;
                    Object _ddObj = _modeInfo;
                    if (DevInstance.GetDeviceData(Utils.CustomModeList, ref _ddObj))
                    {
                        _modeInfo = (Utils.CUI_CUSTOM_MODE_LIST)_ddObj;
                        for (_index = 0; _index < _modeInfo.dwTotalModes; _index++)
                        {
                            CBasicCustomMode _customMode = new CBasicCustomMode(_modeInfo.Modelist[_index]);
                            ModeList.Modelist.Add(_customMode);
                        }
                    }
                }
                catch (Exception e)
                {
                }
            }
            return _index;
        }

        /// <summary>
        /// Asks the driver to derive advanced timing from a basic description (active size,
        /// refresh, colour and scan type) and copies the full advanced block back. The scan rate is
        /// converted from hundredths to a double, so 5994 becomes 59.94.
        /// </summary>
        public Boolean GetCustomModeTiming(ref CCustomModeTiming TimingInfo)
        {
            Boolean _result = false;
            Utils.CUI_CUSTOM_MODE_TIMING _timingInfo = new Utils.CUI_CUSTOM_MODE_TIMING();
            
            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance && null != TimingInfo)
            {
                try
                {
                    _timingInfo.dwDeviceID = TimingInfo.DisplayDev.U32DeviceID;
                    _timingInfo.dwFlag = TimingInfo.U32Flag;
                    _timingInfo.BasicMode.dwHActive = TimingInfo.BasicMode.U32HActive;
                    _timingInfo.BasicMode.dwVActive = TimingInfo.BasicMode.U32VActive;
                    _timingInfo.BasicMode.dwRR = TimingInfo.BasicMode.U32RR;
                    _timingInfo.BasicMode.dwColor = TimingInfo.BasicMode.U32Color;
                    _timingInfo.BasicMode.bScanType = TimingInfo.BasicMode.BScanType;
                    
                    Object _ddObj = _timingInfo;
                    if (DevInstance.GetDeviceData(Utils.CustomModeTiming, ref _ddObj))
                    {
                        _timingInfo = (Utils.CUI_CUSTOM_MODE_TIMING)_ddObj;
                        TimingInfo.AdvMode.BHSyncPolarity = _timingInfo.AdvMode.bHSyncPolarity; 
                        TimingInfo.AdvMode.BScanType = _timingInfo.AdvMode.bScanType;
                        TimingInfo.AdvMode.BVSyncPolarity = _timingInfo.AdvMode.bVSyncPolarity; 
                        TimingInfo.AdvMode.U32Color = _timingInfo.AdvMode.dwColor; 
                        TimingInfo.AdvMode.U32HActive = _timingInfo.AdvMode.dwHActive; 
                        TimingInfo.AdvMode.U32HBackPorch = _timingInfo.AdvMode.dwHBackPorch;
                        TimingInfo.AdvMode.U32HFrontPorch = _timingInfo.AdvMode.dwHFrontPorch; 
                        TimingInfo.AdvMode.U32HSyncWidth = _timingInfo.AdvMode.dwHSyncWidth; 
                        TimingInfo.AdvMode.U32VActive = _timingInfo.AdvMode.dwVActive; 
                        TimingInfo.AdvMode.U32VBackPorch = _timingInfo.AdvMode.dwVBackPorch; 
                        TimingInfo.AdvMode.U32VFrontPorch = _timingInfo.AdvMode.dwVFrontPorch; 
                        TimingInfo.AdvMode.DVScanRate = _timingInfo.AdvMode.dwVScanRate / 100.0; 
                        TimingInfo.AdvMode.U32VSyncWidth = _timingInfo.AdvMode.dwVSyncWidth; 
                        _result = true;
                    }
                }
                catch (Exception e)
                {
                }
            }
            return _result;
        }

        /// <summary>
        /// Writes the caller's custom-mode list to the driver through the CustomModeList
        /// identifier. Each entry is copied into the array prepared by Init, and dwTotalModes is
        /// set to the count. A list longer than that array throws inside the loop, which is caught
        /// and reported as false; an empty list sends a request with zero modes.
        /// </summary>
        public Boolean RemoveCustomModes(ref CCustomModeList ModeList)
        {
            Boolean _result = false;
            int _index = 0;
            Utils.CUI_CUSTOM_MODE_LIST _customModeList = new Utils.CUI_CUSTOM_MODE_LIST();
            _customModeList.Init();

            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance && null != ModeList)
            {
                try
                {
                    _customModeList.dwDeviceID = ModeList.DisplayDev.U32DeviceID;
                    _customModeList.dwFlag = ModeList.U32Flag;
                    for (_index = 0; _index < ModeList.Modelist.Count; _index++)
                    {
                        ModeList.Modelist[_index].CopyToCOMMode(ref _customModeList.Modelist[_index]);
                    }
                    // After the loop _index equals the list count, which becomes dwTotalModes.
                    _customModeList.dwTotalModes = (UInt32)_index;
                    
                    Object _ddObj = _customModeList;
                    if (DevInstance.PutDeviceData(Utils.CustomModeList, ref _ddObj))
                    {
                        _result = true;
                    }
                }
                catch (Exception e)
                {
                }
            }
            return _result;
        }

        /// <summary>
        /// Reads S3D capabilities for a device and appends one CS3DModeCaps per reported mode,
        /// bounded by both CUI_MAX_S3D_MODES and ulNumEntries. S3DModelist is appended to, not
        /// cleared.
        /// </summary>
        public Boolean GetS3DCaps(ref CS3DCaps S3DCaps)
        {
            Boolean _result = false;
            int _index = 0;
            Utils.CUI_S3D_CAPS _S3DCapsinfo = new Utils.CUI_S3D_CAPS();

            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance && null != S3DCaps)
            {
                try
                {
                    _S3DCapsinfo.dwDeviceUID = S3DCaps.DisplayDev.U32DeviceID;

                    Object _ddObj = _S3DCapsinfo;
                    if (DevInstance.GetDeviceData(Utils.S3DGetCaps, ref _ddObj))
                    {
                        _S3DCapsinfo = (Utils.CUI_S3D_CAPS)_ddObj;

                        S3DCaps.BSupportsS3DLRFrames = _S3DCapsinfo.bSupportsS3DLRFrames;
                        // The double bound keeps the loop inside the fixed per-mode array even if
                        // ulNumEntries reports more entries than it holds.
                        for (_index = 0; (_index < Utils.CUI_MAX_S3D_MODES) && (_index < _S3DCapsinfo.ulNumEntries); _index++)
                        {
                            CS3DModeCaps _objs3dModeCaps = new CS3DModeCaps();
                            _objs3dModeCaps.U32ResWidth = _S3DCapsinfo.S3DCapsPerMode[_index].ulResWidth;
                            _objs3dModeCaps.U32ResHeight = _S3DCapsinfo.S3DCapsPerMode[_index].ulResHeight;
                            _objs3dModeCaps.U32RefreshRate = _S3DCapsinfo.S3DCapsPerMode[_index].ulRefreshRate;
                            _objs3dModeCaps.IsInterlaced = _S3DCapsinfo.S3DCapsPerMode[_index].bInterlaced;
                            _objs3dModeCaps.U32GFXS3DFormats = _S3DCapsinfo.S3DCapsPerMode[_index].dwGFXS3DFormats;
                            _objs3dModeCaps.U32MonitorS3DFormats = _S3DCapsinfo.S3DCapsPerMode[_index].dwMonitorS3DFormats;
                            _objs3dModeCaps.ByBPP = _S3DCapsinfo.S3DCapsPerMode[_index].ucBPP;

                            S3DCaps.S3DModelist.Add(_objs3dModeCaps);   
                        }
                        // The result is BSupportsS3DLRFrames, not the call's success, so modes can
                        // be appended while the method returns false.
                        _result = S3DCaps.BSupportsS3DLRFrames;
                    }
                }
                catch (Exception e)
                {
                }
            }
            return _result;
        }

        /// <summary>
        /// Public wrapper that translates starting from 0, so a null OpMode or an unmapped view
        /// type or device count returns 0.
        /// </summary>
        public UInt32 GetConvertedCOMOpMode(COperatingMode OpMode)
        {
            UInt32 _result = 0;
            TranslateViewOpModetoCOMOpMode(OpMode, ref _result);
            return _result;
        }

        /// <summary>
        /// Public wrapper returning a new COperatingMode; an unknown constant gives UNKNOWN with
        /// zero devices.
        /// </summary>
        public COperatingMode GetConvertedUIOpMode(UInt32 comOPMode)
        {
            COperatingMode _OpMode = new COperatingMode();
            TranslateCOMOpModetoViewOpMode(ref _OpMode, comOPMode);
            return _OpMode;
        }

        /// <summary>
        /// Reads the AVI infoframe settings of one device, with the request prepared by Init. The
        /// settings are copied only when the call succeeds and ErrorInfo.ErrorOccured is 0, but the
        /// return value is the call's result alone, so true can come back with hdmiInfo unchanged.
        /// </summary>
        public Boolean GetHDMIInfo(ref CHDMIInfo hdmiInfo)
        {
            Boolean _result = false;

            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance && null != hdmiInfo)
            {
                Utils.CUI_AVI_INFOFRAME _AVIFrame = new Utils.CUI_AVI_INFOFRAME();
                _AVIFrame.Init();
                _AVIFrame.dwDeviceID = hdmiInfo.uiDeviceID;
                Object _ddObj = _AVIFrame;
               // The reply is unboxed whatever the call returned, and the error check below reads
               // whatever the box then holds.
               _result = DevInstance.GetDeviceData(Utils.AVIFrameInfo, ref _ddObj);
               _AVIFrame = (Utils.CUI_AVI_INFOFRAME)_ddObj;
                if (_result && (_AVIFrame.ErrorInfo.ErrorOccured == 0))
                {
                    hdmiInfo.uiDeviceID = _AVIFrame.dwDeviceID;
                    hdmiInfo.bITContent = _AVIFrame.bITContent;
                    hdmiInfo.uiQRange = _AVIFrame.dwQuantRange;
                    hdmiInfo.uiPAR = _AVIFrame.dwAspectRatio;
                    hdmiInfo.uiFlags = _AVIFrame.dwFlags;
                }
            }
            return _result;
        }

        /// <summary>
        /// Writes the AVI infoframe settings of one device from hdmiInfo. The result is the driver
        /// call's result.
        /// </summary>
        public Boolean SetHDMIInfo(ref CHDMIInfo hdmiInfo)
        {
            Boolean _result = false;

            IgfxDev DevInstance = IgfxDev.GetDevInstance();
            if (null != DevInstance && null != hdmiInfo)
            {
                Utils.CUI_AVI_INFOFRAME _AVIFrame = new Utils.CUI_AVI_INFOFRAME();
                _AVIFrame.dwDeviceID = hdmiInfo.uiDeviceID;
                _AVIFrame.dwQuantRange = hdmiInfo.uiQRange;
                _AVIFrame.bITContent = hdmiInfo.bITContent;
                _AVIFrame.dwAspectRatio = hdmiInfo.uiPAR;
                _AVIFrame.dwFlags = hdmiInfo.uiFlags;

                // A zero uiFlags skips the driver call entirely and returns false, so only a
                // nonzero value sends anything.
                if (0 < _AVIFrame.dwFlags)
                {
                    Object _ddObj = _AVIFrame;
                    _result = DevInstance.PutDeviceData(Utils.AVIFrameInfo, ref _ddObj);
                }

            }
            return _result;
        }

        #region Helper_class
        /// <summary>
        /// Pairs an operating mode with a CView of devices; both are allocated so neither is null.
        /// </summary>
        public class CConfig
        {
            public COperatingMode OpMode = new COperatingMode();
            public CView ConfigElements = new CView();

            public void Clear()
            {
            }
        }

        public class CRotation
        {
            private UInt32 orientation;
            // 0: ROT_0
            // 4: ROT_270
            // 2: ROT_180
            // 1: ROT_90
            public uint Orientation
            {
                set { orientation = value; }
                get { return orientation; }
            }

            /// <summary>
            /// True for the 0 and 180 rotation constants. A value outside the four rotation
            /// constants makes both IsLandscape and IsPortrait false.
            /// </summary>
            public bool IsLandscape()
            {
                bool _result = false;
                if ((Utils.CUI_ROTATION_0 == orientation) || (Utils.CUI_ROTATION_180 == orientation))
                {
                    _result = true;
                } 
                return _result;
            }

            /// <summary>
            /// True for the 90 and 270 rotation constants, the complement of IsLandscape within the
            /// four known values.
            /// </summary>
            public bool IsPortrait()
            {
                bool _result = false;
                if ((Utils.CUI_ROTATION_90 == orientation) || (Utils.CUI_ROTATION_270 == orientation))
                {
                    _result = true;;
                }
                return _result;
            }
        }

        public class CTVModeParams
        {
            public bool bIsHDTV;
            public uint u32TvStandard;
            public uint u32TvFormat;
            public uint u32Flags;
            public uint u32AvbStandard;
            public uint u32OverScanX;
            public uint u32OverScanY;

            /// <summary>
            /// Treats two parameter sets as equal when the standard and both overscan values match;
            /// the HDTV flag, format, flags and AVB standard are ignored. Example: the same
            /// standard and overscan with different formats compares equal. A null argument throws.
            /// </summary>
            public bool Compare(CTVModeParams ComparisonData)
            {
                Boolean bComparisonResult = true;
                if ( (ComparisonData.u32TvStandard != u32TvStandard)
                    || (ComparisonData.u32OverScanX != u32OverScanX)
                    || (ComparisonData.u32OverScanY != u32OverScanY)
                    )
                {
                    bComparisonResult = false;
                }
                return bComparisonResult;
            }
        }

        /// <summary>
        /// Input and output system configurations plus flags for a validate-or-advise request; both
        /// configurations are allocated up front, so neither is null.
        /// </summary>
        public class CValidateAdviceCfgMode
        {
            public Boolean bIsCfgOnly;
            public UInt32 u32Flags;

            public CSystemConfig InSysConfig = new CSystemConfig();
            public CSystemConfig OutSysConfig = new CSystemConfig();
        }

        public class CBasicSystemConfig
        {
            public COperatingMode OpMode = new COperatingMode();
            /// <summary>
            /// Every one of the MAX_ACTIVE_DISPLAYS slots is filled in the constructor, so indexes
            /// 0 to 3 are non-null after construction.
            /// </summary>
            public CBasicDspConfig[] BasicDispCfg = new CBasicDspConfig[MAX_ACTIVE_DISPLAYS];
            public CBasicSystemConfig()
            {
                for (uint index = 0; index < MAX_ACTIVE_DISPLAYS; index++)
                {
                    BasicDispCfg[index] = new CBasicDspConfig();
                }
            }
        }

        public class CModeList //To be used for quadview.
        {
            public List<CMode> Modes = new List<CMode>();

            /// <summary>
            /// Linear search returning true at the first mode for which CMode.Compare holds; a null
            /// argument returns false without searching.
            /// </summary>
            Boolean IsValidMode(CMode CheckMode)
            {
                if (null == CheckMode)
                {
                    return false;
                }
                Boolean IsValid = false;
                foreach (CMode currMode in this.Modes)
                {
                    if (CheckMode.Compare(currMode))
                    {
                        IsValid = true;
                        break;
                    }
                }
                return IsValid;
            }
        }

        public class CEdidModeList //Mode list from COM for device. The scan types will be same for a target in same compensation.
        {
            public List<CEdidMode> Modes = new List<CEdidMode>();

            /// <summary>
            /// Same search as CModeList.IsValidMode, using CEdidMode.Compare.
            /// </summary>
            Boolean IsValidMode(CEdidMode CheckMode)
            {
                if (null == CheckMode)
                {
                    return false;
                }
                Boolean IsValid = false;
                foreach (CEdidMode currMode in this.Modes)
                {
                    if (CheckMode.Compare(currMode))
                    {
                        IsValid = true;
                        break;
                    }
                }
                return IsValid;
            }
        }

        public class CScanRate //User displayed format of scan rates. Composed of refresh rate and scan type as interlace/progressive
        {
            public UInt16 u16RefreshRate;
            public Boolean IsInterlaced;
            public CScanRate() { }

            public CScanRate(UInt16 u16RR)
            {
                u16RefreshRate = u16RR;
                // Without an explicit scan type the rate is taken as progressive.
                IsInterlaced = false;
            }

            public CScanRate(UInt16 u16RR, Boolean bInterlaced)
            {
                u16RefreshRate = u16RR;
                IsInterlaced = bInterlaced;
            }

            public void Clear()
            {
                u16RefreshRate = 0;
                IsInterlaced = false;
            }
            //Static globalization strings
            static String _RRFormatString = String.Empty;
            /// <summary>
            /// The three format strings are static, so setting them affects ToString on every
            /// CScanRate.
            /// </summary>
            static String _InterFormatString = String.Empty;
            static String _ProgrFormatString = String.Empty;
            public static String RRFormatString { get { return _RRFormatString; } set { _RRFormatString = value; } }
            public static String InterFormatString { get { return _InterFormatString; } set { _InterFormatString = value; } }
            public static String ProgrFormatString { get { return _ProgrFormatString; } set { _ProgrFormatString = value; } }

            /// <summary>
            /// With no refresh-rate format set, the rate prints as a bare number, such as 60.
            /// Otherwise the format receives the rate as {0} and the interlaced or progressive
            /// label as {1}. For example, with a format of "{0}{1}" and an interlaced label of "i",
            /// 60 interlaced prints 60i.
            /// </summary>
            public override String ToString()
            {
                String _string = "";
                UInt16 _RR = 0;

                _RR = this.u16RefreshRate;
                if (String.Empty != _RRFormatString)
                {
                    String _logo = "";
                    if (IsInterlaced)
                    {
                        _logo = _InterFormatString;
                    }
                    else
                    {
                        _logo = _ProgrFormatString;
                    }
                    _string = String.Format(_RRFormatString, _RR, _logo);
                }
                else
                {
                    _string = _RR.ToString();
                }
                return _string;
            }
        }

        public class CSortedMode //Resolution settings (HzRes*VtRes) with list of supported scan settings for given nonscan related settings
        {
            private UInt16 u16HzRes;
            private UInt16 u16VtRes;
            private UInt16 u16PixelDepth;
            private UInt32 u32SupportedStandard;
            private UInt32 u32PreferredStandard;
            private UInt16 u16InterlaceFlag;
            public List<CScanRate> ScanRateList = new List<CScanRate>();

            public CSortedMode() { }

            public CSortedMode(UInt16 u16HzResolution, UInt16 u16VtResolution, UInt16 u16BPP)
            {
                this.U16HzRes = u16HzResolution;
                this.U16VtRes = u16VtResolution;
                this.U16PixelDepth = u16BPP;
            }

            public UInt16 U16HzRes { get { return u16HzRes; } set { u16HzRes = value; } }
            public UInt16 U16VtRes { get { return u16VtRes; } set { u16VtRes = value; } }
            public UInt16 U16PixelDepth { get { return u16PixelDepth; } set { u16PixelDepth = value; } }
            public UInt32 U32SupportedStandard { get { return u32SupportedStandard; } set { u32SupportedStandard = value; } }
            public UInt32 U32PreferredStandard { get { return u32PreferredStandard; } set { u32PreferredStandard = value; } }
            public UInt16 U16InterlaceFlag { get { return u16InterlaceFlag; } set { u16InterlaceFlag = value; } }

            public void Clear()
            {
                this.U16HzRes = 0;
                this.U16VtRes = 0;
                this.U16PixelDepth = 0;
                this.U32SupportedStandard = 0;
                this.U32PreferredStandard = 0;
                this.U16InterlaceFlag = 0;
                this.ScanRateList.Clear();
            }

            /// <summary>
            /// Orders by width, then by height; a null target compares equal. Example: 1024x768
            /// sorts before 1280x720 because the widths differ, and 1280x720 before 1280x1024 by
            /// height.
            /// </summary>
            public int CompareTo(CSortedMode TargetMode)
            {
                int retVal = 0;
                if (null == TargetMode)
                {
                    return retVal;
                }
                if (this.U16HzRes == TargetMode.U16HzRes)
                {
                    retVal = this.U16VtRes.CompareTo(TargetMode.U16VtRes);
                }
                else
                {
                    retVal = this.U16HzRes.CompareTo(TargetMode.U16HzRes);
                }
                return retVal;
            }

            /// <summary>
            /// Returns the position of the first matching rate, or -1 when none matches.
            /// Progressive lookups need an exact refresh match. Interlaced lookups compare halves
            /// with integer division, so 59 matches 58 and 60 matches 61, but 59 does not match 60.
            /// </summary>
            public int FindScanRateIndex(UInt16 U16InputRR, Boolean bIsInterlaced)
            {
                int index = -1;
                int cnt = 0;
                try
                {
                    foreach (CScanRate CurrScanType in ScanRateList)
                    {
                        if (bIsInterlaced)
                        {
                            if (((CurrScanType.u16RefreshRate / 2) == (U16InputRR / 2)) && (CurrScanType.IsInterlaced == bIsInterlaced))
                            {
                                index = cnt;
                                break;
                            }
                        }
                        else if ((CurrScanType.u16RefreshRate == U16InputRR) && (CurrScanType.IsInterlaced == bIsInterlaced))
                        {
                            index = cnt;
                            break;
                        }
                        cnt++;
                    }
                }
                catch (Exception e)
                {
                }
                return index;
            }
        }

        public class CSortedModeList
        {
            public UInt32 u32SupportedBPPs;
            public UInt32 u32SupportedTVStds;
            public UInt32 u32Flags;
            public COperatingMode OpMode = new COperatingMode();
            public CView Views = new CView();
            public CMode FixedMode = new CMode();
            public List<CSortedMode> SortedModeList = new List<CSortedMode>();
            public List<CScanRate> SupportedRRList = new List<CScanRate>(); //To maintain the list of supported Refresh Rates for the mode list.

            /// <summary>
            /// Returns the first entry with exactly this width and height, or null. The sorted
            /// mode-list methods use it to merge modes of the same resolution.
            /// </summary>
            public CSortedMode FindXYResolution(UInt16 XRes, UInt16 Yres)
            {
                CSortedMode currentSortedMode = null;
                try
                {
                    foreach (CSortedMode sortMode in SortedModeList)
                    {
                        if ((XRes == sortMode.U16HzRes) && (Yres == sortMode.U16VtRes))
                        {
                            currentSortedMode = sortMode;
                            break;
                        }
                    }
                }
                catch(Exception e)
                {
                }
                return currentSortedMode;
            }

            /// <summary>
            /// Also accepts the swapped pair, so asking for 768x1024 finds a 1024x768 entry.
            /// Entries are checked in list order, and the first one matching either way wins, even
            /// if an exact match comes later.
            /// </summary>
            public int FindXYResolutionIndex(UInt16 XRes, UInt16 Yres)
            {
                int index = -1;
                int cnt = 0;
                try
                {
                    foreach (CSortedMode sortMode in SortedModeList)
                    {
                        if ((XRes == sortMode.U16HzRes) && (Yres == sortMode.U16VtRes))
                        {
                            index = cnt;
                            break;
                        }
                        else if ((Yres == sortMode.U16HzRes) && (XRes == sortMode.U16VtRes))
                        {
                            index = cnt;
                            break;
                        }
                        cnt++;
                    }
                }
                catch (Exception e)
                {
                }
                return index;
            }
        }

        /// <summary>
        /// Request and result container for the flat mode queries: operating mode, view, flags and
        /// fixed mode go in, and VidModeList comes out.
        /// </summary>
        public class CDeviceModes
        {
            public UInt32 u32Flags;
            public COperatingMode OpMode = new COperatingMode();
            public CView Views = new CView();
            public CMode FixedMode = new CMode();
            public CModeList VidModeList = new CModeList();
        }

        public class CCustomScaling
        {
            public UInt32 u32CustomActionMax;
            public UInt32 u32CustomActionMin;
            public UInt32 u32CustomActionCurrent;
            public UInt32 u32CustomStep;
            public UInt32 u32CustomDefault;

            public void Clear()
            {
                u32CustomActionMax = 0;
                u32CustomActionMin = 0;
                u32CustomActionCurrent = 0;
                u32CustomStep = 0;
                u32CustomDefault = 0;
            }

            /// <summary>
            /// Copies all five values; a null source leaves this object unchanged.
            /// </summary>
            public void Assign(CCustomScaling SourceData)
            {
                if (null == SourceData)
                {
                    return;
                }
                u32CustomActionMax = SourceData.u32CustomActionMax;
                u32CustomActionMin = SourceData.u32CustomActionMin;
                u32CustomActionCurrent = SourceData.u32CustomActionCurrent;
                u32CustomStep = SourceData.u32CustomStep;
                u32CustomDefault = SourceData.u32CustomDefault;
            }
        }

        public class CConnectorInfo
        {
            public UInt32 u32SupportedConnector;
            public UInt32 u32AttachedConnector;
            public UInt32 u32ActiveConnector;
            public UInt32 u32DeviceInfo;
            public CDevice DisplayDev = new CDevice();
        }

        /// <summary>
        /// U32Flag selects the basic or advanced block on input and carries the result code after
        /// AddCustomMode.
        /// </summary>
        public class CCustomModeInfo
        {
            private UInt32 u32Flag;
            public UInt32 U32Flag { get { return u32Flag; } set { u32Flag = value; } }
            private Boolean bForceModeAddition;
            public Boolean BForceModeAddition { get { return bForceModeAddition; } set { bForceModeAddition = value; } }
            public CDevice DisplayDev = new CDevice();
            public CBasicCustomMode BasicMode = new CBasicCustomMode();
            public CAdvCustomMode AdvMode = new CAdvCustomMode();
        }

        public class CCustomModeList
        {
            private UInt32 u32Flag;
            public UInt32 U32Flag { get { return u32Flag; } set { u32Flag = value; } }
            public CDevice DisplayDev = new CDevice();
            public List<CBasicCustomMode> Modelist = new List<CBasicCustomMode> ();

            /// <summary>
            /// Resets the device ID, flag and list. GetCustomModes appends, so clearing before a
            /// refill keeps entries from accumulating.
            /// </summary>
            public void Clear()
            {
                this.DisplayDev.U32DeviceID = 0;
                this.u32Flag = 0;
                this.Modelist.Clear();
            }
        }

        public class CCustomModeTiming
        {
            private UInt32 u32Flag;
            public UInt32 U32Flag { get { return u32Flag; } set { u32Flag = value; } }
            public CDevice DisplayDev = new CDevice();
            public CBasicCustomMode BasicMode = new CBasicCustomMode();
            public CAdvCustomMode AdvMode = new CAdvCustomMode();
        }

        public class CS3DModeCaps
        {
            public UInt32 U32ResWidth;
            public UInt32 U32ResHeight;
            public UInt32 U32RefreshRate;
            public Byte ByBPP;
            public Boolean IsInterlaced;
            public UInt32 U32MonitorS3DFormats;
            public UInt32 U32GFXS3DFormats;
        }

        public class CS3DCaps
        {
            private Boolean bSupportsS3DLRFrames;
            public Boolean BSupportsS3DLRFrames { get { return bSupportsS3DLRFrames; } set { bSupportsS3DLRFrames = value; } }
            public eCUIS3DFormat eCurrentS3DFormat;
            /// <summary>
            /// Returns the object to device 0, BSupportsS3DLRFrames false, an empty mode list and
            /// the non-S3D format.
            /// </summary>
            public void Clear()
            {
                this.DisplayDev.U32DeviceID = 0;
                this.BSupportsS3DLRFrames = false;
                this.S3DModelist.Clear();
                this.eCurrentS3DFormat = eCUIS3DFormat.CUI_eNonS3D;
            }
            public CDevice DisplayDev = new CDevice();
            public List<CS3DModeCaps> S3DModelist = new List<CS3DModeCaps> ();
        }

        public class CHDMIInfo
        {
            public UInt32 uiDeviceID;
            public bool bITContent;
            public UInt32 uiQRange;
            public UInt32 uiPAR;
            public UInt32 uiFlags;
        }

        public class CThreePipe_CSortedModeDetails
        {
            public CScanRate SupportedRefreshRate;
            private Boolean bIsInterlaced;
            private UInt16 u16PixelDepth;
            public UInt32 SupportedRotation;
            public CThreePipe_CAspectOptions supportedCompensation;
            public CThreePipe_CAspectOptions preferredCompensation;
            public CThreePipe_CAspectOptions SupportedCompensation;
            public CThreePipe_CAspectOptions PreferredCompensation;

            public Boolean BIsInterlaced { get { return bIsInterlaced; } set { bIsInterlaced = value; } }
            public UInt16 U16PixelDepth { get { return u16PixelDepth; } set { u16PixelDepth = value; } }

            /// <summary>
            /// Allocates the scan rate and the two capitalised compensation fields that
            /// getGraphicsModes fills; the lowercase supportedCompensation and
            /// preferredCompensation fields are left null.
            /// </summary>
            public CThreePipe_CSortedModeDetails()
            {
                SupportedCompensation = new CThreePipe_CAspectOptions();
                PreferredCompensation = new CThreePipe_CAspectOptions();
                SupportedRefreshRate = new CScanRate();
            }
        }

        public class CThreePipe_CSortedMode
        {
            private UInt16 u16HzRes;
            private UInt16 u16VtRes;
            public List<CThreePipe_CSortedModeDetails> ModeInfo = new List<CThreePipe_CSortedModeDetails>();

            public CThreePipe_CSortedMode() { }

            public CThreePipe_CSortedMode(UInt16 u16HzResolution, UInt16 u16VtResolution)
            {
                this.U16HzRes = u16HzResolution;
                this.U16VtRes = u16VtResolution;
            }

            public UInt16 U16HzRes { get { return u16HzRes; } set { u16HzRes = value; } }
            public UInt16 U16VtRes { get { return u16VtRes; } set { u16VtRes = value; } }

            public void Clear()
            {
                this.U16HzRes = 0;
                this.U16VtRes = 0;
                this.ModeInfo.Clear();
            }

            /// <summary>
            /// Same ordering as CSortedMode.CompareTo: width first, then height, with a null target
            /// comparing equal.
            /// </summary>
            public int CompareTo(CThreePipe_CSortedMode TargetMode)
            {
                int retVal = 0;
                if (null == TargetMode)
                {
                    return retVal;
                }
                if (this.U16HzRes == TargetMode.U16HzRes)
                {
                    retVal = this.U16VtRes.CompareTo(TargetMode.U16VtRes);
                }
                else
                {
                    retVal = this.U16HzRes.CompareTo(TargetMode.U16HzRes);
                }
                return retVal;
            }
        }

        public class CThreePipe_CSortedModeList
        {
            public CTopology topology;
            public CThreePipe_COptimalMode optimalMode;
            public List<CThreePipe_CSortedMode> SortedModeList;
            public UInt32 u32SupportedBPPs;
            public UInt32 u32SupportedTVFormats;
            public UInt32 u32flags;

            /// <summary>
            /// Allocates optimalMode and the mode list; topology is left null until a caller
            /// assigns it.
            /// </summary>
            public CThreePipe_CSortedModeList()
            {
                optimalMode = new CThreePipe_COptimalMode();
                SortedModeList = new List<CThreePipe_CSortedMode>();
            }

            public CThreePipe_CSortedMode FindXYResolution(UInt16 XRes, UInt16 Yres)
            {
                CThreePipe_CSortedMode currentSortedMode = null;
                try
                {
                    foreach (CThreePipe_CSortedMode sortMode in SortedModeList)
                    {
                        if ((XRes == sortMode.U16HzRes) && (Yres == sortMode.U16VtRes))
                        {
                            currentSortedMode = sortMode;
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                }
                return currentSortedMode;
            }

            /// <summary>
            /// Same rule as CSortedModeList.FindXYResolutionIndex: exact or swapped width and
            /// height, first match in list order, -1 when none matches.
            /// </summary>
            public int FindXYResolutionIndex(UInt16 XRes, UInt16 Yres)
            {
                int index = -1;
                int cnt = 0;
                try
                {
                    foreach (CThreePipe_CSortedMode sortMode in SortedModeList)
                    {
                        if ((XRes == sortMode.U16HzRes) && (Yres == sortMode.U16VtRes))
                        {
                            index = cnt;
                            break;
                        }
                        else if ((Yres == sortMode.U16HzRes) && (XRes == sortMode.U16VtRes))
                        {
                            index = cnt;
                            break;
                        }
                        cnt++;
                    }
                }
                catch (Exception e)
                {
                }
                return index;
            }
        }

        /// <summary>
        /// Argument bundle for ValidateMode: reqTopology goes in, and U32Error and validateError
        /// come out; validateError is appended to rather than replaced.
        /// </summary>
        public class CThreePipe_CValidateAdviceConfigModeArgs
        {
            private UInt16 u16Operation;
            public UInt16 U16operation { get { return u16Operation; } set { u16Operation = value; } }
            private UInt32 u32Error;
            public UInt32 U32Error { get { return u32Error; } set { u32Error = value; } }
            public List<UInt32> validateError = new List<uint>();
            public CTopology reqTopology = new CTopology();
        }
        #endregion
    }
}
