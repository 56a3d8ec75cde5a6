/*
 * Hosts either a connection panel or, after a successful connect, a label describing that
 * connection, below a two-item menu. The constructor shows the panel. OnConnected is called from
 * outside with the profile used; it records CurrentProfile and swaps in the label. Reconnect
 * builds a fresh panel that starts from that profile. The menu follows the screen: Add profile is
 * enabled only with the panel, and Reconnect only with the label.
 */
using System.Reflection;
using System.Resources;
using BOSClient.Connection;
using BOSClient.Panels;
using BOSCommon.Client.Data;
using UICommon.Common;

namespace BOSClient;

/// <summary>
/// The main window: the connection screen until a login succeeds, then the connected state.
/// </summary>
public class ClientForm : Form
{
    private readonly ResourceManager mResourceManager = new("BOSTranslations.Properties.Localization", Assembly.Load("BOSTranslations"));
    private readonly ToolStripMenuItem mAddProfileItem = new();
    private readonly ToolStripMenuItem mReconnectItem = new();
    private readonly Label mConnectedLabel = new() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
    private ConnectionPanel? mConnectionPanel;

    public ClientSettings Settings { get; } = ClientSettings.Load();
    public NuGet.Versioning.SemanticVersion? ServerVersion { get; set; }
    public ConnectionProfile? CurrentProfile { get; private set; }

    public ClientForm()
    {
        Text = BOSCommon.Helpers.Instance.AssemblyInfo.GetAssemblyTitle();
        ClientSize = new Size(849, 548);
        mAddProfileItem.Text = mResourceManager.GetString("AddProfile");
        mAddProfileItem.Click += (sender, e) => mConnectionPanel!.AddProfile();
        mReconnectItem.Text = mResourceManager.GetString("Reconnect");
        mReconnectItem.Click += (sender, e) => ShowConnectionPanel(true);
        MainMenuStrip = new MenuStrip();
        MainMenuStrip.Items.Add(mAddProfileItem);
        MainMenuStrip.Items.Add(mReconnectItem);
        Controls.Add(MainMenuStrip);
        ShowConnectionPanel(false);
    }

    /// <summary>
    /// Each connection screen gets its own connection, so an old overlay never hears a new one.
    /// Reconnecting connects at once with the current profile.
    /// </summary>
    private void ShowConnectionPanel(bool reconnecting)
    {
        // Removing the label does nothing when it was never added, as on the first call from the
        // constructor.
        Controls.Remove(mConnectedLabel);
        mConnectionPanel?.Dispose();
        WebConnectClass connection = new() { Client = this, DeviceName = Environment.MachineName };
        mConnectionPanel = new ConnectionPanel(connection, null, this, CurrentProfile, reconnecting, reconnecting);
        Controls.Add(mConnectionPanel);
        mConnectionPanel.BringToFront();
        mConnectionPanel.Translate();
        mAddProfileItem.Enabled = true;
        mReconnectItem.Enabled = false;
    }

    public void OnConnected(IConnection connection, ConnectionProfile profile)
    {
        CurrentProfile = profile;
        // ServerVersion is set from outside; while it is still null, the second line ends right
        // after the ServerVersion text.
        mConnectedLabel.Text = mResourceManager.GetString("Connected") + ": " + profile.Name + ", " + profile.UserName + " @ " + profile.CurrentUrl + "\n" + mResourceManager.GetString("ServerVersion") + " " + ServerVersion;
        Controls.Remove(mConnectionPanel);
        Controls.Add(mConnectedLabel);
        // The label fills the form; bringing it to the front makes it dock last, into the space
        // left below the menu strip.
        mConnectedLabel.BringToFront();
        mAddProfileItem.Enabled = false;
        mReconnectItem.Enabled = true;
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        // On connect the panel is taken off the form but not disposed, so closing can still save
        // settings and disconnect through it.
        mConnectionPanel!.SaveSettings();
        mConnectionPanel.Disconnect();
        base.OnFormClosing(e);
    }
}
