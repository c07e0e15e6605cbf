using System;
using IGFXDEVLib;

namespace ServiceLibrary
{
    /// <summary>
    /// Wraps the graphics driver's COM object. The structs are handed to the driver boxed, as
    /// they are; every call answers false (or null) when the driver has no data for the GUID.
    /// </summary>
    internal class IgfxDev : IgfxDevInterface
    {
        private static IgfxDev devInstance;
        private readonly DisplayDriver driver;

        private IgfxDev(DisplayDriver driver)
        {
            this.driver = driver;
        }

        /// <summary>
        /// The one instance for the process, or null when the driver object can't be created.
        /// </summary>
        public static IgfxDev GetDevInstance()
        {
            if (null == devInstance)
            {
                try
                {
                    devInstance = new IgfxDev(new DisplayDriver());
                }
                catch (Exception)
                {
                }
            }
            return devInstance;
        }

        public bool GetDeviceData(Guid FeatureGuid, ref object obj)
        {
            return driver.GetDeviceData(FeatureGuid, ref obj);
        }

        public bool PutDeviceData(Guid FeatureGuid, ref object obj)
        {
            return driver.SetDeviceData(FeatureGuid, ref obj);
        }

        public object GetDeviceDataWithoutRef(Guid FeatureGuid, object obj)
        {
            return GetDeviceData(FeatureGuid, ref obj) ? obj : null;
        }

        public object GetCurrentSystemConfigWithoutRef(Guid FeatureGuid, CUI_GET_CURRCONFIG_ARGS obj)
        {
            return GetDeviceDataWithoutRef(FeatureGuid, obj);
        }

        public bool ValidateOrAdviseCfgModeArgs(Guid FeatureGuid, CUI_VAL_ADV_CFG_MODE_ARGS argsIn, ref CUI_VAL_ADV_CFG_MODE_ARGS argsOut)
        {
            object answer = argsOut;
            bool result = driver.ValidateOrAdvise(argsIn, ref answer);
            argsOut = (CUI_VAL_ADV_CFG_MODE_ARGS)answer;
            return result;
        }

        public bool GetModeEnumArgs(Guid FeatureGuid, ref CUI_MODE_ENUM_ARGS modeEnumArgs)
        {
            object answer = modeEnumArgs;
            bool result = GetDeviceData(FeatureGuid, ref answer);
            modeEnumArgs = (CUI_MODE_ENUM_ARGS)answer;
            return result;
        }

        /// <summary>
        /// The mode list comes back as managed arrays, so nothing is left for the driver to free.
        /// </summary>
        public void FreeModeEnumArgs()
        {
        }

        public bool GetOptimalMode(Guid FeatureGuid, ref CUI_GET_CURRCONFIG_ARGS currentConfig)
        {
            object answer = currentConfig;
            bool result = driver.GetOptimalMode(ref answer);
            currentConfig = (CUI_GET_CURRCONFIG_ARGS)answer;
            return result;
        }

        /// <summary>
        /// As FreeModeEnumArgs: nothing is left for the driver to free.
        /// </summary>
        public void FreeOptimalMode()
        {
        }
    }
}
