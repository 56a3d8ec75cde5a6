/*
 * Declares user32 P/Invoke entry points for releasing mouse capture, locking window redraw and
 * sending window messages.
 */
using System.Runtime.InteropServices;

namespace BOSClient.Helpers;

public static class MonitorManagement
{
    [DllImport("user32.dll")]
    public static extern bool ReleaseCapture();

    [DllImport("user32.dll")]
    public static extern bool LockWindowUpdate(nint hWndLock);

    /// <summary>
    /// Same native function under a second name; LockWindowUpdate unlocks when it is given a zero
    /// handle.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "LockWindowUpdate")]
    public static extern bool UnLockWindowUpdate(nint hWndLock);

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    public static extern int SendMessage(Int32 hWnd, Int32 Msg, Int32 wParam, Int32 lParam);
}
