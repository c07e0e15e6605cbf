/*
 * Groups the aspect-ratio state for one device index: its current mode, device, operating mode and
 * view, three aspect option values, and separate X and Y custom scaling. Every object field is
 * created with the instance, so none starts as null.
 */
namespace ServiceLibrary
{
    public class CAspectOptions
    {
        public ushort u16DeviceIndex;
        public CMode currentMode = new CMode();
        public CDevice curDevice = new CDevice();
        public COperatingMode OpMode = new COperatingMode();
        public CView Views = new CView();
        public uint u32CurrentAspectOption;
        public uint u32SupportedAspectOption;
        public uint u32PreferredAspectOption;
        public CDisplayConfig.CCustomScaling customScalingX = new CDisplayConfig.CCustomScaling();
        public CDisplayConfig.CCustomScaling customScalingY = new CDisplayConfig.CCustomScaling();
    }
}
