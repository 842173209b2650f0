/*
 * Shows up to four connected devices with their firmware versions, the software version and a
 * language picker backed by the current user's registry. The constructor fills device slots from
 * two parallel lists and makes sure the settings key exists. It maps the stored Language code to a
 * list index before attaching the selection handler. Changing the selection maps the index back to
 * a code, stores it as a string, re-applies text to the window's children and records the new code
 * in HID.Language.Lan.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace TorviTia
{
    /// <summary>
    /// settings.xaml 的互動邏輯
    /// </summary>
    public partial class SETTINGS : Window
    {
        /// <summary>
        /// Device[0] holds the entries passed to HID.Functions.GetFirmwareVer, and Device[1] the
        /// matching display strings, index for index. Device[1] needs at least as many entries as
        /// the slots being filled.
        /// </summary>
        public SETTINGS(ArrayList[] Device)
        {
            InitializeComponent();

            // Every slot starts collapsed, so with zero devices none show; the empty-list branch
            // below only repeats this.
            G1.Visibility = Visibility.Collapsed;
            G2.Visibility = Visibility.Collapsed;
            G3.Visibility = Visibility.Collapsed;
            G4.Visibility = Visibility.Collapsed;
            if (Device[0].Count == 0)
            {
                G1.Visibility = Visibility.Collapsed;
                G2.Visibility = Visibility.Collapsed;
                G3.Visibility = Visibility.Collapsed;
                G4.Visibility = Visibility.Collapsed;
            }
            else
            {
                // A count of 1 to 3 fills that many slots; 4 or more falls to default and fills
                // exactly four, ignoring later entries.
                switch (Device[0].Count)
                {
                    case(1):
                        T1.Text = Device[1][0].ToString();
                        // {0:000} pads to at least three digits, so firmware 7 shows as "1:007"
                        // and 123 as "1:123"; every slot uses the same "1:" prefix.
                        FVER.Content = "1:" + String.Format("{0:000}", HID.Functions.GetFirmwareVer(Device[0][0]));
                        G1.Visibility = Visibility.Visible;
                        break;
                    case (2):
                        T1.Text = Device[1][0].ToString();
                        FVER.Content = "1:" + String.Format("{0:000}", HID.Functions.GetFirmwareVer(Device[0][0]));
                        G1.Visibility = Visibility.Visible;
                        T2.Text = Device[1][1].ToString();
                        FVER1.Content = "1:" + String.Format("{0:000}", HID.Functions.GetFirmwareVer(Device[0][1]));
                        G2.Visibility = Visibility.Visible;
                        break;
                    case(3):
                        T1.Text = Device[1][0].ToString();
                        FVER.Content = "1:" + String.Format("{0:000}", HID.Functions.GetFirmwareVer(Device[0][0]));
                        G1.Visibility = Visibility.Visible;
                        T2.Text = Device[1][1].ToString();
                        FVER1.Content = "1:" + String.Format("{0:000}", HID.Functions.GetFirmwareVer(Device[0][1]));
                        G2.Visibility = Visibility.Visible;
                        T3.Text = Device[1][2].ToString();
                        FVER2.Content = "1:" + String.Format("{0:000}", HID.Functions.GetFirmwareVer(Device[0][2]));
                        G3.Visibility = Visibility.Visible;
                        break;
                    default:
                        T1.Text = Device[1][0].ToString();
                        FVER.Content = "1:" + String.Format("{0:000}", HID.Functions.GetFirmwareVer(Device[0][0]));
                        G1.Visibility = Visibility.Visible;
                        T2.Text = Device[1][1].ToString();
                        FVER1.Content = "1:" + String.Format("{0:000}", HID.Functions.GetFirmwareVer(Device[0][1]));
                        G2.Visibility = Visibility.Visible;
                        T3.Text = Device[1][2].ToString();
                        FVER2.Content = "1:" + String.Format("{0:000}", HID.Functions.GetFirmwareVer(Device[0][2]));
                        G3.Visibility = Visibility.Visible;
                        T4.Text = Device[1][3].ToString();
                        FVER3.Content = "1:" + String.Format("{0:000}", HID.Functions.GetFirmwareVer(Device[0][3]));
                        G4.Visibility = Visibility.Visible;
                        break;
                }
            }

            SVer.Content = Define.SoftWareVer;

            // CreateSubKey opens the key if it already exists, so these two lines make sure the
            // chain is there before the value is read.
            Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey("Alririo");
            Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Alririo", true).CreateSubKey("PredatorQuarterMaster");
            // A missing Language value comes back as null, which Convert.ToInt32 turns into 0, and
            // that falls to index 0; a stored value is a string, which ToInt32 parses.
            int i = System.Convert.ToInt32(Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Alririo", true).OpenSubKey("PredatorQuarterMaster", true).GetValue("Language"));
            // Several codes share an index: 9275 and 1035 give 7; 5179, 2077 and 1053 give 5; 12
            // and 1036 give 2. The reverse switch writes back one code per index, so a stored 1035
            // shows at index 7, and if index 7 is chosen again later it is saved as 9275.
            switch (i)
            {
                case 1033:
                    i = 0;
                    break;
                case 3084:
                    i = 1;
                    break;
                case 12:
                    i = 2;
                    break;
                case 1031:
                    i = 3;
                    break;
                case 1045:
                    i = 4;
                    break;
                case 5179:
                    i = 5;
                    break;
                case 1044:
                    i = 6;
                    break;
                case 9275:
                    i = 7;
                    break;
                case 1035:
                    i = 7;
                    break;
                case 1030:
                    i = 8;
                    break;
                case 1049:
                    i = 9;
                    break;
                case 1028:
                    i = 10;
                    break;
                case 1054:
                    i = 11;
                    break;
                case 2052:
                    i = 12;
                    break;
                case 1034:
                    i = 13;
                    break;
                case 2070:
                    i = 14;
                    break;
                case 2077:
                    i = 5;
                    break;
                case 1036:
                    i = 2;
                    break;
                case 1053:
                    i = 5;
                    break;
                default:
                    i = 0;
                    break;
            }
            // The handler is attached only after this assignment, so setting the initial index
            // neither writes the registry nor re-applies the language.
            LanguageList.SelectedIndex = i;
            this.LanguageList.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(LanguageList_SelectionChanged);
            // Same SetLanguage call shape as LiveUpdate, with 1033 as the first code and the
            // current Lan as the second.
            HID.Language.SetLanguage(Main.Children, 1033, HID.Language.Lan);
        }

        /// <summary>
        /// Both close paths return false; OK saves nothing, since a language choice is written as
        /// soon as it is selected.
        /// </summary>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void LanguageList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey("Alririo");
            Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Alririo", true).CreateSubKey("PredatorQuarterMaster");
            // Same ensure-then-open sequence as the constructor, so objRegistryKey is not null
            // even if the key was removed while the window was open.
            Microsoft.Win32.RegistryKey objRegistryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Alririo", true).OpenSubKey("PredatorQuarterMaster", true);

            int l = 0;
            // Inverse of the constructor's mapping: indexes 0 to 14 each give one code, and
            // anything else, including -1 for no selection, stores 1033.
            switch (LanguageList.SelectedIndex)
            {
                case 0:
                    l = 1033;
                    break;
                case 1:
                    l = 3084;
                    break;
                case 2:
                    l = 12;
                    break;
                case 3:
                    l = 1031;
                    break;
                case 4:
                    l = 1045;
                    break;
                case 5:
                    l = 5179;
                    break;
                case 6:
                    l = 1044;
                    break;
                case 7:
                    l = 9275;
                    break;
                case 8:
                    l = 1030;
                    break;
                case 9:
                    l = 1049;
                    break;
                case 10:
                    l = 1028;
                    break;
                case 11:
                    l = 1054;
                    break;
                case 12:
                    l = 2052;
                    break;
                case 13:
                    l = 1034;
                    break;
                case 14:
                    l = 2070;
                    break;
                default:
                    l = 1033;
                    break;
            }
            // Stored as a string; the constructor's Convert.ToInt32 parses it back into a number.
            objRegistryKey.SetValue("Language", l.ToString());
            // The previous code and the new one are passed in that order; Lan is then updated, so
            // the next change starts from the code just applied.
            HID.Language.SetLanguage(Main.Children, HID.Language.Lan, l);
            HID.Language.Lan = l;
        }
    }
}
