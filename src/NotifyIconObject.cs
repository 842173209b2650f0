using System.Windows.Forms;

namespace TorviTia
{
    /// <summary>
    /// The tray icon: it brings the hidden window back, and its "Exit" is the program's only way
    /// out.
    /// </summary>
    internal static class NotifyIconObject
    {
        private static NotifyIcon Icon;

        internal static void StartNotifyIcon(System.Windows.Window Window)
        {
            Icon = new NotifyIcon();
            Icon.Icon = Properties.Resources.AppIcon;
            Icon.Text = Window.Title;
            Icon.DoubleClick += delegate { ShowWindow(Window); };
            Icon.ContextMenu = new ContextMenu(new MenuItem[]
            {
                new MenuItem(HID.Language.GetText("Open", 1033, HID.Language.Lan), delegate { ShowWindow(Window); }),
                // Window_Closing then removes the icon and stops the panels.
                new MenuItem(HID.Language.GetText("Exit", 1033, HID.Language.Lan), delegate { Window.Close(); })
            });
            Icon.Visible = true;
        }

        internal static void CloseNotifyIcon()
        {
            Icon.Visible = false;
            Icon.Dispose();
        }

        private static void ShowWindow(System.Windows.Window Window)
        {
            Window.Show();
            Window.WindowState = System.Windows.WindowState.Normal;
            Window.Activate();
        }
    }
}
