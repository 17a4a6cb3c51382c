/*
 * P/Invoke declarations for the shell call that fetches a file's icon, and for freeing the icon
 * handle it returns. SHFILEINFO mirrors the native structure, so its field order and fixed string
 * sizes must stay as declared.
 */
using System;
using System.Runtime.InteropServices;

namespace Utils
{
    /// <summary>
    /// Shell calls used by Utils.GetIcon. On Windows CE they live in coredll.dll.
    /// </summary>
    public static class WinApi
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;

            /// <summary>
            /// A struct here can't declare a parameterless constructor, so the unused bool only
            /// selects this one, which zeroes every field.
            /// </summary>
            public SHFILEINFO(bool b)
            {
                hIcon = IntPtr.Zero;
                iIcon = 0;
                dwAttributes = 0;
                szDisplayName = "";
                szTypeName = "";
            }
        }

        [Flags]
        public enum SHGFI : uint
        {
            Icon = 0x000000100,
            SmallIcon = 0x000000001,
            UseFileAttributes = 0x000000010
        }

        [DllImport("coredll.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, int dwFileAttributes,
            out SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags);

        /// <summary>
        /// Frees an icon handle such as SHFILEINFO.hIcon once the icon is no longer needed.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern bool DestroyIcon(IntPtr hIcon);
    }
}
