using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace HID
{
    /// <summary>
    /// Raw input (WM_INPUT) of the HID devices, the mouse and the keyboard.
    /// </summary>
    public static class Rawinput
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct RAWINPUTDEVICE
        {
            public ushort usUsagePage;
            public ushort usUsage;
            public uint dwFlags;
            public IntPtr hwndTarget;
        }

        private const uint RID_INPUT = 0x10000003;
        private const uint RIDEV_PAGEONLY = 0x20;
        private const uint RIDEV_INPUTSINK = 0x100;

        [DllImport("user32.dll")]
        private static extern uint GetRawInputData(IntPtr hRawInput, uint uiCommand, IntPtr pData, ref uint pcbSize, uint cbSizeHeader);
        [DllImport("user32.dll")]
        private static extern bool RegisterRawInputDevices(RAWINPUTDEVICE[] pRawInputDevices, uint uiNumDevices, uint cbSize);
        [DllImport("user32.dll", EntryPoint = "GetRawInputDeviceInfoA", CharSet = CharSet.Ansi)]
        public static extern uint GetRawInputDeviceInfo(IntPtr hDevice, uint uiCommand, IntPtr pData, ref uint pcbSize);

        /// <summary>
        /// Reads WM_INPUT's RAWINPUT: [0] the header (type, size, hDevice, wParam), [1] the body:
        /// an HID report's bytes, or the fields of a mouse or a keyboard.
        /// </summary>
        public static ArrayList[] GetRawData(IntPtr lParam)
        {
            ArrayList[] RawData = { new ArrayList(), new ArrayList() };
            uint HeaderSize = (uint)(8 + 2 * IntPtr.Size);
            uint Size = 0;
            GetRawInputData(lParam, RID_INPUT, IntPtr.Zero, ref Size, HeaderSize);
            IntPtr Data = Marshal.AllocHGlobal((int)Size);
            GetRawInputData(lParam, RID_INPUT, Data, ref Size, HeaderSize);
            int Type = Marshal.ReadInt32(Data);
            RawData[0].Add(Type);
            RawData[0].Add(Marshal.ReadInt32(Data, 4));
            RawData[0].Add(Marshal.ReadIntPtr(Data, 8));
            RawData[0].Add(Marshal.ReadIntPtr(Data, 8 + IntPtr.Size));
            IntPtr Body = Data + (int)HeaderSize;
            switch (Type)
            {
                case 0: // RIM_TYPEMOUSE: usFlags, usButtonFlags, usButtonData, ulRawButtons, lLastX, lLastY, ulExtraInformation
                    RawData[1].Add(Marshal.ReadInt16(Body));
                    RawData[1].Add(Marshal.ReadInt16(Body, 4));
                    RawData[1].Add(Marshal.ReadInt16(Body, 6));
                    for (int Offset = 8; Offset <= 20; Offset += 4) RawData[1].Add(Marshal.ReadInt32(Body, Offset));
                    break;
                case 1: // RIM_TYPEKEYBOARD: MakeCode, Flags, Reserved, VKey, Message, ExtraInformation
                    for (int Offset = 0; Offset < 8; Offset += 2) RawData[1].Add(Marshal.ReadInt16(Body, Offset));
                    RawData[1].Add(Marshal.ReadInt32(Body, 8));
                    RawData[1].Add(Marshal.ReadInt32(Body, 12));
                    break;
                case 2: // RIM_TYPEHID: dwSizeHid, dwCount, then the reports' bytes
                    byte[] Report = new byte[Marshal.ReadInt32(Body) * Marshal.ReadInt32(Body, 4)];
                    Marshal.Copy(Body + 8, Report, 0, Report.Length);
                    RawData[1].AddRange(Report);
                    break;
            }
            Marshal.FreeHGlobal(Data);
            return RawData;
        }

        /// <summary>
        /// Sends the window the raw input of the vendor-defined usage page 0xFF00, in the
        /// background too.
        /// </summary>
        public static void RegHIDRawInput(IntPtr hwnd)
        {
            Register(hwnd, 0xFF00, new ushort[] { 0 }, RIDEV_PAGEONLY | RIDEV_INPUTSINK);
        }

        /// <summary>
        /// Sends the window the raw input of the mouse and the keyboard, in the background too.
        /// </summary>
        public static void RegMouseKeyboardRawInput(IntPtr hwnd)
        {
            Register(hwnd, 0x01, new ushort[] { 0x02, 0x06 }, RIDEV_INPUTSINK);
        }

        private static void Register(IntPtr hwnd, ushort UsagePage, ushort[] Usage, uint Flags)
        {
            RAWINPUTDEVICE[] Devices = new RAWINPUTDEVICE[Usage.Length];
            for (int A = 0; A < Usage.Length; A++)
            {
                Devices[A].usUsagePage = UsagePage;
                Devices[A].usUsage = Usage[A];
                Devices[A].dwFlags = Flags;
                Devices[A].hwndTarget = hwnd;
            }
            RegisterRawInputDevices(Devices, (uint)Devices.Length, (uint)Marshal.SizeOf(typeof(RAWINPUTDEVICE)));
        }
    }
}
