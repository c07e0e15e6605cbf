/*
 * Declares two calls that each take a feature Guid and return an untyped object with device or
 * current-configuration data.
 */
using IGFXDEVLib;

namespace ServiceLibrary
{
    internal interface IgfxDevInterface
    {
        object GetDeviceDataWithoutRef(System.Guid FeatureGuid, object obj);
        object GetCurrentSystemConfigWithoutRef(System.Guid FeatureGuid, CUI_GET_CURRCONFIG_ARGS obj);
    }
}
