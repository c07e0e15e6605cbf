/*
 * Describes the basic setup of one display: device, mode, position and TV parameters. Clear zeroes
 * the device ID, the mode and the position, but leaves the TV parameters as they were.
 */
namespace ServiceLibrary
{
    public class CBasicDspConfig
    {
        public CDevice DisplayDev = new CDevice();
        public CMode Resolution = new CMode();
        public CRectangle Position = new CRectangle();
        public CDisplayConfig.CTVModeParams TVParam = new CDisplayConfig.CTVModeParams();

        public void Clear()
        {
            DisplayDev.U32DeviceID = 0;
            Resolution.Clear();
            Position.Clear();
        }
    }
}
