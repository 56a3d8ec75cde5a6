using BOSCommon.Client.Data;

namespace UICommon.Common;

/// <summary>
/// The third argument is the server version on DIFFERENT_CLIENT_VERSION and empty otherwise.
/// </summary>
public delegate void ConnectionStatusDelegate(ConnectionStatusFormState state, string message, string serverVersion);

public delegate void ConnectedDelegate();

public interface IConnection
{
    event ConnectionStatusDelegate? SetConnectionStatus;

    void Connect(ConnectionProfile profile);

    void Disconnect();
}
