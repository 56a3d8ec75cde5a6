/*
 * Connects to a server for a chosen connection profile in a background task and reports each stage
 * through the SetConnectionStatus event. Connect stores the profile, creates a fresh cancellation
 * source, clears the abort flag and starts ConnectAsync without awaiting it. Disconnect sets the
 * abort flag and cancels that token. ConnectAsync resolves the server address, reads the server
 * version, stops if the server is newer than the installed client, then logs in and turns the
 * login result into a status. If SetConnectionStatus has no subscriber, the first invocation
 * throws, the general catch absorbs it, and nothing is reported.
 */
using System;
using System.Threading;
using System.Reflection;
using System.ServiceModel.Security;
using System.Resources;
using System.Threading.Tasks;
using UICommon.Common;
using BOSCommon.Client.Common;
using BOSCommon.Client.Data;
using BOSCommon.Services.Result;
using BOSCommon.Services.Params;

namespace BOSClient.Connection;

public class WebConnectClass : IConnection
{
    /// <summary>
    /// Translated texts come from the separately loaded BOSTranslations assembly; GetString returns
    /// null for a missing key, hence the null-forgiving operators below.
    /// </summary>
    private readonly ResourceManager mResourceManager = new ("BOSTranslations.Properties.Localization", Assembly.Load("BOSTranslations"));
    public event ConnectionStatusDelegate? SetConnectionStatus;
    public event ConnectedDelegate? Connected;
    public WebClient? WebService { get; set; }
    public LoginResult? LoginData { get; set; }
    public bool UpdateRequired { get; set; }
    public string? DeviceName { get; set; }
    public ClientForm? Client;
    /// <summary>
    /// Volatile because Disconnect sets it on the caller's thread while ConnectAsync may read it
    /// after an await on another thread; it silences error reports caused by a deliberate abort.
    /// </summary>
    private volatile bool mAborting;
    private ConnectionProfile? mProfile;
    private Task? mConnectionTask;
    private CancellationTokenSource? mCancellationTokenSource;

    public override string ToString()
    {
        return "Login";
    }

    public void Connect(ConnectionProfile profile)
    {
        mProfile = profile;
        mCancellationTokenSource = new CancellationTokenSource();
        mAborting = false;
        // The task is kept but never awaited; Disconnect only acts once this field is non-null.
        mConnectionTask = ConnectAsync(mCancellationTokenSource.Token);
    }

    public void Disconnect()
    {
        if (mConnectionTask != null)
        {
            mAborting = true;
            // Web calls that observe the token throw OperationCanceledException, which
            // ConnectAsync reports as TERMINATE rather than ERROR.
            mCancellationTokenSource?.Cancel();
        }
    }

    public void WriteConnectionStatus(ConnectionStatusFormState state, string message)
    {
        SetConnectionStatus?.Invoke(state, message, "");
    }

    public async Task ConnectAsync(CancellationToken cancellationToken)
    {
        try
        {
            SetConnectionStatus!.Invoke(ConnectionStatusFormState.CONNECTING, mResourceManager.GetString("Connecting")!, "");
            // Called before CurrentUrl is read and before the WebClient is built from the profile.
            mProfile!.GetServerAddress();

            SetConnectionStatus.Invoke(ConnectionStatusFormState.CONNECTING, mProfile.CurrentUrl!, "");
            WebService = new WebClient(mProfile);
            // A null result falls back to parsing the plain version string; if that also fails,
            // the bare exception reaches the general catch and shows a connection error.
            NuGet.Versioning.SemanticVersion? serverVersion = await WebService.GetServerSemanticVersion(cancellationToken);
            if (serverVersion == null)
            {
                if (!NuGet.Versioning.SemanticVersion.TryParse(await WebService.GetServerVersion(cancellationToken), out serverVersion))
                {
                    throw new Exception();
                }
            }

            if (Client != null)
            {
                Client.ServerVersion = serverVersion;
            }

            // Only a newer server blocks login: server 2.1.0 against client 2.0.5 stops here,
            // while an equal or older server continues. The server version goes in the third
            // argument.
            if (serverVersion > NuGet.Versioning.SemanticVersion.Parse(BOSCommon.Helpers.Instance.AssemblyInfo.GetInstalledVersion()))
            {
                SetConnectionStatus.Invoke(ConnectionStatusFormState.DIFFERENT_CLIENT_VERSION, mResourceManager.GetString("DifferentVersion") + " " + BOSCommon.Helpers.Instance.AssemblyInfo.GetAssemblyTitle() + ".", serverVersion.ToNormalizedString());
                return;
            }

            LoginData = await WebService.Login(new LoginParams() { DeviceName = DeviceName!, Password = mProfile.Password, UserName = mProfile.UserName, PreventSession = true }, cancellationToken);

            if (LoginData == null)
            {
                SetConnectionStatus?.Invoke(ConnectionStatusFormState.ERROR, mResourceManager.GetString("ConnectionError") + " " + mProfile.Name + @". ", "");
                return;
            }

            // A server still loading its configuration is shown as a connection error with the
            // URL, unless the user is already aborting.
            if (LoginData.Status == "ConfigurationLoading")
            {
                if (!mAborting)
                {
                    SetConnectionStatus?.Invoke(ConnectionStatusFormState.ERROR, mResourceManager.GetString("ConnectionError") + " " + mProfile.CurrentUrl, "");
                }
                return;
            }

            if (LoginData.Status == "LoginError")
            {
                SetConnectionStatus.Invoke(ConnectionStatusFormState.LOGIN_ERROR, mResourceManager.GetString("LoginError")!, "");
                return;
            }

            SetConnectionStatus.Invoke(ConnectionStatusFormState.CONNECTED, mResourceManager.GetString("Connected")!, "");
        }
        catch (SecurityNegotiationException)
        {
            // A failed security negotiation ends the attempt quietly with an empty message.
            SetConnectionStatus!.Invoke(ConnectionStatusFormState.TERMINATE, "", "");
        }
        catch (OperationCanceledException)
        {
            SetConnectionStatus!.Invoke(ConnectionStatusFormState.TERMINATE, "Operation cancelled.", "");
        }
        catch (Exception)
        {
            // Exceptions raised after Disconnect are expected and stay silent.
            if (!mAborting)
            {
                SetConnectionStatus?.Invoke(ConnectionStatusFormState.ERROR, mResourceManager.GetString("ConnectionError") + " " + mProfile!.Name + @". ", "");
            }
        }
    }
}
