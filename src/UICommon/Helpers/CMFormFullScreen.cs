/*
 * Base control whose InitCMForm makes it fill its parent.
 */
namespace UICommon.Helpers;

public class CMFormFullScreen : UserControl
{
    protected void InitCMForm()
    {
        Dock = DockStyle.Fill;
    }
}
