/*
 * Contract for a tabbed settings control that moves between pages, reports page count and
 * position, and applies changes.
 */
namespace ServiceLibrary.HelperClasses
{
    internal interface IGfxSettingsTabControl
    {
        void NavigateNext();
        void NavigatePrevious();
        void NavigateToPage(int pageIndex);
        int NumTabPages { get; }
        int CurrentTabPageIndex { get; set; }
        void ApplyChanges();

    }
}
