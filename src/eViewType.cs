/*
 * Display arrangement kinds: UNKNOWN is 0, the next four are 1 to 4, and MAX_OPMODE (5) marks the
 * end.
 */
namespace ServiceLibrary
{
    public enum eViewType
    {
        UNKNOWN = 0,
        SINGLE_DISPLAY,
        TWIN_MODE,
        CLONE_MODE,
        EXTENDED_DESKTOP,
        MAX_OPMODE
    }
}
