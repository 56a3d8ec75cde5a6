/*
 * Lists the profiles from a ClientForm's settings and edits the selected one in a property grid;
 * the Connect button only raises OnConnect for the owner to act on. LoadPanel must run before
 * AddProfile or SaveSettings, which use the stored form. The list and the settings hold the same
 * profile objects, so grid edits change the settings directly, and SaveSettings writes them out.
 */
using System.Reflection;
using System.Resources;
using BOSClient;
using BOSCommon.Client.Data;

namespace UICommon.Panels;

/// <summary>
/// The client's profiles, the fields of the selected one and the Connect button.
/// </summary>
public class ProfilePanel : UserControl
{
    public delegate void OnConnectDelegate();
    public event OnConnectDelegate? OnConnect;
    private readonly ResourceManager mResourceManager = new("BOSTranslations.Properties.Localization", Assembly.Load("BOSTranslations"));
    private readonly ListBox mProfileList = new() { Dock = DockStyle.Left, Width = 250 };
    private readonly PropertyGrid mProfileGrid = new() { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
    private readonly Button mConnectButton = new() { Dock = DockStyle.Bottom, Height = 35 };
    private ClientForm? mClient;

    public ProfilePanel()
    {
        // The grid shows whatever is selected; when nothing is selected, SelectedProfile is null
        // and the grid empties.
        mProfileList.SelectedIndexChanged += (sender, e) => mProfileGrid.SelectedObject = SelectedProfile;
        // Writing the same object back into its slot makes the list redraw its text after an edit,
        // for example a renamed profile.
        mProfileGrid.PropertyValueChanged += (sender, e) => mProfileList.Items[mProfileList.SelectedIndex] = SelectedProfile;
        mConnectButton.Click += (sender, e) => OnConnect?.Invoke();
        Controls.Add(mProfileGrid);
        Controls.Add(mProfileList);
        Controls.Add(mConnectButton);
    }

    public bool EnableOffline { get; set; }

    public ConnectionProfile? SelectedProfile
    {
        get { return mProfileList.SelectedItem as ConnectionProfile; }
    }

    /// <summary>
    /// Selects the client's current profile, else the first.
    /// </summary>
    public void LoadPanel(ClientForm client)
    {
        mClient = client;
        mProfileList.Items.AddRange(client.Settings.Profiles.ToArray());
        mProfileList.SelectedItem = client.CurrentProfile ?? client.Settings.Profiles.FirstOrDefault();
    }

    public void AddProfile()
    {
        // The new profile goes into both the settings and the list so they stay aligned; selecting
        // it also loads it into the grid.
        ConnectionProfile profile = new() { Name = mResourceManager.GetString("NewProfile") };
        mClient!.Settings.Profiles.Add(profile);
        mProfileList.Items.Add(profile);
        mProfileList.SelectedItem = profile;
    }

    public void Translate()
    {
        mConnectButton.Text = mResourceManager.GetString("Connect");
    }

    /// <summary>
    /// Its only caller saves silently on close, so showMessage is not used.
    /// </summary>
    public void SaveSettings(bool showMessage)
    {
        mClient!.Settings.Save();
    }
}
