using System;
using System.Collections;
using System.Windows;

namespace TorviTia500
{
    /// <summary>
    /// A device's settings panel: the brightness of its lighting, which APPLY writes into the
    /// device. The families TorviTia300 and TorviTia510 derive from it.
    /// </summary>
    public partial class MainUserControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Tells the window whether the panel holds settings that have not been written.
        /// </summary>
        public delegate void WriteStatus(bool B);

        private WriteStatus Status;
        private string[] DevicePaths;
        protected int ModelNumber;
        private System.Threading.Thread ReadThread;
        /// <summary>
        /// Set while the slider shows what the device sent, which is not a change to save.
        /// </summary>
        private bool SetByDevice = false;

        public MainUserControl()
        {
            InitializeComponent();
            HID.Language.SetLanguage(Main.Children, 1033, HID.Language.Lan);
        }

        public void SetDevicePath(string Path, int SN, WriteStatus WS)
        {
            DevicePaths = new string[] { Path };
            ModelNumber = SN;
            Status = WS;
        }

        public void SetDevicePath(string Path, string Path2, int SN, WriteStatus WS)
        {
            SetDevicePath(Path, SN, WS);
            DevicePaths = new string[] { Path, Path2 };
        }

        /// <summary>
        /// Reads the lighting of Path (Write false), or writes Value into it, through this family's
        /// Functions.
        /// </summary>
        protected virtual void Lighting(string Path, bool Write, int Value)
        {
            if (Write) Functions.WriteLighting(Path, Value);
            else Functions.ReadLighting(Path);
        }

        /// <summary>
        /// Takes an HID report of this panel's device; one that carries the lighting (report id 0,
        /// command 0x01, then the brightness) moves the slider.
        /// </summary>
        public void GetHIDRawData(ArrayList[] RawData, string DeviceName)
        {
            bool Own = false;
            foreach (string Path in DevicePaths) Own = Own || string.Equals(Path, DeviceName, StringComparison.OrdinalIgnoreCase);
            if (!Own || Convert.ToInt32(RawData[0][0]) != 2 || RawData[1].Count < 3) return;
            if (Convert.ToInt32(RawData[1][0]) != 0 || Convert.ToInt32(RawData[1][1]) != 0x01) return;
            int Value = Convert.ToInt32(RawData[1][2]);
            Dispatcher.BeginInvoke(new Action(delegate ()
            {
                SetByDevice = true;
                Brightness.Value = Value;
                SetByDevice = false;
            }));
        }

        public void APPLYSetting(object sender, RoutedEventArgs e)
        {
            foreach (string Path in DevicePaths) Lighting(Path, true, (int)Brightness.Value);
            Status(false);
        }

        public void StopAllThreading()
        {
            if (ReadThread != null && ReadThread.IsAlive) ReadThread.Abort();
        }

        public void UpdateUILanguage(int From, int To)
        {
            HID.Language.SetLanguage(Main.Children, From, To);
        }

        private void Brightness_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!SetByDevice) Status(true);
        }

        //第一次顯示時，讀取裝置的燈光設定
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible && ReadThread == null)
            {
                ReadThread = new System.Threading.Thread(delegate () { Lighting(DevicePaths[0], false, 0); });
                ReadThread.IsBackground = true;
                ReadThread.Start();
            }
        }
    }
}
