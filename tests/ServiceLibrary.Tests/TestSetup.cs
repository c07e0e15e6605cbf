using System;
using System.IO;
using IGFXDEVLib;
using Xunit;

// The driver stand-in's state is static: tests that load it must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ServiceLibrary.Tests
{
    /// <summary>
    /// The host's part. Once per process, before the library first reads them: a Windows folder
    /// of the tests' own (SystemRoot) whose system32 holds the library's resource set, and a
    /// registry of their own (MONO_REGISTRY_PATH) that has the resources key. Each test starts
    /// with a device that holds nothing; the helpers build what the device answers.
    /// </summary>
    public abstract class HostTest
    {
        protected static readonly string SystemFolder;

        /// <summary>
        /// The key Utils.ResourceManagerClass reads string overrides from, beside the service key.
        /// </summary>
        protected static readonly string ResourcesKey = Utils.ServiceRegPath.Replace("igfxsrvc", @"igfxcfg\resources");

        static HostTest()
        {
            string root = Path.Combine(Path.GetTempPath(), "ServiceLibrary.Tests." + Guid.NewGuid().ToString("N"));
            SystemFolder = Path.Combine(root, "system32");
            Directory.CreateDirectory(Path.Combine(SystemFolder, "drivers"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Gfxres.en-US.resources"), Path.Combine(SystemFolder, "Gfxres.en-US.resources"));
            Environment.SetEnvironmentVariable("SystemRoot", root);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(ResourcesKey).Close();
        }

        protected static void WithRegistryValue(string key, string name, object value, Action check)
        {
            using (Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(key))
            {
                regKey.SetValue(name, value);
                try
                {
                    check();
                }
                finally
                {
                    regKey.DeleteValue(name);
                }
            }
        }

        protected HostTest()
        {
            DisplayDriver.Clear();
        }

        protected static CUI_MODE_INFO Mode(ushort x, ushort y, ushort refreshRate, bool interlaced = false)
        {
            return new CUI_MODE_INFO
            {
                wSourceX = x,
                wSourceY = y,
                wRefreshRate = refreshRate,
                wColorBPP = 32,
                bIsProgressive = interlaced ? _CUI_SCAN_LINE_ORDER.CUI_SCAN_LINE_ORDER_INTERLACED : _CUI_SCAN_LINE_ORDER.CUI_SCAN_LINE_ORDER_PROGRESSIVE
            };
        }

        protected static Utils.CUIVIDEO_MODE VideoMode(ushort x, ushort y, ushort refreshRate, ushort bpp = 32, bool interlaced = false)
        {
            return new Utils.CUIVIDEO_MODE { vmHzRes = x, vmVtRes = y, vmRefreshRate = refreshRate, vmPixelDepth = bpp, InterlaceFlag = (ushort)(interlaced ? 1 : 0) };
        }

        /// <summary>
        /// A mode list of 1920x1080 at 60 and 50 Hz and 1280x1024 at 60 and 75 Hz, grouped by
        /// resolution as the driver lists them, with 1920x1080 at 60 Hz as its optimal mode.
        /// </summary>
        protected static void HoldModeList()
        {
            DisplayDriver.Hold(Utils.ModeEnumArgsGuid, new CUI_MODE_ENUM_ARGS
            {
                dwFlags = 5,
                dwNumOfModes = 4,
                pSafeModeInfo = new[] { Mode(1920, 1080, 60), Mode(1920, 1080, 50), Mode(1280, 1024, 60), Mode(1280, 1024, 75) },
                optimalMode = Mode(1920, 1080, 60)
            });
        }

        /// <summary>
        /// An extended desktop of a notebook panel (primary, 1920x1080 at 60 Hz) and a digital
        /// display to its right (secondary, 1280x1024 at the given rate).
        /// </summary>
        protected static CTopology TwoDisplayTopology(ushort secondRefreshRate = 60)
        {
            CTopology topology = new CTopology();
            topology.OpMode.ViewType = eViewType.EXTENDED_DESKTOP;
            topology.AddPath(Utils.CUIDEVICE_LFP1, new CThreePipe_CMode { U16HzRes = 1920, U16VtRes = 1080, U16RefreshRate = 60, U16PixelDepth = 32 });
            topology.AddPath(Utils.CUIDEVICE_DFP1, new CThreePipe_CMode { U16HzRes = 1280, U16VtRes = 1024, U16RefreshRate = secondRefreshRate, U16PixelDepth = 32 });
            topology.AssigImpOrdinal();
            topology.AssignDefaultPosition();
            return topology;
        }
    }
}
