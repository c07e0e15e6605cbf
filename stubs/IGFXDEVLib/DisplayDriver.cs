// Stand-in for the graphics driver's COM object, which these machines lack. It is not a driver:
// it holds what the device answers (loaded by the host, that is the tests or the example, through
// Hold) and takes what it is given, one object per data GUID. Its state is static, like the one
// device behind every instance.
using System;
using System.Collections.Generic;
using System.Linq;

namespace IGFXDEVLib
{
    public class DisplayDriver
    {
        private const uint VALIDATE_OK = 1;
        private const uint VALIDATE_FAIL = 2;
        private const CUI_MODE_INFO_TYPE OPTIMAL_MODE_QUERIED = (CUI_MODE_INFO_TYPE)6;

        private static readonly Dictionary<Guid, object> held = new Dictionary<Guid, object>();
        private static readonly Dictionary<Guid, object> asked = new Dictionary<Guid, object>();

        /// <summary>
        /// The host's part: makes data the device's answer for dataId.
        /// </summary>
        public static void Hold(Guid dataId, object data)
        {
            held[dataId] = data;
        }

        /// <summary>
        /// The host's part: what the device holds for dataId, or null.
        /// </summary>
        public static object Held(Guid dataId)
        {
            object data;
            held.TryGetValue(dataId, out data);
            return data;
        }

        /// <summary>
        /// The host's part: the request last sent to GetDeviceData for dataId, or null.
        /// </summary>
        public static object Asked(Guid dataId)
        {
            object request;
            asked.TryGetValue(dataId, out request);
            return request;
        }

        /// <summary>
        /// The host's part: forgets everything held and asked.
        /// </summary>
        public static void Clear()
        {
            held.Clear();
            asked.Clear();
        }

        /// <summary>
        /// Takes the request, then hands back the object held for dataId; false when none is held.
        /// </summary>
        public bool GetDeviceData(Guid dataId, ref object data)
        {
            object answer;
            asked[dataId] = data;
            if (!held.TryGetValue(dataId, out answer))
            {
                return false;
            }
            data = answer;
            return true;
        }

        public bool SetDeviceData(Guid dataId, ref object data)
        {
            held[dataId] = data;
            return true;
        }

        /// <summary>
        /// A path passes when its source mode (x, y, refresh rate) is in the device's mode list.
        /// Validation answers per path and overall; advice replaces each failing path's mode with
        /// the list's optimal mode. False when no mode list is held, or when validation fails.
        /// </summary>
        public bool ValidateOrAdvise(object request, ref object answer)
        {
            CUI_MODE_ENUM_ARGS modeList;
            if (!FindModeList(out modeList))
            {
                return false;
            }
            CUI_VAL_ADV_CFG_MODE_ARGS args = (CUI_VAL_ADV_CFG_MODE_ARGS)request;
            bool advise = CUI_VAL_ADV_CFG_MODE_OPERATION.CUI_VAL_ADV_ADVICE_MODE == args.operation;
            CUI_PATH_INFO[] paths = (CUI_PATH_INFO[])args.systemTopology.pSafePathInfo.Clone();
            uint[] pathErrors = new uint[args.systemTopology.dwNumOfPaths];
            bool allPass = true;
            for (int i = 0; i < pathErrors.Length; i++)
            {
                CUI_MODE_INFO mode = paths[i].modeInfo;
                bool pass = modeList.pSafeModeInfo.Take((int)modeList.dwNumOfModes).Any(listed =>
                    listed.wSourceX == mode.wSourceX && listed.wSourceY == mode.wSourceY &&
                    listed.wRefreshRate == mode.wRefreshRate);
                pathErrors[i] = pass ? VALIDATE_OK : VALIDATE_FAIL;
                allPass &= pass;
                if (!pass && advise)
                {
                    paths[i].modeInfo = modeList.optimalMode;
                }
            }
            args.systemTopology.pSafePathInfo = paths;
            args.dwValidateError = pathErrors;
            args.dwError = allPass ? VALIDATE_OK : VALIDATE_FAIL;
            answer = args;
            return allPass || advise;
        }

        /// <summary>
        /// Fills the path marked with mode-info type 6 with the mode list's optimal mode; false
        /// when no mode list is held.
        /// </summary>
        public bool GetOptimalMode(ref object currentConfig)
        {
            CUI_MODE_ENUM_ARGS modeList;
            if (!FindModeList(out modeList))
            {
                return false;
            }
            CUI_GET_CURRCONFIG_ARGS config = (CUI_GET_CURRCONFIG_ARGS)currentConfig;
            CUI_PATH_INFO[] paths = (CUI_PATH_INFO[])config.systemTopology.pSafePathInfo.Clone();
            for (int i = 0; i < paths.Length; i++)
            {
                if (OPTIMAL_MODE_QUERIED == paths[i].eModeInfoType)
                {
                    paths[i].modeInfo = modeList.optimalMode;
                }
            }
            config.systemTopology.pSafePathInfo = paths;
            currentConfig = config;
            return true;
        }

        /// <summary>
        /// The device has one mode list, whatever data GUID it was loaded under.
        /// </summary>
        private static bool FindModeList(out CUI_MODE_ENUM_ARGS modeList)
        {
            object found = held.Values.FirstOrDefault(data => data is CUI_MODE_ENUM_ARGS);
            modeList = (null != found) ? (CUI_MODE_ENUM_ARGS)found : new CUI_MODE_ENUM_ARGS();
            return null != found;
        }
    }
}
