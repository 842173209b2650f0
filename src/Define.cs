namespace TorviTia
{
    /// <summary>
    /// The program's fixed values.
    /// </summary>
    internal static class Define
    {
        /// <summary>
        /// The program's version. LiveUpdate compares it, dots removed, with the server's Ver.txt.
        /// </summary>
        internal const string SoftWareVer = "1.0.0";
    }
}
