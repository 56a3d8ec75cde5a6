/*
 * Shows a profile picker and, when a connection starts, lays a ConnectionStatus control over it
 * that runs the connect for the selected profile. On success the main connection and that profile
 * go to the client form and the overlay is removed. On abort the overlay is removed, except in
 * public mode with a logout password, where the right password is needed and anything else retries
 * the connection. The constructor wires every event and calls InitPanel before an instant connect,
 * so that connect's outcome is handled.
 */
using BOSClient.Forms;
using BOSCommon.Client.Data;
using System.Resources;
using System.Windows.Forms;
using UICommon.Common;
using UICommon.Panels;

namespace BOSClient.Panels
{
    public partial class ConnectionPanel : UICommon.Helpers.CMFormFullScreen
    {
        private IConnection mConnectionClass;
        private IConnection mInstallConnectionClass;
        /// <summary>
        /// Created once and reused on every connect. It is added to Controls when a connection
        /// starts and removed when the panel closes.
        /// </summary>
        private ConnectionStatus mConnectionPanel = new ConnectionStatus();
        private ClientForm mClient;
        private ConnectionProfile mCurrentProfile;
        /// <summary>
        /// Picks StartConnect rather than Connect on the overlay when the connection starts.
        /// </summary>
        private bool mReconnecting;
        private ResourceManager mResourceManager = new ResourceManager("BOSTranslations.Properties.Localization", System.Reflection.Assembly.Load("BOSTranslations"));

        public delegate void ConnectDelegate();

        public ConnectionPanel(IConnection connection, IConnection installConnection, ClientForm clientForm, ConnectionProfile currentProfile, bool instantConnect, bool reconnecting=false)
        {
            mClient = clientForm;
            mConnectionClass = connection;
            mInstallConnectionClass = installConnection;
            mCurrentProfile = currentProfile;
            mReconnecting = reconnecting;

            InitializeComponent();
            base.InitCMForm();
             
            this.profilePanel1.LoadPanel(mClient);
            this.profilePanel1.OnConnect += new ProfilePanel.OnConnectDelegate(profilePanel1_OnConnect);

            mConnectionPanel.ConnectionComplete += new ConnectionStatus.ConnectionCompleteDelegate(OnConnectionComplete);
            mConnectionPanel.ConnectionAbort += new ConnectionStatus.ConnectionAbortDelegate(OnConnectionAbort);
            mConnectionPanel.InitPanel(connection, mInstallConnectionClass, mCurrentProfile);

             if(instantConnect)
            {
                Connect();
            }
        }

        private void profilePanel1_OnConnect()
        {
            Connect();
        }

        public void Connect()
        {
            // Connect can be called off the UI thread, and StartConnection changes Controls, so
            // the call is re-run on the UI thread.
            if (this.InvokeRequired)
            {
                Invoke(new ConnectDelegate(Connect));
                return;
            }
            // With no profile selected, nothing happens and the user gets no message.
            if (profilePanel1.SelectedProfile == null)
            {
                return;
            }
            StartConnection();
        }

        public void Disconnect()
        {
            if (mConnectionClass != null)
            {
                mConnectionClass.Disconnect();
            }
            if (mInstallConnectionClass != null)
            {
                mInstallConnectionClass.Disconnect();
            }
        }

        public void StartConnection()
        {
            mConnectionPanel.Size = this.ClientSize;
            mConnectionPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(mConnectionPanel);
            // Both the overlay and profilePanel1 are docked to fill, so this keeps the overlay on
            // top.
            mConnectionPanel.BringToFront();
            if (mReconnecting)
            {
                mConnectionPanel.StartConnect(profilePanel1.SelectedProfile);
            }
            else
            {
                mConnectionPanel.Connect(profilePanel1.SelectedProfile);
            }
        }

        private void OnConnectionAbort()
        {
            // Both checks must hold: public mode on and a non-empty logout password.
            if (mClient.Settings.EnablePublicMode && !string.IsNullOrEmpty(mClient.Settings.LogoutPassword))
            {
                using PasswordForm passwordForm = new PasswordForm();
                passwordForm.ShowDialog(this);
                // A cancelled dialog and a wrong password both lead to another connect attempt.
                if (passwordForm.DialogResult == DialogResult.OK && passwordForm.Password == mClient.Settings.LogoutPassword)
                {
                    CloseConnectionPanel();
                }
                else
                {
                    Connect();
                }
            }
            else
            {
                CloseConnectionPanel();
            }
        }

        private void OnConnectionComplete()
        {
            // Only the main connection goes to the client form, not the install connection.
            mClient.OnConnected(mConnectionClass, this.profilePanel1.SelectedProfile);
            CloseConnectionPanel();
        }

        /// <summary>
        /// This only takes the overlay off the panel; it neither disconnects nor disposes it.
        /// </summary>
        public void CloseConnectionPanel()
        {
            this.Controls.Remove(mConnectionPanel);
        }

        public void AddProfile()
        {
            this.profilePanel1.AddProfile();
        }

        public void Translate()
        {
            this.profilePanel1.Translate();
        }

        public void SaveSettings()
        {
            this.profilePanel1.SaveSettings(false);
        }
    }
}
