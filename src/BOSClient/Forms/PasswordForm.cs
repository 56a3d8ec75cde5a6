/*
 * Dialog that asks for a logout password, with OK and Cancel bound to dialog results and a button
 * that opens the on-screen keyboard.
 */
using System.Reflection;
using System.Resources;

namespace BOSClient.Forms;

public partial class PasswordForm : Form
{
    private ResourceManager mResourceManager = new ("BOSTranslations.Properties.Localization", Assembly.Load("BOSTranslations"));

    public PasswordForm()
    {
        InitializeComponent();
        // Runs after InitializeComponent so that translated texts replace the designer defaults.
        label1.Text = mResourceManager.GetString("LogoutPassword");
        buttonOK.Text = mResourceManager.GetString("OK");
        buttonCancel.Text = mResourceManager.GetString("Cancel");
        buttonKeyboard.Text = mResourceManager.GetString("Keyboard");
    }

    public string Password
    {
        get { return textBox1.Text; }
    }

    private void buttonKeyboard_Click(object? sender, EventArgs e)
    {
        UICommon.Helpers.OnScreenKeyboard.ShowOsk();
    }
}
