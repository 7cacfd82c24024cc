/*
 * Declares two user32 functions for P/Invoke: releasing a hot key registered for a window and id,
 * and sending a window message.
 */
using System;
using System.Runtime.InteropServices;

namespace Core
{
    public class Win32API
    {
        [DllImport("user32.dll")]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);
    }
}
