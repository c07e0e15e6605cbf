/*
 * Checks the validation rules, derived values and text of basic and advanced custom modes, the
 * device-count lookup of view types, and the help text and page path attached to WPF elements.
 * Nothing here loads DisplayDriver or the registry.
 */
using System.Windows;
using ServiceLibrary.HelpProvider;
using Xunit;

namespace ServiceLibrary.Tests
{
    /// <summary>
    /// The rules the jobs rest on that need no host, and help text on WPF elements.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void ChecksBasicCustomModes()
        {
            CBasicCustomMode mode = new CBasicCustomMode { U32HActive = 1920, U32VActive = 1080, U32RR = 60, U32Color = 32 };
            Assert.True(mode.IsValid);
            Assert.Equal("1920 x 1080 32 bpp 60 Hz", mode.ToString());

            mode.U32Underscan = 20;
            // With an underscan of 20, the effective size shrinks from 1920x1080 to 1862x1048;
            // both are even, so the mode stays valid.
            Assert.Equal(1862u, mode.U32HEffective);
            Assert.Equal(1048u, mode.U32VEffective);
            Assert.True(mode.IsValid);
            // Even active sizes, but an odd effective width.
            mode.U32Underscan = 10;
            Assert.Equal(1891u, mode.U32HEffective);
            // An odd effective width makes the mode invalid even though both active sizes are
            // even.
            Assert.False(mode.IsValid);

            mode.U32Underscan = 0;
            mode.U32Color = 64;
            // A colour value of 64 is shown as "All Color" rather than as a bit depth.
            Assert.Equal("1920 x 1080 All Color 60 Hz", mode.ToString());
            // Each case breaks one rule on its own: an odd width, a refresh rate of 241, or a
            // colour of 0.
            foreach (CBasicCustomMode invalid in new[]
            {
                new CBasicCustomMode { U32HActive = 1921, U32VActive = 1080, U32RR = 60, U32Color = 32 },
                new CBasicCustomMode { U32HActive = 1920, U32VActive = 1080, U32RR = 241, U32Color = 32 },
                new CBasicCustomMode { U32HActive = 1920, U32VActive = 1080, U32RR = 60, U32Color = 0 }
            })
            {
                Assert.False(invalid.IsValid);
            }
        }

        [Fact]
        public void ChecksAdvancedCustomModes()
        {
            CAdvCustomMode mode = new CAdvCustomMode
            {
                U32HActive = 1920, U32HFrontPorch = 88, U32HSyncWidth = 44, U32HBackPorch = 148,
                U32VActive = 1080, U32VFrontPorch = 4, U32VSyncWidth = 5, U32VBackPorch = 36,
                DVScanRate = 59.94, U32Color = 32
            };
            Assert.True(mode.IsValid);
            // The totals add active, front porch, sync and back porch: 1920+88+44+148 = 2200 and
            // 1080+4+5+36 = 1125.
            Assert.Equal(2200u, mode.U32HTotal);
            Assert.Equal(1125u, mode.U32VTotal);
            mode.DVScanRate = 60;
            // The horizontal rate is 1125 lines × 60 Hz = 67.5 kHz, and the pixel clock is 2200 ×
            // 67.5 kHz = 148.5 MHz.
            Assert.Equal(67.5, mode.DHScanRate, 6);
            Assert.Equal(148.5, mode.DPixelClock, 6);
            mode.DVScanRate = 59.94;
            // A rate of 59.94 Hz is shown rounded to 60 Hz.
            Assert.Equal("1920 x 1080 32 bpp 60 Hz", mode.ToString());

            mode.U32VActive = 1081;
            // An odd vertical active size is invalid.
            Assert.False(mode.IsValid);
            mode.U32VActive = 1080;
            mode.DVScanRate = 240.5;
            // A vertical rate of 240.5 is out of range.
            Assert.False(mode.IsValid);
        }

        [Fact]
        public void FindsViewsByDeviceCount()
        {
            CAvailableViewTypes viewType = new CAvailableViewTypes { ViewType = eViewType.CLONE_MODE };
            viewType.AvailableViewsList.Add(new CAvailableViews { u16NActiveDevices = 2 });
            viewType.AvailableViewsList.Add(new CAvailableViews { u16NActiveDevices = 3 });
            // GetIndexOf returns the list position of the view with that device count, and -1 when
            // no view has it.
            Assert.Equal(1, viewType.GetIndexOf(3));
            Assert.Equal(-1, viewType.GetIndexOf(4));
        }

        [Fact]
        public void CarriesHelpOnWpfElements()
        {
            DependencyObject element = new DependencyObject();
            // Properties that were never set read as null.
            Assert.Null(HelpAttachedProperties.GetHelpText(element));
            Assert.Null(HelpAttachedProperties.GetHelpPagePath(element));

            HelpAttachedProperties.SetHelpText(element, "Choose the resolution.");
            HelpAttachedProperties.SetHelpPagePath(element, "display/resolution.htm");

            Assert.Equal("Choose the resolution.", HelpAttachedProperties.GetHelpText(element));
            Assert.Equal("display/resolution.htm", HelpAttachedProperties.GetHelpPagePath(element));
        }
    }
}
