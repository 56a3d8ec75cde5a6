/*
 * Drives ClientForm end to end against a local BOSServer.Server or a listener that never answers,
 * reaching controls by type and pressing them with PerformClick. WaitFor pumps the message loop so
 * status callbacks queued with BeginInvoke run on this thread, and it fails after 30 seconds.
 * Start saves a one-profile settings file only when given an address; otherwise the form loads
 * whatever the test's fresh folder holds.
 */
using System.Diagnostics;
using System.Net.Sockets;
using BOSClient.Forms;
using BOSClient.Panels;
using BOSCommon.Client.Data;
using UICommon.Common;
using UICommon.Panels;
using Xunit;

namespace BOSClient.Tests;

/// <summary>
/// Runs the main window under Xvfb with its settings file in a temporary folder.
/// </summary>
public class ClientFormTests : IDisposable
{
    private readonly string mFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

    public ClientFormTests()
    {
        Directory.CreateDirectory(mFolder);
        // xUnit builds a new instance for each test, so every test gets its own empty folder
        // before any form loads its settings.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", mFolder);
    }

    public void Dispose()
    {
        // Removes the saved settings and anything else a test wrote there, such as the keyboard
        // script.
        Directory.Delete(mFolder, true);
    }

    private static ClientForm Start(string? address = null, bool publicMode = false)
    {
        if (address != null)
        {
            // The profile uses admin:secret, the user StartServer always adds, and the settings
            // are saved before the form loads them.
            new ClientSettings { EnablePublicMode = publicMode, LogoutPassword = "bye", Profiles = { new ConnectionProfile { Name = "Test", ServerAddress = address, UserName = "admin", Password = "secret" } } }.Save();
        }
        ClientForm form = new();
        form.Show();
        return form;
    }

    private static void WaitFor(Func<bool> condition)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(watch.Elapsed.TotalSeconds < 30);
            // Runs queued UI work, including status updates posted from the connection's threads.
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    private static ConnectionPanel Panel(ClientForm form) => form.Controls.OfType<ConnectionPanel>().Single();

    private static ConnectionStatus? Overlay(ClientForm form) => Panel(form).Controls.OfType<ConnectionStatus>().SingleOrDefault();

    [Fact]
    public void ConnectsWithTheSavedProfileAndReconnects()
    {
        using ClientForm form = Start(ConnectionTests.StartServer("--version", "1.9.0"));
        Panel(form).Connect();
        // The connected label is the only Label placed directly on the form.
        WaitFor(() => form.Controls.OfType<Label>().Any());
        Label connected = form.Controls.OfType<Label>().Single();
        Assert.Contains("1.9.0", connected.Text);
        Assert.Same(form.Settings.Profiles[0], form.CurrentProfile);
        // Item 1 is Reconnect, which swaps the label out at once for a panel that connects again
        // with the same profile.
        form.MainMenuStrip.Items[1].PerformClick();
        // The label leaves the form synchronously and comes back only when the second connect
        // succeeds.
        Assert.Null(connected.Parent);
        WaitFor(() => connected.Parent == form);
    }

    [Fact]
    public void AddedProfileIsSavedOnCloseAndShownAtTheNextStart()
    {
        using (ClientForm form = Start())
        {
            Panel(form).AddProfile();
            form.Settings.Profiles.Single().ServerAddress = "server:8090";
            form.Close();
        }
        using ClientForm next = Start();
        // The profile saved when the first form closed must be selected in the next form's profile
        // panel.
        Assert.Equal("server:8090", Panel(next).Controls.OfType<ProfilePanel>().Single().SelectedProfile!.ServerAddress);
    }

    [Fact]
    public void CancelWhileConnectingClosesTheOverlay()
    {
        TcpListener listener = ConnectionTests.Hang();
        using ClientForm form = Start(listener.LocalEndpoint.ToString());
        Panel(form).Connect();
        // The listener never answers, so the overlay is still connecting when Cancel is pressed,
        // and it must then leave the panel.
        Overlay(form)!.Controls.OfType<Button>().Single().PerformClick();
        WaitFor(() => Overlay(form) == null);
        listener.Stop();
    }

    [Theory]
    [InlineData("bye", false)]
    [InlineData("wrong", true)]
    public void PublicModeAsksForTheLogoutPassword(string password, bool connectsAgain)
    {
        TcpListener listener = ConnectionTests.Hang();
        using ClientForm form = Start(listener.LocalEndpoint.ToString(), true);
        Panel(form).Connect();
        using System.Windows.Forms.Timer timer = new() { Interval = 50 };
        // Answering the password dialog from a timer still works if PerformClick does not return
        // while the dialog is open.
        timer.Tick += (sender, e) =>
        {
            PasswordForm? dialog = Application.OpenForms.OfType<PasswordForm>().SingleOrDefault();
            if (dialog != null)
            {
                timer.Stop();
                dialog.Controls.OfType<TextBox>().Single().Text = password;
                dialog.AcceptButton.PerformClick();
            }
        };
        timer.Start();
        Overlay(form)!.Controls.OfType<Button>().Single().PerformClick();
        WaitFor(() => !timer.Enabled);
        // Controls[0] of the overlay is its message label, added first; a wrong password keeps the
        // overlay connecting with the URL message, and the right one closes it.
        Assert.Equal(connectsAgain ? "http://" + listener.LocalEndpoint + "/" : null, Overlay(form)?.Controls[0].Text);
        listener.Stop();
    }

    [Fact]
    public void KeyboardButtonStartsTheOnScreenKeyboard()
    {
        string started = Path.Combine(mFolder, "started");
        // A shell script named osk.exe is put first on PATH; the file it touches shows that the
        // keyboard button ran it.
        File.WriteAllText(Path.Combine(mFolder, "osk.exe"), "#!/bin/sh\ntouch " + started + "\n");
        Process.Start("chmod", "+x " + Path.Combine(mFolder, "osk.exe")).WaitForExit();
        Environment.SetEnvironmentVariable("PATH", mFolder + ":" + Environment.GetEnvironmentVariable("PATH"));
        using PasswordForm dialog = new();
        dialog.Show();
        // The keyboard button is found by name among the buttons of the dialog's only Panel.
        Button keyboard = dialog.Controls.OfType<Panel>().Single().Controls.OfType<Button>().Single(button => button.Name == "buttonKeyboard");
        Assert.Equal(ConnectionTests.Resources.GetString("Keyboard"), keyboard.Text);
        keyboard.PerformClick();
        WaitFor(() => File.Exists(started));
    }
}
