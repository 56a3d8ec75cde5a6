/*
 * Message, mouse-activation and monitor-power values in one int enum; MA_ACTIVATEANDEAT and
 * MONITOR_OFF share the value 2.
 */
namespace BOSClient.Helpers;

public enum Win32Messages : int
{
    MONITOR_ON = -1,
    MA_ACTIVATE = 0x1,
    MA_ACTIVATEANDEAT = 0x2,
    MONITOR_OFF = 0x2,
    MA_NOACTIVATE = 0x3,
    MA_NOACTIVATEANDEAT = 0x4,
    WM_MOUSEMOVE = 0x200,
    WM_MOUSEACTIVATE = 0x0021,
    WM_SYSCOMMAND = 0x0112,
    SC_MONITORPOWER = 0xF170,
    WM_NCHITTEST = 0x84
}
