/*
 * Mirrors the Win32 MSG structure field for field, in sequential layout, so its memory matches the
 * native record.
 */
using System;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Helpers
{
    [StructLayout(LayoutKind.Sequential)]
    public struct MSG
    {
        public IntPtr hWnd;
        public uint message;
        public IntPtr wParam;
        public IntPtr lParam;
        public uint time;
        public POINT pt;
    }
}
