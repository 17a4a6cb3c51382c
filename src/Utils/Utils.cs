/*
 * Fetches a shell icon for a path through SHGetFileInfo and returns it as a managed Icon. The
 * public overloads choose file or folder, and large or small; each one routes to the
 * three-argument GetIcon. Because UseFileAttributes is set, the shell picks the icon from the
 * path's name and the attribute passed in, not from a file on disk.
 */
using System.Drawing;
using System.Runtime.InteropServices;  
using System.Drawing.Imaging;  

namespace Utils
{
    public static class Utils
    {
        private static Icon GetIcon(string filePath, bool bFolder, bool bSmall)
        {
            //set up the structure
            WinApi.SHFILEINFO shinfo = new WinApi.SHFILEINFO(true);
            //get the size of the structure for interop   
            int sizeFileInfo = Marshal.SizeOf(shinfo);
    // Icon asks the shell to fill hIcon. Without SmallIcon, the shell returns its large icon.
    WinApi.SHGFI flags = 
                WinApi.SHGFI.Icon |
                WinApi.SHGFI.UseFileAttributes ;
            if (bSmall)
            {
                flags |= WinApi.SHGFI.SmallIcon;
            }

            //0x10 is FILE_ATTRIBUTE_DIRECTORY
            int flag = 0;
            // With UseFileAttributes set, this attribute is what makes the shell treat the path as
            // a folder.
            if (bFolder)
            {
                flag = 0x10;
            }
 
            WinApi.SHGetFileInfo( 
                filePath,
                flag,
                out shinfo,
                (uint)sizeFileInfo,
                flags
                );

            // Copy (clone) the returned icon to a new object, thus allowing us to clean-up properly  
            Icon icon1 = (Icon)Icon.FromHandle(shinfo.hIcon).Clone();
            WinApi.DestroyIcon(shinfo.hIcon);   // Cleanup  

            return icon1;
        }

        private static Icon GetIcon(string filePath, bool bFolder)
        { 
            // Leaving out the size defaults to the large icon.
            return GetIcon(filePath, bFolder, false);
        }

        public static Icon GetFileIcon(string filePath)
        {
            return GetIcon(filePath, false); 
        }
        public static Icon GetFolderIcon(string folderPath)
        {
            return GetIcon(folderPath, true);
        }

        public static Icon GetFileIcon(string filePath, bool bSmall)
        {
            return GetIcon(filePath, false, bSmall);
        }
        public static Icon GetFolderIcon(string folderPath, bool bSmall)
        {
            return GetIcon(folderPath, true, bSmall);
        }
    }
}
