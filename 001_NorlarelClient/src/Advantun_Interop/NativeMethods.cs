using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Norlarel.Client.Advantun_Interop
{
    internal static class NativeMethods
    {
        /// <summary>
        /// True when the handle names an existing window. Off Windows there is no user32, so the
        /// handle is looked up among the process's own live controls.
        /// </summary>
        public static bool IsWindow(int handle)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                return IsWindow(new IntPtr(handle));
            }
            return Control.FromHandle(new IntPtr(handle)) != null;
        }

        [DllImport("user32")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool IsWindow(IntPtr hWnd);
    }
}
