/*
 * Display orientation codes with fixed values 0, 1, 2 and 4.
 */
namespace ServiceLibrary
{
    public enum CuiOrientation
    {
        LANDSCAPE       = 0,
        PORTRAIT        = 1,
        INV_LANDSCAPE   = 2,
        INV_PORTRAIT    = 4
    }
}
