/*
 * Connection states; ConnectionStatus treats every one but CONNECTING as an outcome.
 */
namespace UICommon.Common;

public enum ConnectionStatusFormState
{
    CONNECTING,
    CONNECTED,
    LOGIN_ERROR,
    ERROR,
    DIFFERENT_CLIENT_VERSION,
    TERMINATE
}
