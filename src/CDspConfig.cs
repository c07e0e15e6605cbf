/*
 * Describes one display slot in a system configuration: device, mode, position, orientation, TV
 * parameters and aspect scaling. Clear resets only the device ID, the mode and the position.
 * Orientation, TV parameters and scaling keep their values.
 */
namespace ServiceLibrary
{
    public class CDspConfig
    {
        public CDevice DisplayDev = new CDevice();
        public CMode Resolution = new CMode();
        public CRectangle Position = new CRectangle();
        public CDisplayConfig.CRotation DisplayOrientation = new CDisplayConfig.CRotation();
        public CDisplayConfig.CTVModeParams TVParam = new CDisplayConfig.CTVModeParams();
        public CAspectScaling Scaling = new CAspectScaling();

        public void Clear()
        {
            DisplayDev.U32DeviceID = 0;
            Resolution.Clear();
            Position.Clear();
        }
    }
}
