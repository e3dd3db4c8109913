using System;
using System.Windows.Forms;
using System.Security.Permissions;

namespace TraceTool.Classes
{
    class SystemInformationEx
    {
        /// <summary>
        /// Gets the color depth of the primary display or what the application can use of it
        /// through erroneous stuff like emulation mode
        /// </summary>
        /// <returns></returns>
        public static ColorDepth GetColorDepth()
        {
            // The cast only gives a named ColorDepth member for 4, 8, 16, 24 and 32; -1 and other
            // bit counts stay unnamed values.
            return (ColorDepth)GetColorDepthInt();
        }

        /// <summary>
        /// Gets the color depth of the primary display or what the application can use of it
        /// through erroneous stuff like emulation mode
        /// </summary>
        /// <returns></returns>
        public static int GetColorDepthInt()
        {
            IntPtr displayIC = IntPtr.Zero;
            SecurityPermission unmngCodePermission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
            // Asserts UnmanagedCode so callers with partial trust can reach GDI; the assert is not
            // reverted.
            unmngCodePermission.Assert();            
            // A null HWND gives a Graphics for the whole screen, i.e. the primary display.
            System.Drawing.Graphics gdi32 = System.Drawing.Graphics.FromHwnd(IntPtr.Zero);
            displayIC = gdi32.GetHdc();

            try
            {
                // Returns -1 when no device context could be obtained.
                if (displayIC != IntPtr.Zero)
                {
                    return NativeApi.GetDeviceCapsApi(displayIC, NativeApi.BITSPIXEL);
                }
            }
            finally
            {
                // The HDC has to be released before the Graphics is disposed.
                if (displayIC != IntPtr.Zero)
                {
                    gdi32.ReleaseHdc(displayIC);
                }

                if (gdi32 != null)
                {
                    gdi32.Dispose();
                }
            }

            return -1;
        }
    }

    class NativeApi
    {
        /// <summary>
        /// GDI index for the bits-per-pixel value of GetDeviceCaps.
        /// </summary>
        internal const int BITSPIXEL = 12;       // Number of bits per pixel

        [System.Runtime.InteropServices.DllImport("gdi32", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int GetDeviceCaps(
            IntPtr hDC,   // handle to DC
            int nIndex    // index of capability
        );

        internal static int GetDeviceCapsApi(IntPtr hDC, int index)
        {
            return GetDeviceCaps(hDC, index);
        }
    }
}
