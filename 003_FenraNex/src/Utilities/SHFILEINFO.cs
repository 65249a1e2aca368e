using System;
using System.Runtime.InteropServices;

namespace RealPresenceContent.Utilities
{
    /// <summary>
    /// What Shell32's SHGetFileInfo fills in (FileIconLoader); laid out as Windows lays it out.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SHFILEINFO
    {
        /// <summary>
        /// Field order and the fixed buffer sizes (260 and 80 characters) must match the Windows
        /// structure or later fields are read at wrong offsets.
        /// </summary>
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        /// <summary>
        /// With no CharSet on the struct these strings marshal as ANSI, so the SHGetFileInfo import
        /// must use the same character set.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }
}
