/*
 * Makes a WPF window's title bar dark through the Desktop Window Manager by setting dark mode, a
 * black caption and border, and light caption text on the window's native handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace CalneDex.Rmc260.Deck;

/// <summary>Dark window title bar (DWM): dark mode, black bar and border, light text.</summary>
public static class WindowTheme
{
    private const int DwmwaUseImmersiveDarkMode = 20;
    private const int DwmwaBorderColor = 34;
    private const int DwmwaCaptionColor = 35;
    private const int DwmwaTextColor = 36;

    [DllImport("dwmapi.dll", EntryPoint = "DwmSetWindowAttribute")]
    private static extern int DwmSetWindowAttribute(nint hwnd, int attribute, ref int value, int size);

    public static void Apply(Window window)
    {
        nint handle = new WindowInteropHelper(window).Handle;
        // The handle stays zero until WPF has created the native window, so calling Apply earlier
        // does nothing.
        if (handle == IntPtr.Zero)
        {
            return;
        }
        int darkMode = 1;
        int black = 0;
        // Colors are COLORREF values; all three channels are equal, so byte order does not matter.
        int textColor = 0xF2F2F2;
        DwmSetWindowAttribute(handle, DwmwaUseImmersiveDarkMode, ref darkMode, 4);
        DwmSetWindowAttribute(handle, DwmwaCaptionColor, ref black, 4);
        DwmSetWindowAttribute(handle, DwmwaBorderColor, ref black, 4);
        DwmSetWindowAttribute(handle, DwmwaTextColor, ref textColor, 4);
    }
}
