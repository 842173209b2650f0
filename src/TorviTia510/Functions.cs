namespace TorviTia510
{
    /// <summary>
    /// The lighting of this family's devices, on HID.Functions' feature reports. The devices' real
    /// protocol isn't known, so a plain layout stands in for it: a feature report of the device's
    /// feature report length, byte 0 the report id 0, byte 1 the command 0x01 (lighting), byte 2
    /// the brightness 0 to 100. An input report with the same first bytes carries the same setting.
    /// </summary>
    public static class Functions
    {
        private static HID.RawDataCallBack RawDataCallBack;

        /// <summary>
        /// Adds a panel to those that ReadLighting hands its reports to; each panel keeps those of
        /// its own device.
        /// </summary>
        public static void SetRawDataCallBack(HID.RawDataCallBack CallBack)
        {
            RawDataCallBack += CallBack;
        }

        public static void ReadLighting(string DevicePath)
        {
            HID.Functions.GetFeature(DevicePath, RawDataCallBack);
        }

        public static bool WriteLighting(string DevicePath, int Brightness)
        {
            return HID.Functions.SetFeature(DevicePath, new byte[] { 0, 0x01, (byte)Brightness });
        }
    }
}
