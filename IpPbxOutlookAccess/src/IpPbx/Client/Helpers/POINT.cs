/*
 * Two 32-bit integers in sequential layout, matching the Win32 POINT structure for native interop.
 */
using System.Runtime.InteropServices;

namespace IpPbx.Client.Helpers
{
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int X;
        public int Y;

        public POINT(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }
    }
}
