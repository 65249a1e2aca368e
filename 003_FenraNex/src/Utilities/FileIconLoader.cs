/*
 * Asks the Windows shell for the icon of a folder or a file type and returns it as a
 * System.Drawing.Icon, or converts it to a WPF BitmapSource. Icons come from SHGetFileInfo; for
 * the 48 and 256 pixel sizes, SHGetFileInfo supplies only an index, and the icon is fetched from
 * the shell's system image list through SHGetImageList and ImageList_GetIcon. Both getters clone
 * the native icon and then destroy the native handle, so callers receive only the managed clone.
 * ConvertToBitmapSource takes such an icon, including the null a failed getter returns, and frees
 * the GDI bitmap it creates along the way.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.IO;
using System.Windows.Interop;
using System.Windows;

namespace RealPresenceContent.Utilities
{
    public static class FileIconLoader
    {
        private const uint SHGFI_ICON = 0x000000100;     // get icon
        private const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;     // use passed dwFileAttribute
        private const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;
        private const uint FILE_ATTRIBUTE_DIRECTORY = 0x00000010;
        private const uint SHGFI_OPENICON = 0x000000002;     // get open icon 
        public const uint SHGFI_LARGEICON = 0x000000000;     // get large icon
        public const uint SHGFI_SMALLICON = 0x000000001;     // get small icon
        public const uint SHIL_EXTRALARGE = 0x00000002;  // 48*48  
        public const uint SHIL_SYSSMALL = 0x00000003;    // 16*16
        public const uint SHIL_JUMBO = 0x00000004;    // 256*256
        private const uint SHGFI_SYSICONINDEX = 0x000004000;     // get the icon's index in the system image list
        private const uint ILD_TRANSPARENT = 0x00000001;
        /// <summary>
        /// Interface ID of IImageList, passed to SHGetImageList so that it hands back that COM
        /// interface for the requested list.
        /// </summary>
        private static Guid IID_IImageList = new Guid("46EB5926-582E-4017-9FDF-E8998DAA0950");



        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        [DllImport("Shell32.dll")]
        private static extern IntPtr SHGetFileInfo(string pszPath
            , uint dwFileAttributes
            , ref SHFILEINFO psfi
            , uint cbSizeFileInfo
            , uint uFlags);

        [DllImport("Shell32.dll")]
        private static extern int SHGetImageList(int iImageList, ref Guid riid, out IntPtr ppv);

        [DllImport("comctl32.dll")]
        private static extern IntPtr ImageList_GetIcon(IntPtr himl, int i, uint flags);

        /// <summary>
        /// Gets the folder icon.
        /// </summary>

        public static System.Drawing.Icon GetFolderIcon()
        {
            SHFILEINFO shellFileInfo;
            shellFileInfo = new SHFILEINFO();

            uint flag = SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | SHGFI_OPENICON;

            // With SHGFI_USEFILEATTRIBUTES the shell goes by FILE_ATTRIBUTE_DIRECTORY rather than
            // a real path, so "folder" need not exist; SHGFI_OPENICON asks for the open-folder
            // variant.
            FileIconLoader.SHGetFileInfo("folder", FILE_ATTRIBUTE_DIRECTORY, ref shellFileInfo,
                         (uint)Marshal.SizeOf(shellFileInfo), flag);
            try
            {
                // A copy that owns its handle: the shell's own handle is destroyed here.
                System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(shellFileInfo.hIcon).Clone();
                DestroyIcon(shellFileInfo.hIcon);
                return icon;
            }
            catch (Exception)
            {

                // Any exception raised while wrapping or cloning the handle yields null, so
                // callers must expect null.
                return null;
            }

        }

        public static System.Drawing.Icon GetFileIcon(string fileName, IconSize size)
        {
            string ext = System.IO.Path.GetExtension(fileName);
            // Only the extension matters: "C:\docs\a.txt" becomes "*.txt", and a name without an
            // extension becomes just "*". Because of SHGFI_USEFILEATTRIBUTES, the file need not
            // exist.
            fileName = "*" + ext;
            SHFILEINFO shellFileInfo;
            shellFileInfo = new SHFILEINFO();

            uint flag = SHGFI_ICON | SHGFI_USEFILEATTRIBUTES;

            switch (size)
            {
                case IconSize.Small:
                    flag |= SHGFI_SMALLICON;
                    break;
                case IconSize.Large:
                    flag |= SHGFI_LARGEICON;
                    break;
                case IconSize.ExtraLarge:
                case IconSize.Jumbo:
                    // These flags replace the earlier ones rather than adding to them: for these
                    // sizes only the icon's index in the system image list is requested, not an
                    // hIcon.
                    flag = SHGFI_SYSICONINDEX | SHGFI_USEFILEATTRIBUTES;
                    break;
            }

            SHGetFileInfo(fileName, FILE_ATTRIBUTE_NORMAL, ref shellFileInfo,
                         (uint)Marshal.SizeOf(shellFileInfo), flag);
            if (size == IconSize.ExtraLarge || size == IconSize.Jumbo)
            {
                // 48 and 256 px icons are only in the shell's image lists (IconSize's values are their SHIL_ numbers).
                IntPtr imageList;
                // SHGetImageList returns an HRESULT, and 0 means S_OK; on any other result no icon
                // is fetched from the list.
                if (SHGetImageList((int)size, ref IID_IImageList, out imageList) == 0)
                {
                    // iIcon is the index that SHGetFileInfo filled in above; ILD_TRANSPARENT draws
                    // the icon through its mask so the background stays transparent.
                    shellFileInfo.hIcon = ImageList_GetIcon(imageList, shellFileInfo.iIcon, ILD_TRANSPARENT);
                    // Releases the COM reference that SHGetImageList handed out; the icon taken
                    // from the list is a separate handle, destroyed below.
                    Marshal.Release(imageList);
                }
            }
            try
            {

                // A copy that owns its handle: the shell's own handle is destroyed here.
                System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(shellFileInfo.hIcon).Clone();
                DestroyIcon(shellFileInfo.hIcon);
                return icon;
            }
            catch (Exception)
            {

                return null;
            }

        }

        public static System.Windows.Media.Imaging.BitmapSource ConvertToBitmapSource(System.Drawing.Icon icon)
        {
            System.Windows.Media.Imaging.BitmapSource bitmapSource = null;
            // A null icon, as the getters return on failure, gives a null result.
            if (icon != null)
            {
                using (var bitmap = icon.ToBitmap())
                {
                    // GetHbitmap creates a GDI bitmap that the caller must free, which is why
                    // DeleteObject follows the conversion.
                    IntPtr hBitmap = bitmap.GetHbitmap(System.Drawing.Color.Transparent);

                    bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                        hBitmap,
                        IntPtr.Zero,
                        new Int32Rect(0, 0, bitmap.Width, bitmap.Height),
                        null);
                    DeleteObject(hBitmap);
                }

            }
            return bitmapSource;

        }

    }
}
