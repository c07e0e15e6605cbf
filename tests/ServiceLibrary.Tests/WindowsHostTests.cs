/*
 * Tests Utils against the host that HostTest sets up: localized resource lookup, display and
 * operating-mode names, and system information read from the registry and from files under the
 * system folder. The device-name test changes static Utils state, namely the serial list and the
 * HDMI, USB and DFP ID masks. It resets that state in a finally block to DFP1 as the HDMI ID and
 * no USB or DFP IDs. Registry-driven behaviour is checked inside WithRegistryValue, and where a
 * check follows the block it shows the value no longer applies. The fallback test points
 * SystemRoot at its own folder of resource sets and restores it afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using IGFXDEVLib;
using Xunit;

namespace ServiceLibrary.Tests
{
    /// <summary>
    /// Display names and system information, read through the Windows stand-in, the shipped
    /// resource set and the registry.
    /// </summary>
    public class WindowsHostTests : HostTest
    {
        [Fact]
        public void NamesDisplaysAndOperatingModes()
        {
            // A missing key returns the strNoResourceFound string.
            Assert.Equal("OK", Utils.LoadResource("OK"));
            Assert.Equal(Utils.strNoResourceFound, Utils.LoadResource("NoSuchString"));
            Assert.Equal("Monitor", Utils.GetDeviceDisplayStrings(Utils.CUIDEVICE_CRT1));
            Assert.Equal("Monitor 2", Utils.GetDeviceDisplayStrings(Utils.CUIDEVICE_CRT2));
            Assert.Equal("Television 3", Utils.GetDeviceDisplayStrings(Utils.CUIDEVICE_TV3));
            Assert.Equal("Digital Television", Utils.GetDeviceDisplayStrings(Utils.CUIDEVICE_DFP1));
            // Passing true returns a numeric string for the device in place of its display name.
            Assert.Equal("2562", Utils.GetDeviceDisplayStrings(Utils.CUIDEVICE_DFP1, true));
            Assert.Equal("11", Utils.GetDeviceDisplayStrings(Utils.CUIDEVICE_CRT1, true));
            Assert.Equal("160", Utils.GetDeviceDisplayStrings(Utils.CUIDEVICE_TV1, true));

            Utils.DevSerialList.Add(new Utils.CIntStringPair(Utils.CUIDEVICE_DFP3, "ABC1234"));
            Utils.DevSerialList.Add(new Utils.CIntStringPair(Utils.CUIDEVICE_LFP1, "XYZ0001"));
            // DFP IDs of DFP1 | DFP3 make DFP3 the second digital display, hence "Digital Display
            // 2" followed by its serial from DevSerialList. DFP2, marked as USB, is named as a USB
            // display without a number.
            Utils.SetHDMIIDs(0);
            Utils.SetUSBIDs(Utils.CUIDEVICE_DFP2);
            Utils.SetDFPIDs(Utils.CUIDEVICE_DFP1 | Utils.CUIDEVICE_DFP3);
            try
            {
                Assert.Equal("USB Display", Utils.GetDeviceDisplayStrings(Utils.CUIDEVICE_DFP2));
                Assert.Equal("Digital Display 2 ABC1234", Utils.GetDeviceDisplayStrings(Utils.CUIDEVICE_DFP3));
                Assert.Equal("5121", Utils.GetDeviceDisplayStrings(Utils.CUIDEVICE_DFP2, true));
                Assert.Equal("10241", Utils.GetDeviceDisplayStrings(Utils.CUIDEVICE_DFP3, true));
                Assert.Equal("Notebook", Utils.GetDeviceDisplayStrings(Utils.CUIDEVICE_LFP1));
                Assert.False(Utils.IsFeatureCustomized("LFPPNPName"));
                // The panel's serial is appended only while LFPPNPName is Enable. Disable counts
                // as not customized, the same as having no value.
                WithRegistryValue(ResourcesKey, "LFPPNPName", "Enable", () =>
                {
                    Assert.True(Utils.IsFeatureCustomized("LFPPNPName"));
                    Assert.Equal("Notebook XYZ0001", Utils.GetDeviceDisplayStrings(Utils.CUIDEVICE_LFP1));
                });
                WithRegistryValue(ResourcesKey, "LFPPNPName", "Disable", () =>
                {
                    Assert.False(Utils.IsFeatureCustomized("LFPPNPName"));
                    Assert.Equal("Notebook", Utils.GetDeviceDisplayStrings(Utils.CUIDEVICE_LFP1));
                });
            }
            finally
            {
                Utils.DevSerialList.Clear();
                Utils.SetHDMIIDs(Utils.CUIDEVICE_DFP1);
                Utils.SetUSBIDs(0);
                Utils.SetDFPIDs(0);
            }

            // A DeviceNameTV value overrides the TV name, and once the block ends the resource
            // name comes back.
            WithRegistryValue(ResourcesKey, "DeviceNameTV", "TV Set", () =>
                Assert.Equal("TV Set", Utils.GetDeviceDisplayStrings(Utils.CUIDEVICE_TV1)));
            Assert.Equal("Television", Utils.GetDeviceDisplayStrings(Utils.CUIDEVICE_TV1));

            Assert.Equal("Single Display", Utils.GetOpModeDisplayString(1));
            Assert.Equal("Twin Display", Utils.GetOpModeDisplayString(2));
            Assert.Equal("Dual Display Clone", Utils.GetOpModeDisplayString(3));
            Assert.Equal("Extended Desktop", Utils.GetOpModeDisplayString(4));
            // 5 is not one of the named modes and gets the unknown-mode name.
            Assert.Equal("Un Known OpMode", Utils.GetOpModeDisplayString(5));
        }

        [Fact]
        public void FallsBackToTheLanguageTheRegistryNames()
        {
            string systemRoot = Environment.GetEnvironmentVariable("SystemRoot");
            string root = Path.Combine(systemRoot, "fallback");
            Directory.CreateDirectory(Path.Combine(root, "system32"));
            // Each set maps OK to its own culture name, so the returned string shows which set the
            // resource manager loaded.
            foreach (string culture in new[] { "zh-CN", "zh-TW" })
            {
                using (System.Resources.ResourceWriter writer = new System.Resources.ResourceWriter(Path.Combine(root, "system32", "Gfxres." + culture + ".resources")))
                {
                    writer.AddResource("OK", culture);
                }
            }
            // No set for the UI culture or the system language here: the registry names the one.
            Environment.SetEnvironmentVariable("SystemRoot", root);
            // A resource manager of its own: the library's one is built once per process. Its
            // finalizer would close its registry key, and Mono then drops the store that the
            // library's own open key shares, so it never runs.
            Func<string> newResourceManagerOK = () =>
            {
                // Passing true lets Activator use a non-public constructor.
                Utils.ResourceManagerClass resourceManager = (Utils.ResourceManagerClass)Activator.CreateInstance(typeof(Utils.ResourceManagerClass), true);
                GC.SuppressFinalize(resourceManager);
                return resourceManager.GetString("OK");
            };
            try
            {
                // FallBackLangID CHS selects the zh-CN set, and CHT selects the zh-TW set.
                WithRegistryValue(ResourcesKey, "FallBackLangID", "CHS", () => Assert.Equal("zh-CN", newResourceManagerOK()));
                WithRegistryValue(ResourcesKey, "FallBackLangID", "CHT", () => Assert.Equal("zh-TW", newResourceManagerOK()));
            }
            finally
            {
                Environment.SetEnvironmentVariable("SystemRoot", systemRoot);
            }
        }

        [Fact]
        public void ReadsSystemInformation()
        {
            string driverFile = Path.Combine(SystemFolder, "drivers", "igddim32.sys");
            // With no driver file present, the result still contains the name igddim32.sys.
            Assert.Contains("igddim32.sys", Utils.GetFileVersion());
            // Any file with a version resource can serve as the driver file. The library's own
            // assembly gives a known FileVersion, and a plain text file gives an empty string.
            File.Copy(typeof(Utils).Assembly.Location, driverFile);
            try
            {
                Assert.Equal(FileVersionInfo.GetVersionInfo(typeof(Utils).Assembly.Location).FileVersion, Utils.GetFileVersion());
                File.Delete(driverFile);
                File.WriteAllText(driverFile, "no version resource");
                Assert.Equal("", Utils.GetFileVersion());
            }
            finally
            {
                File.Delete(driverFile);
            }

            string text = null;
            // With the registry value absent the reader returns false, and it returns true with
            // the text filled once the value is set.
            Assert.False(Utils.GetOEMDriverVersion(ref text));
            WithRegistryValue(Utils.szOEMDriverVersionPath, Utils.szOEMDriverVersionVal, "15.36.1", () =>
            {
                Assert.True(Utils.GetOEMDriverVersion(ref text));
                Assert.Equal("15.36.1", text);
            });
            const string processorKey = @"HARDWARE\DESCRIPTION\System\CentralProcessor\0";
            Assert.False(Utils.GetProcessorSpeed(ref text));
            WithRegistryValue(processorKey, "Identifier", "x86 Family 6 Model 58 Stepping 9", () =>
            {
                Assert.True(Utils.GetProcessorInfo(ref text));
                Assert.Equal("x86 Family 6 Model 58 Stepping 9", text);
            });
            // ~MHz is written as an integer and comes back as text with a MHz suffix.
            WithRegistryValue(processorKey, "~MHz", 2400, () =>
            {
                Assert.True(Utils.GetProcessorSpeed(ref text));
                Assert.Equal("2400 MHz", text);
            });

            Assert.Equal("", Utils.GetDirectXVersion());
            // Files are added one at a time and kept inside the loop, so each new one must raise
            // the reported version: 8.0, then 8.1, then 9.0. Empty files are enough.
            string[] libraries = { Path.Combine(SystemFolder, "d3d8.dll"), Path.Combine(SystemFolder, "dpnhpast.dll"), Path.Combine(SystemFolder, "d3d9.dll") };
            string[] versions = { "DirectX 8.0", "DirectX 8.1", "DirectX 9.0" };
            try
            {
                for (int i = 0; i < libraries.Length; i++)
                {
                    File.WriteAllBytes(libraries[i], new byte[0]);
                    Assert.Equal(versions[i], Utils.GetDirectXVersion());
                }
            }
            finally
            {
                foreach (string library in libraries)
                {
                    File.Delete(library);
                }
            }

            // 1.5 MiB (1,572,864 bytes) is shown as 1 MB, so the fraction is dropped.
            Utils.FormatBytesAsMB(3 * 1024 * 1024 / 2, ref text);
            Assert.Equal("1 MB", text);

            Assert.False(Utils.DeviceDataFamilyName());
            // DeviceDataFamilyName fails until DisplayDriver holds a family-name structure for
            // GraphicsFamilyName.
            DisplayDriver.Hold(Utils.GraphicsFamilyName, new Utils.CUI_GRAPHICS_FAMILY_NAME());
            Assert.True(Utils.DeviceDataFamilyName());
        }
    }
}
