/*
 * Renames the game's window on Windows. FindWindow locates the window whose title equals the
 * product name, and SetWindowTextW writes the new Unicode title to it.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class WindowsSetTitle
{
    [DllImport("user32.dll", CharSet=CharSet.Unicode)]
    public static extern bool SetWindowTextW(IntPtr hwnd, [MarshalAs(UnmanagedType.LPWStr)] string lpString);

    [DllImport("user32.dll")]
    public static extern IntPtr FindWindow(string className, string windowName);

    public static void SetWindowTitle(string title)
    {
        // The lookup matches the product name, so after one rename a later call no longer finds
        // the window by that title.
        IntPtr windowHandle = FindWindow( null, Application.productName);
        SetWindowTextW(windowHandle, title);
    }
}
