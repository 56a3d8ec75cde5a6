/*
 * Starts osk.exe, found through the search path, without waiting for it to exit.
 */
using System.Diagnostics;

namespace UICommon.Helpers;

public static class OnScreenKeyboard
{
    public static void ShowOsk()
    {
        Process.Start("osk.exe");
    }
}
