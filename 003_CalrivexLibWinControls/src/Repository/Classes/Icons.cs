using System;
using System.Runtime.InteropServices;

namespace Calrivex.Lib.WinControls.Repository.Classes
{
    /// <summary>
    /// Icons the system shell shows for a file extension. Where the shell API is absent (Mono on
    /// Linux) no icon is found and callers use their own placeholder.
    /// </summary>
    public static class Icons
    {
        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_LARGEICON = 0x0;
        private const uint SHGFI_SMALLICON = 0x1;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// The shell icon for files with this extension (".cpa" or "cpa"), large (32x32) or small
        /// (16x16); null when there is none.
        /// </summary>
        public static System.Drawing.Icon GetExtensionIcon(string extension, bool large)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT || string.IsNullOrEmpty(extension))
                return null;
            if (!extension.StartsWith("."))
                extension = "." + extension;
            try
            {
                SHFILEINFO info = new SHFILEINFO();
                SHGetFileInfo("file" + extension, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info),
                    SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | (large ? SHGFI_LARGEICON : SHGFI_SMALLICON));
                if (info.hIcon == IntPtr.Zero)
                    return null;
                // The handle is copied into a managed icon so it can be freed at once.
                System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(info.hIcon).Clone();
                DestroyIcon(info.hIcon);
                return icon;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
