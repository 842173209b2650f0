/*
 * A modal window that shows a title and a message with an info or warning icon. Its OK and Cancel
 * buttons report the choice to the caller through DialogResult.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace TorviTia
{
    /// <summary>
    /// Interaction logic for MessageDialog.xaml
    /// </summary>
    public partial class MessageDialog : Window
    {
        public MessageDialog(string Ti, string Message, bool warning)
        {
            InitializeComponent();
            MessageBOX.Text = Message;
            Tit.Text = Ti;

            // When warning is false, the info icon is shown in place of the warning icon;
            // otherwise both keep the visibility set in markup.
            if (!warning)
            {
                InfoIcon.Visibility = System.Windows.Visibility.Visible;
                WarningIcon.Visibility = System.Windows.Visibility.Hidden;
            }

            HID.Language.SetLanguage(Main.Children, 1033, HID.Language.Lan);

        }



        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // With a window opened by ShowDialog, setting DialogResult closes it, and ShowDialog
            // returns this value.
            this.DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            this.DialogResult = null;
        }

    }
}
