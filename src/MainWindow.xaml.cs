/*
 * Hosts the main window of a single-instance device configuration app. It plays a splash
 * animation, scans HID devices, and builds one settings user control per device found. The
 * constructor hands off to an already running copy through a window handle kept in the current
 * user's registry. Window_Loaded stores that handle, hooks WndProc, registers raw input and starts
 * the animation timer, and the last animation frame starts the device scan timer. Device-change
 * messages restart that timer, and each scan rebuilds the controls in Main and the four
 * RadioButtons in Device, which stay index-matched so ShowDevice can pick a control by button. Raw
 * input, language changes, hiding and closing are passed on to every control in Main.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Drawing;
using Microsoft.Win32;

namespace TorviTia
{
    /// <summary>
    /// MainWindow.xaml 的互動邏輯
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Scan result from HID.HIDFunction.ListForHidDevice, null until the first scan. Column 0
        /// holds the device paths and its Count is used as the device count; column 1 gives the
        /// button captions, column 5 the SN value and column 6 a second path, each indexed by
        /// device.
        /// </summary>
        private System.Collections.ArrayList[] ListDevice;
        /// <summary>
        /// Current splash frame, raised by one per PredatorAnime tick and reset to 0 after the last
        /// frame.
        /// </summary>
        private double AnimeCount = 0;
        private const double AnimeMaxCount = 75;
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern int GetWindowThreadProcessId(IntPtr handle, out int processId);
        [System.Runtime.InteropServices.DllImport("user32")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        private const int SW_RESTORE = 9;
        private const int SW_SHOWNORMAL = 1;
        /// <summary>
        /// Used by a second copy of the program to send WM_USERCHANGED to the window of the copy
        /// already running.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern long SendMessage(IntPtr hWnd, uint Msg, uint wParam, uint lParam);
        /// <summary>
        /// Used here as the signal a second copy sends; WndProc answers it by showing this window.
        /// </summary>
        private const int WM_USERCHANGED = 0x0054;
        /// <summary>
        /// Passed to GetRawInputDeviceInfo to ask for the device's name string.
        /// </summary>
        private const uint RIDI_DEVICENAME = 0x20000007;
        /// <summary>
        /// Last mouse position relative to this window, set by Window_MouseMove and checked before
        /// DragMove.
        /// </summary>
        private System.Windows.Point WindowMouseXY;

        /// <summary>
        /// Runs one device scan per Start, because its tick handler stops it; WndProc and the
        /// animation restart it.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer StartListDevice = new System.Windows.Threading.DispatcherTimer();
        private System.Windows.Threading.DispatcherTimer PredatorAnime = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// The four device selector buttons; slot i shows device i of ListDevice, and its control
        /// is Main.Children[i].
        /// </summary>
        private System.Windows.Controls.RadioButton[] Device = new System.Windows.Controls.RadioButton[4];
        /// <summary>
        /// Set through the WriteStatus delegate each child control receives; when true, hiding the
        /// window first asks whether to save.
        /// </summary>
        private bool DataWrite = false;
        private void ChildUINeedDataWrite(bool B)
        {
            DataWrite=B;
        }
        //設定視窗 APP 要不定時的處理The device's change in USB ports》
        private void SetWinFormControl()
        {

            // A 1 ms interval makes the first scan come right after Start; StartListDevice_Tick
            // raises it to 3 s for later rescans.
            StartListDevice.Interval = new TimeSpan(0, 0, 0, 0, 1);
            // Each call adds the handlers again, so this must run once, as Window_Loaded does.
            StartListDevice.Tick += new System.EventHandler(StartListDevice_Tick);
            PredatorAnime.Interval = new TimeSpan(0, 0, 0, 0, 1);
            PredatorAnime.Tick+=new EventHandler(PredatorAnime_Tick);
        }

        //設定Device到 UserControl裡
        private void SetDevicetoUserControl(int SN, string strDevicePath,string strDevicePath2,int Num)
        {
            // SN picks which of the three control types is built, and only the control for 0x67C0
            // takes strDevicePath2. An SN matching no case adds no control and leaves the button
            // unstyled, so Main.Children then has fewer entries than visible buttons.
            switch (SN)
            {
                case 0x6740://300
                case 0x6780://500
                    TorviTia500.MainUserControl UserControl500 = new TorviTia500.MainUserControl();
                    // Controls start hidden; ShowDevice later shows the one whose button is
                    // selected.
                    UserControl500.Visibility = System.Windows.Visibility.Hidden;
                    UserControl500.SetDevicePath(strDevicePath, SN, new TorviTia500.MainUserControl.WriteStatus(ChildUINeedDataWrite));
                    // Besides the direct calls from WndProc, this control's GetHIDRawData is
                    // handed to the Functions class of its namespace as the raw data callback.
                    TorviTia500.Functions.SetRawDataCallBack(UserControl500.GetHIDRawData);
                    // Controls are added in the order of Num, so each one lands at the same index
                    // as its button in Device.
                    Main.Children.Add(UserControl500);
                    // The button style is looked up by resource key; FindResource throws if no
                    // resource has that key.
                    Device[Num].Style = (Style)FindResource("TorviTia500");
                    break;
                case 0x67C0://300-2PAR
                    TorviTia300.MainUserControl UserControl300 = new TorviTia300.MainUserControl();
                    UserControl300.Visibility = System.Windows.Visibility.Hidden;
                    UserControl300.SetDevicePath(strDevicePath, strDevicePath2, SN, new TorviTia300.MainUserControl.WriteStatus(ChildUINeedDataWrite));
                    TorviTia300.Functions.SetRawDataCallBack(UserControl300.GetHIDRawData);
                    Main.Children.Add(UserControl300);
                    Device[Num].Style = (Style)FindResource("TorviTia300");
                    break;
                case 0x7780://510
                case 0x7700://510-2PAR
                case 0x7600://510_Splite-2PAR
                case 0x77C0://510-LOGO
                    TorviTia510.MainUserControl UserControl510 = new TorviTia510.MainUserControl();
                    UserControl510.Visibility = System.Windows.Visibility.Hidden;
                    UserControl510.SetDevicePath(strDevicePath, SN, new TorviTia510.MainUserControl.WriteStatus(ChildUINeedDataWrite));
                    TorviTia510.Functions.SetRawDataCallBack(UserControl510.GetHIDRawData);
                    Main.Children.Add(UserControl510);
                    Device[Num].Style = (Style)FindResource("TorviTia510");
                    break;
            }
        }

        //ＨＩＤ資料ＰＵＳＨＥＲ
        //將資料讀進來
        private IntPtr WndProc(System.IntPtr hwnd, int Msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Only DBT_DEVNODES_CHANGED starts a rescan; other device-change codes return without
            // action.
            if (Msg == 537) // WM_DEVICECHANGE
            {
                // What WParam's values mean ...
                // 7 = DBT_DEVNODES_CHANGED - Indicates that a device has been added to or removed from the system.
                int msg = wParam.ToInt32();

                if (msg == 7)
                {
                    // Starting only when stopped merges a burst of change messages into one scan.
                    // That scan runs one interval after the first message, which is 3 s once the
                    // first scan has run.
                    if (StartListDevice.IsEnabled == false) StartListDevice.Start();
                }
                return IntPtr.Zero;
            }

            // 255 = WM_INPUT
            if (Msg == 255)
            {
                // GetRawInputDeviceInfo is called twice: first with a null buffer to get the
                // needed size into pcbSize, then with a buffer of that size to get the name.
                uint pcbSize = 0;

                // Element [0][2] of the parsed input is used as the device handle whose name is
                // looked up.
                System.Collections.ArrayList[] arrayRawInputList = HID.Rawinput.GetRawData(lParam);

                HID.Rawinput.GetRawInputDeviceInfo((IntPtr)arrayRawInputList[0][2], RIDI_DEVICENAME, IntPtr.Zero, ref pcbSize);
                IntPtr pData = Marshal.AllocHGlobal((int)pcbSize);
                HID.Rawinput.GetRawInputDeviceInfo((IntPtr)arrayRawInputList[0][2], RIDI_DEVICENAME, pData, ref pcbSize);
                // The name is read as an ANSI string and the buffer is freed at once, so no
                // unmanaged memory outlives the message.
                string deviceName = Marshal.PtrToStringAnsi(pData);
                Marshal.FreeHGlobal(pData);

                // Every control in Main gets the input along with the device name; the controls
                // are told apart by the text their ToString returns.
                int B = Main.Children.Count;
                for (int A = 0; A < B; A++)
                {
                    string StrCheck = Main.Children[A].ToString();
                    if (StrCheck == "TorviTia500.MainUserControl")
                    {
                        ((TorviTia500.MainUserControl)Main.Children[A]).GetHIDRawData(arrayRawInputList, deviceName);
                    }
                    else if (StrCheck == "TorviTia300.MainUserControl")
                    {
                        ((TorviTia300.MainUserControl)Main.Children[A]).GetHIDRawData(arrayRawInputList, deviceName);
                    }
                    else if (StrCheck == "TorviTia510.MainUserControl")
                    {
                        ((TorviTia510.MainUserControl)Main.Children[A]).GetHIDRawData(arrayRawInputList, deviceName);
                    }
                }
                return IntPtr.Zero;
            }

            // A second copy sends this from its constructor, so a hidden or tray-only window comes
            // back into view.
            if (Msg == WM_USERCHANGED)
            {
                Show();
                return IntPtr.Zero;
            }
            // handled is left false on every path, so all messages, including those handled above,
            // still reach default processing.
            return IntPtr.Zero;

        }
        /// <summary>
        /// Writes Key=Value as a string under Software in the current user's hive, creating the two
        /// nested subkeys first; returns false if any registry step throws a SystemException.
        /// </summary>
        private bool SetRegSetting(string Key, string Value)
        {
            try
            {
                // CreateSubKey opens the key if it already exists, so the OpenSubKey chains below
                // always find their keys.
                Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey("Alririo");
                Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Alririo", true).CreateSubKey("PredatorQuarterMaster");
                Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Alririo", true).OpenSubKey("PredatorQuarterMaster", true).SetValue(Key,Value);
            }
            catch (System.SystemException)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reads Key from the same subkey and returns its text. A missing value makes ToString
        /// throw a NullReferenceException, which is a SystemException, so the result is then the
        /// empty string, as on any registry failure.
        /// </summary>
        private string GetRegSetting(string Key)
        {
            string Str = "";
            try
            {
                Registry.CurrentUser.OpenSubKey("Software", true).CreateSubKey("Alririo");
                Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Alririo", true).CreateSubKey("PredatorQuarterMaster");
                Str = Registry.CurrentUser.OpenSubKey("Software", true).OpenSubKey("Alririo", true).OpenSubKey("PredatorQuarterMaster", true).GetValue(Key).ToString();
                
            }
            catch (System.SystemException)
            {
                return "";
            }
            return Str;
        }

        public MainWindow()
        {
            System.Diagnostics.Process thisProc = System.Diagnostics.Process.GetCurrentProcess();
            // Copies are found by process name, so a count above one means another process with
            // the same name is running.
            System.Diagnostics.Process[] thisProcs = System.Diagnostics.Process.GetProcessesByName(thisProc.ProcessName);//获取指定进程名的进程
            if (thisProcs.Length > 1)
            {
                for (int i = 0; i < thisProcs.Length; i++)
                {
                    if (thisProcs[i].Id != thisProc.Id)
                    {
                        // This signals the copy that is already running, through the window handle
                        // that copy stored in Window_Loaded. Its WndProc answers by showing its
                        // window. This copy then exits before any window of its own is built, also when
                        // no handle is stored yet and there is nothing to signal.
                        try
                        {
                            SendMessage((IntPtr)Convert.ToInt32(GetRegSetting("WindowHandle")), WM_USERCHANGED, 0, 0);
                        }
                        catch (System.FormatException) {}
                    }
                }
                // Exits with this process's current exit code before InitializeComponent, so a
                // second copy never builds a window.
                Environment.Exit(Environment.ExitCode);
                return;
            }
            else
            {
                InitializeComponent();
                // Language strings are loaded and applied to Main1's children, going from code
                // 1033 to the selected HID.Language.Lan.
                HID.Language.LoadLanguageFile();
                HID.Language.SetLanguage(Main1.Children, 1033, HID.Language.Lan);
                noDevice.Visibility = Visibility.Hidden;
                Device1.Visibility = Visibility.Collapsed;
                Device2.Visibility = Visibility.Collapsed;
                Device3.Visibility = Visibility.Collapsed;
                Device4.Visibility = Visibility.Collapsed;
                // The buttons are kept in Device, then removed from Main if they are its children.
                // Main is left holding device controls only, so index i in Main lines up with
                // Device[i].
                Device[0] = Device1;
                Device[1] = Device2;
                Device[2] = Device3;
                Device[3] = Device4;
                Main.Children.Remove(Device1);
                Main.Children.Remove(Device2);
                Main.Children.Remove(Device3);
                Main.Children.Remove(Device4);
                // The main content stays invisible until the splash animation ends.
                MainX.Opacity = 0.0;
            }
        }
        private void PredatorAnime_Tick(object sender, EventArgs e)
        {
            AnimeCount = AnimeCount+1;
            // Example: on the seventh tick this gives "07" and loads splash_007.png; frames run
            // from 01 to 75.
            string FrameNumber = string.Format("{0:00}", AnimeCount);
            LabelSet.BackGround(AnimeArea, new Uri("pack://application:,,,/Resources/splash_0" + FrameNumber + ".png"));
            // On frame 75 the content shows, the splash hides and the first scan starts; resetting
            // the counter lets a later Start replay from frame 01.
            if (AnimeCount == AnimeMaxCount)
            {
                MainX.Opacity = 1.0;
                AnimeCount = 0;
                PredatorAnime.Stop();
                Anime.Visibility = System.Windows.Visibility.Hidden;
                StartListDevice.Start();
            }
        }

        //掃描抓取設備
        private void StartListDevice_Tick(object sender, EventArgs e)
        {
            // Stopping first makes one tick run one scan; the 3 s interval then applies to every
            // later Start from WndProc.
            StartListDevice.Stop();
            StartListDevice.Interval = new TimeSpan(0, 0, 0, 3, 0);//完成	            

            int A = 0;
            //自動搜尋

            //A = 偵測前裝置數量 
            if (ListDevice != null) { A = ListDevice[0].Count; }
            ListDevice = HID.HIDFunction.ListForHidDevice();
            //B = 偵測後裝置數量
            StartListDevice.Stop();
            
            //偵測前裝置數量等於偵測後裝置數量，並且大於0
            //已經存在，不繪裝置
            if (!(A == ListDevice[0].Count) || (ListDevice[0].Count == 0))
            {
                A = ListDevice[0].Count;
                
                //偵測前裝置數量等於0
                if (A == 0)
                {
                    // With no devices left, windows owned by this one, such as the SETTINGS
                    // dialog, are closed.
                    foreach (var window in this.OwnedWindows) { ((Window)window).Close(); }
                }
                this.Focus();
                // Every control is discarded and rebuilt from the new list in list order, and
                // every button is reset before the visible ones are set up again.
                Main.Children.Clear();
                for (int C = 0; C < Device.Length; C++)
                {
                    Device[C].Visibility = Visibility.Collapsed;
                    Device[C].IsChecked = false;
                }
                // Only counts 1 to 4 build controls, one per Device button; a larger count matches
                // no case, leaving Main empty and every button collapsed.
                switch (ListDevice[0].Count)
                {
                    case 0:
                        DataWrite = false;
                        noDevice.Visibility = Visibility.Visible;
                        break;
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        noDevice.Visibility = Visibility.Hidden;
                        for (int B = 0; B < ListDevice[0].Count; B++)
                        {
                            Device[B].Visibility = Visibility.Visible;
                            // The button caption comes from column 1, the int SN from column 5,
                            // and the two paths from columns 0 and 6.
                            Device[B].Content = ListDevice[1][B];
                            SetDevicetoUserControl(Convert.ToInt32(ListDevice[5][B]), ListDevice[0][B].ToString(), ListDevice[6][B].ToString(),B);
                        }
                        // Checking the first button selects the first device, so its control is
                        // the one shown after a rebuild.
                        Device[0].IsChecked = false;
                        Device[0].IsChecked = true;
                        break;
                }
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove runs only when the last recorded mouse point lies inside the window
                // size; the InvalidOperationException it throws when the left button is no longer
                // down is ignored.
                if (WindowMouseXY.X < this.Width && WindowMouseXY.Y < this.Height) this.DragMove();
            }
            catch (System.InvalidOperationException) {}
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            IntPtr windHwnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            // Stored so that a later copy can find this window from its constructor.
            SetRegSetting("WindowHandle", windHwnd.ToString());
            // -s starts the program in the tray; the rest of the start runs as without it.
            if (App.Args != null && App.Args.Contains("-s")) this.Hide();
            Anime.Opacity = 0;
            // The LiveUpdate dialog runs modally before the animation, with the splash area
            // transparent meanwhile; any SystemException from it is ignored and start-up goes on.
            try
            {
                LiveUpdate ver = new LiveUpdate();
                ver.Owner = this;
                ver.ShowDialog();
            }
            catch (System.SystemException)
            {}
                Anime.Opacity = 1;
            NotifyIconObject.StartNotifyIcon(this);
            // The timers get their handlers here, before either one is started below.
            SetWinFormControl();
            // WndProc is hooked and raw input registered with this window's handle, which exists
            // by the time Loaded runs.
            HwndSource hwndSource = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            hwndSource.AddHook(new HwndSourceHook(WndProc));

            HID.Rawinput.RegHIDRawInput(new System.Windows.Interop.WindowInteropHelper(this).Handle);
            HID.Rawinput.RegMouseKeyboardRawInput(new System.Windows.Interop.WindowInteropHelper(this).Handle);

            // Starts the chain in which the last animation frame starts the first device scan.
            PredatorAnime.Start();
        }

        //從視窗上的某位置「記錄」現在滑鼠的座標
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            WindowMouseXY = Mouse.GetPosition(this);
        }

        //當使用者按下隱藏視窗按鈕時，執行此CODE
        private void HiddenWindow(object sender, RoutedEventArgs e)
        {
            // DataWrite is set by child controls through ChildUINeedDataWrite; when it is false
            // the window hides at once.
            if (DataWrite)
            {
                MessageDialog Dialog = new MessageDialog("", "You haven't saved your current settings, save them now?", true);
                Dialog.Owner = this;
                try
                {
                    // If the dialog throws, the method returns and the window stays shown.
                    Dialog.ShowDialog();
                }
                catch (System.Exception) { return; }
                if (Dialog != null)
                {
                    //選擇是否要將燈光設定寫入裝置
                    if (Dialog.DialogResult.Value == true)
                    {
                        for (int A = 0; A < Main.Children.Count; A++)
                        {
                            string StrCheck = Main.Children[A].ToString();
                            if (StrCheck == "TorviTia500.MainUserControl")
                            {
                                ((TorviTia500.MainUserControl)Main.Children[A]).APPLYSetting(null, null);
                            }
                            else if (StrCheck == "TorviTia300.MainUserControl")
                            {
                                ((TorviTia300.MainUserControl)Main.Children[A]).APPLYSetting(null, null);
                            }
                            else if (StrCheck == "TorviTia510.MainUserControl")
                            {
                                ((TorviTia510.MainUserControl)Main.Children[A]).APPLYSetting(null, null);
                            }
                        }
                    }
                    //請按下取消按鈕
                    else
                    {
                        for (int A = 0; A < Main.Children.Count; A++)
                        {
                            string StrCheck = Main.Children[A].ToString();
                            if (StrCheck == "TorviTia500.MainUserControl")
                            {
                                ((TorviTia500.MainUserControl)Main.Children[A]).StopAllThreading();
                            }
                            else if (StrCheck == "TorviTia300.MainUserControl")
                            {
                                ((TorviTia300.MainUserControl)Main.Children[A]).StopAllThreading();
                            }
                            else if (StrCheck == "TorviTia510.MainUserControl")
                            {
                                ((TorviTia510.MainUserControl)Main.Children[A]).StopAllThreading();
                            }
                        }
                    }
                }


            }
            // Hiding leaves the process running; only Window_Closing removes the tray icon.
            this.Hide();
        }

        //最小畫化
        private void MiniSizeWindow(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }
        
        /// <summary>
        /// Removes the tray icon, then asks each device control in Main to stop its threads.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
                //移除圖示
                NotifyIconObject.CloseNotifyIcon();
                //Thread Control關閉
                for (int A = 0; A < Main.Children.Count; A++)
                {
                    string StrCheck = Main.Children[A].ToString();
                    if (StrCheck == "TorviTia500.MainUserControl")
                    {
                        ((TorviTia500.MainUserControl)Main.Children[A]).StopAllThreading();
                    }
                    else if (StrCheck == "TorviTia300.MainUserControl")
                    {
                        ((TorviTia300.MainUserControl)Main.Children[A]).StopAllThreading();
                    }
                    
                    else if (StrCheck == "TorviTia510.MainUserControl")
                    {
                        ((TorviTia510.MainUserControl)Main.Children[A]).StopAllThreading();
                    }
                }
        }
        //設定要顯示的設備，將其他設備隱藏。
        private void ShowDevice(object sender, RoutedEventArgs e)
        {
            // sender must be one of the four Device buttons, and its name picks the child index to
            // show.
            System.Windows.Controls.RadioButton RButton = (System.Windows.Controls.RadioButton)sender;
            for (int A = 0; A < Main.Children.Count; A++) { Main.Children[A].Visibility = Visibility.Hidden; }
            switch (RButton.Name)
            {
                case "Device1":
                    // This relies on Main.Children[i] being device i's control, as
                    // SetDevicetoUserControl adds the controls in button order.
                    Main.Children[0].Visibility = Visibility.Visible;
                    break;
                case "Device2":
                    Main.Children[1].Visibility = Visibility.Visible;
                    break;
                case "Device3":
                    Main.Children[2].Visibility = Visibility.Visible;
                    break;
                case "Device4":
                    Main.Children[3].Visibility = Visibility.Visible;
                    break;
            }

            // Only the selected button is disabled, so it can't be picked again while the others
            // stay selectable.
            for (int c = 0; c < Device.Length; c++) { Device[c].IsEnabled = true; }
            RButton.IsEnabled = false;
        }

        private void ShowSETTINGS(object sender, RoutedEventArgs e)
        {
            // The language in use before the dialog is kept so that a change can be detected and
            // the strings swapped from old to new.
            int oldLan = HID.Language.Lan;
            SETTINGS Settings = new SETTINGS(ListDevice);
            Settings.Owner = this;
            Settings.ShowDialog();
            if (oldLan != HID.Language.Lan)
            {
                HID.Language.SetLanguage(Main1.Children, oldLan, HID.Language.Lan);
                // The tray icon is closed and started again so that it is built anew after the
                // language change.
                NotifyIconObject.CloseNotifyIcon();
                NotifyIconObject.StartNotifyIcon(this);
                for (int A = 0; A < Main.Children.Count; A++)
                {
                    string StrCheck = Main.Children[A].ToString();
                    if (StrCheck == "TorviTia500.MainUserControl")
                    {
                        ((TorviTia500.MainUserControl)
                            Main.Children[A]).UpdateUILanguage(oldLan, HID.Language.Lan);
                    }
                    else if (StrCheck == "TorviTia300.MainUserControl")
                    {
                        ((TorviTia300.MainUserControl)Main.Children[A]).UpdateUILanguage(oldLan, HID.Language.Lan);
                    }
                    else if (StrCheck == "TorviTia510.MainUserControl")
                    {
                        ((TorviTia510.MainUserControl)Main.Children[A]).UpdateUILanguage(oldLan, HID.Language.Lan);
                    }
                }
            }
        }


    }


}
