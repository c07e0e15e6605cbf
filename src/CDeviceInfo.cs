/*
 * Holds a display device, its native mode, and flags describing its connection type and supported
 * features.
 */
namespace ServiceLibrary
{
    public class CDeviceInfo
    {
        public CDevice DisplayDev = new CDevice();
        public CMode NativeMode = new CMode();
        public bool bIsHDMIDevice;
        public bool bIsCEDevice;
        public bool bIsDisplayLinkDevice;
        public bool bIsDPDevice;
        public bool bIsAudioSupportedDevice;
        public bool bIsXVYCCSupportedDevice;
    }
}
