/*
 * Checks the status sequence WebConnectClass reports, against a local BOSServer.Server on a free
 * port or a listener that never answers. Connect collects every status under a lock, since
 * statuses can arrive on other threads, and returns after the first status that is not CONNECTING,
 * failing after 30 seconds. Parallel runs are turned off for the assembly because the tests change
 * process-wide environment variables and listen on local ports.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using BOSClient.Connection;
using BOSCommon.Client.Data;
using UICommon.Common;
using Xunit;
using static UICommon.Common.ConnectionStatusFormState;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BOSClient.Tests;

public class ConnectionTests
{
    internal static readonly ResourceManager Resources = new("BOSTranslations.Properties.Localization", Assembly.Load("BOSTranslations"));

    /// <summary>
    /// Starts the server stand-in with the user admin:secret on a free port; returns its address.
    /// </summary>
    internal static string StartServer(params string[] args)
    {
        string port = FreePort().ToString();
        // admin:secret comes last, so the argument loop's default branch adds it as a user.
        BOSServer.Server server = new(args.Concat(new[] { "--port", port, "admin:secret" }).ToArray());
        // Serve loops forever, so it runs on a pool thread for the rest of the test run.
        Task.Run(server.Serve);
        return "127.0.0.1:" + port;
    }

    /// <summary>
    /// A listener that takes connections and never answers.
    /// </summary>
    internal static TcpListener Hang()
    {
        // Port 0 lets the system choose; connections complete into the backlog but are never
        // accepted or answered.
        TcpListener listener = new(IPAddress.Loopback, 0);
        listener.Start();
        return listener;
    }

    private static int FreePort()
    {
        TcpListener listener = Hang();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private static List<(ConnectionStatusFormState State, string Message, string Version)> Connect(string address, string password = "secret", WebConnectClass? connection = null, bool disconnect = false)
    {
        connection ??= new WebConnectClass { DeviceName = Environment.MachineName };
        List<(ConnectionStatusFormState, string, string)> statuses = new();
        using ManualResetEventSlim done = new();
        ConnectionStatusDelegate handler = (state, message, version) =>
        {
            lock (statuses) statuses.Add((state, message, version));
            // Any other state ends the wait, for example CONNECTED after two CONNECTING messages.
            if (state != CONNECTING) done.Set();
        };
        connection.SetConnectionStatus += handler;
        connection.Connect(new ConnectionProfile { Name = "Test", ServerAddress = address, UserName = "admin", Password = password });
        // Runs while the listener still has not answered, so the connection is still in progress.
        if (disconnect) connection.Disconnect();
        Assert.True(done.Wait(30000));
        connection.SetConnectionStatus -= handler;
        return statuses;
    }

    [Fact]
    public void RightPasswordConnects()
    {
        string address = StartServer();
        // A successful connect reports CONNECTING with the Connecting text, then CONNECTING with
        // the URL, then CONNECTED, with the version always empty.
        Assert.Equal(new[] { (CONNECTING, Resources.GetString("Connecting"), ""), (CONNECTING, "http://" + address + "/", ""), (CONNECTED, Resources.GetString("Connected"), "") }, Connect(address));
    }

    [Fact]
    public void WrongPasswordIsLoginError()
    {
        Assert.Equal((LOGIN_ERROR, Resources.GetString("LoginError"), ""), Connect(StartServer(), "wrong").Last());
    }

    [Fact]
    public void OnlyNewerServerBlocksLogin()
    {
        // Server 2.1.0 blocks with its version in the third field, while 2.0.5 connects.
        Assert.Equal((DIFFERENT_CLIENT_VERSION, Resources.GetString("DifferentVersion") + " BOSClient.", "2.1.0"), Connect(StartServer("--version", "2.1.0")).Last());
        Assert.Equal(CONNECTED, Connect(StartServer("--version", "2.0.5")).Last().State);
    }

    [Fact]
    public void PlainVersionIsUsedAndUnparsableIsError()
    {
        // With --plain-version the semantic-version call gets 404, so the version comes from
        // GetServerVersion; "2.x" then gives ERROR.
        Assert.Equal("2.1.0", Connect(StartServer("--plain-version", "--version", "2.1.0")).Last().Version);
        Assert.Equal(ERROR, Connect(StartServer("--plain-version", "--version", "2.x")).Last().State);
    }

    [Fact]
    public void LoadingServerAndNoServerAreErrors()
    {
        string loading = StartServer("--loading-seconds", "600");
        // A server still loading answers ConfigurationLoading, which shows as an error with the
        // URL; with no server at all, the error names the profile instead.
        Assert.Equal((ERROR, Resources.GetString("ConnectionError") + " http://" + loading + "/", ""), Connect(loading).Last());
        Assert.Equal((ERROR, Resources.GetString("ConnectionError") + " Test. ", ""), Connect("127.0.0.1:" + FreePort()).Last());
    }

    [Fact]
    public void DisconnectWhileConnectingTerminatesAndAnEmptyAddressIsErrorAfterIt()
    {
        TcpListener listener = Hang();
        WebConnectClass connection = new() { DeviceName = Environment.MachineName };
        // The terminated connection is reused and still reports ERROR for an empty address.
        Assert.Equal(TERMINATE, Connect(listener.LocalEndpoint.ToString(), connection: connection, disconnect: true).Last().State);
        Assert.Equal(ERROR, Connect("", connection: connection).Last().State);
        listener.Stop();
    }

    [Fact]
    public void FailedSecureHandshakeTerminatesWithoutMessage()
    {
        // An https address to this plain HTTP server ends with TERMINATE and an empty message and
        // version.
        Assert.Equal((TERMINATE, "", ""), Connect("https://" + StartServer()).Last());
    }
}
