/*
 * P/Invoke declarations for kernel32. The two directory calls write into a StringBuilder the
 * caller has sized with uSize, and return the length written, or the size needed when the buffer
 * is too small. LoadLibrary gives IntPtr.Zero on failure, and each module it loads needs a
 * matching FreeLibrary.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ServiceLibrary.HelperClasses
{
    /// <summary>
    /// The kernel32 calls Utils makes.
    /// </summary>
    internal static class Win32API
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        internal static extern uint GetWindowsDirectory(StringBuilder lpBuffer, uint uSize);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        internal static extern uint GetSystemDirectory(StringBuilder lpBuffer, uint uSize);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        internal static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll")]
        internal static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("kernel32.dll")]
        internal static extern ushort GetSystemDefaultLangID();
    }
}
