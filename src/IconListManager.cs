/*
 * Caches one icon index per lower-cased file extension so that the small and large image lists
 * stay in step and a list item can use the same index in either. AddFileIcon checks the Hashtable
 * and, only on a miss, fetches both icons and appends them. It records the small list's count
 * before the append as the shared index. On Windows NT the shell supplies the icon by extension
 * alone; elsewhere the file's associated icon is used, or the generic application icon if the file
 * is missing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GardaBex
{
    // Keeps one icon per file extension in a small and a large image list (shell icons on Windows).
    public class IconListManager
    {
        /// <summary>
        /// Extension key to boxed index; files without an extension all share one entry.
        /// </summary>
        private Hashtable _extensionList = new Hashtable();
        private ImageList _smallImageList;
        private ImageList _largeImageList;

        public IconListManager(ImageList smallImageList, ImageList largeImageList)
        {
            _smallImageList = smallImageList;
            _largeImageList = largeImageList;
        }

        // Adds the icon of the file's extension to both image lists (once) and returns its index.
        public int AddFileIcon(string filePath)
        {
            // "Report.PDF" and "a.pdf" both map to ".pdf"; a null path makes GetExtension return
            // null and ToLower throw.
            string extension = Path.GetExtension(filePath).ToLower();
            if (_extensionList.ContainsKey(extension))
            {
                return (int)_extensionList[extension];
            }
            // With 3 images already in the lists, a new extension gets index 3; this matches the
            // large list only if both lists start with equal counts and grow only here.
            int pos = _smallImageList.Images.Count;
            _smallImageList.Images.Add(GetIcon(filePath, SHGFI_SMALLICON));
            _largeImageList.Images.Add(GetIcon(filePath, SHGFI_LARGEICON));
            _extensionList.Add(extension, pos);
            return pos;
        }

        private static Icon GetIcon(string filePath, uint size)
        {
            // Off Windows NT the size flag is ignored, and the image list scales the one icon to
            // each of its own sizes.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return File.Exists(filePath) ? Icon.ExtractAssociatedIcon(filePath) : SystemIcons.Application;
            }
            SHFILEINFO info = new SHFILEINFO();
            // SHGFI_USEFILEATTRIBUTES with FILE_ATTRIBUTE_NORMAL makes the shell pick the icon
            // from the extension without touching the file; the size flag selects small (1) or
            // large (0).
            SHGetFileInfo(filePath, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | size);
            // FromHandle does not own the shell's handle, so a clone is taken before the handle is
            // destroyed.
            Icon icon = (Icon)Icon.FromHandle(info.hIcon).Clone();
            DestroyIcon(info.hIcon);
            return icon;
        }

        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_LARGEICON = 0x0;
        private const uint SHGFI_SMALLICON = 0x1;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);
    }
}
