/*
 * Shows the progress of one connection. InitPanel subscribes to that connection's status callback,
 * and Connect or StartConnect then shows the profile name and starts connecting. Each status that
 * arrives, possibly on another thread, is moved to the UI thread and written to the message label.
 * CONNECTED raises ConnectionComplete, and TERMINATE raises ConnectionAbort. mConnecting records
 * whether the last status was CONNECTING, which decides what Cancel does. InitPanel must run
 * before either connect method, since both use the stored connection.
 */
using System.Reflection;
using System.Resources;
using BOSCommon.Client.Data;

namespace UICommon.Common;

/// <summary>
/// The overlay shown while connecting: the profile, the last status message and a Cancel button.
/// </summary>
public class ConnectionStatus : UserControl
{
    public delegate void ConnectionCompleteDelegate();
    public delegate void ConnectionAbortDelegate();
    public event ConnectionCompleteDelegate? ConnectionComplete;
    public event ConnectionAbortDelegate? ConnectionAbort;
    private readonly ResourceManager mResourceManager = new("BOSTranslations.Properties.Localization", Assembly.Load("BOSTranslations"));
    private readonly Label mProfileLabel = new() { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter };
    private readonly Label mMessageLabel = new() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
    private readonly Button mCancelButton = new() { Dock = DockStyle.Bottom, Height = 35 };
    private IConnection? mConnection;
    private bool mConnecting;

    public ConnectionStatus()
    {
        mCancelButton.Text = mResourceManager.GetString("Cancel");
        mCancelButton.Click += buttonCancel_Click;
        Controls.Add(mMessageLabel);
        Controls.Add(mProfileLabel);
        Controls.Add(mCancelButton);
    }

    public void InitPanel(IConnection connection, IConnection? installConnection, ConnectionProfile? profile)
    {
        mConnection = connection;
        connection.SetConnectionStatus += OnConnectionStatus;
    }

    /// <summary>
    /// Clears the previous message first; StartConnect alone leaves it on screen until the next
    /// status arrives.
    /// </summary>
    public void Connect(ConnectionProfile? profile)
    {
        mMessageLabel.Text = "";
        StartConnect(profile);
    }

    public void StartConnect(ConnectionProfile? profile)
    {
        mProfileLabel.Text = profile?.Name;
        mConnecting = true;
        // Needs InitPanel to have run; the null-forgiving mark only silences the warning, so a
        // null profile is passed on as it is.
        mConnection!.Connect(profile!);
    }

    private void OnConnectionStatus(ConnectionStatusFormState state, string message, string serverVersion)
    {
        // Status callbacks may come from a worker thread; BeginInvoke queues the same call on the
        // UI thread and returns without waiting for it.
        if (InvokeRequired)
        {
            BeginInvoke(new ConnectionStatusDelegate(OnConnectionStatus), state, message, serverVersion);
            return;
        }
        // Reset on every status, so after CONNECTED or any error the flag is false.
        mConnecting = state == ConnectionStatusFormState.CONNECTING;
        // Only a version mismatch adds the server version, for example the message, the
        // ServerVersion text and then "2.1.0".
        mMessageLabel.Text = state == ConnectionStatusFormState.DIFFERENT_CLIENT_VERSION ? message + " " + mResourceManager.GetString("ServerVersion") + " " + serverVersion : message;
        if (state == ConnectionStatusFormState.CONNECTED)
        {
            ConnectionComplete?.Invoke();
        }
        else if (state == ConnectionStatusFormState.TERMINATE)
        {
            ConnectionAbort?.Invoke();
        }
    }

    /// <summary>
    /// While connecting, the TERMINATE that follows Disconnect aborts; after an outcome, abort at once.
    /// </summary>
    private void buttonCancel_Click(object? sender, EventArgs e)
    {
        if (mConnecting)
        {
            mConnection?.Disconnect();
        }
        else
        {
            ConnectionAbort?.Invoke();
        }
    }
}
