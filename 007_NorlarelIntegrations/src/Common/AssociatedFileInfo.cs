/*
 * Looks up the icon and the type name that Windows associates with a file name's extension.
 * GetIcon follows the registry from the extension key under HKEY_CLASSES_ROOT to its file class,
 * then reads that class's DefaultIcon value. It parses the "file,index" string, extracts the icon
 * through shell32 and passes the native handle to IconFromHandle for a managed copy.
 * GetFileTypeName asks SHGetFileInfo for the type name and caches the answer per extension in a
 * dictionary guarded by a lock.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Norlarel.Contracts;
using Microsoft.Win32;

namespace Norlarel.Integrations.Common
{
    public static class AssociatedFileInfo
    {
        [Flags]
        internal enum FileInfoFlags
        {
            SHGFI_ICON = 0x000000100,     // get icon
            SHGFI_DISPLAYNAME = 0x000000200,     // get display name
            SHGFI_TYPENAME = 0x000000400,     // get type name
            SHGFI_ATTRIBUTES = 0x000000800,     // get attributes
            SHGFI_ICONLOCATION = 0x000001000,     // get icon location
            SHGFI_EXETYPE = 0x000002000,     // return exe type
            SHGFI_SYSICONINDEX = 0x000004000,     // get system icon index
            SHGFI_LINKOVERLAY = 0x000008000,     // put a link overlay on icon
            SHGFI_SELECTED = 0x000010000,     // show icon in selected state
            SHGFI_ATTR_SPECIFIED = 0x000020000,     // get only specified attributes
            SHGFI_LARGEICON = 0x000000000,     // get large icon
            SHGFI_SMALLICON = 0x000000001,     // get small icon
            SHGFI_OPENICON = 0x000000002,     // get open icon
            SHGFI_SHELLICONSIZE = 0x000000004,     // get shell size icon
            SHGFI_PIDL = 0x000000008,     // pszPath is a pidl
            SHGFI_USEFILEATTRIBUTES = 0x000000010,     // use passed dwFileAttribute
            SHGFI_ADDOVERLAYS = 0x000000020,     // apply the appropriate overlays
            SHGFI_OVERLAYINDEX = 0x000000040      // Get the index of the overlay
        }

        /// <summary>
        /// Field order and the fixed 260- and 80-character inline strings give this struct its
        /// native layout. Marshal.SizeOf of it is passed as cbFileInfo, so any field change also
        /// changes the buffer size the shell is told.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        };

        #region External declarations

        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern uint SHGetFileInfo(string pszPath, int dwFileAttributes,
            out SHFILEINFO psfi, int cbFileInfo, FileInfoFlags uFlags);

        [DllImport("shell32.dll", SetLastError = true)]
        private static extern IntPtr ExtractIcon(int hInst, string lpszExeFileName, int nIconIndex);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        #endregion

        /// <summary>
        /// Splits a DefaultIcon value such as app.exe,-101 into iconFileName "app.exe" and
        /// iconIndex "-101"; the minus sign is optional. A value with no comma followed by digits
        /// gives no match.
        /// </summary>
        private static Regex IconAndFileNameRegEx = new Regex(@"(?<iconFileName>[^,]*),(?<iconIndex>-{0,1}\d+)", RegexOptions.Compiled);

        public static Icon GetIcon(string fileName)
        {
            Validator.MustNotBeNull(fileName, "fileName");

            // The extension includes its dot, e.g. ".txt" for "report.txt", and that is the subkey
            // name looked up under HKEY_CLASSES_ROOT. A name without an extension gives an empty
            // string and no icon.
            string extension = Path.GetExtension(fileName);
            if (string.IsNullOrEmpty(extension)) return null;

            string fileClassName;
            using (RegistryKey regExtension = Registry.ClassesRoot.OpenSubKey(extension))
            {
                if (regExtension == null) return null;
                // The extension key's default value names the file class, and that class's own key
                // holds the DefaultIcon subkey read below.
                fileClassName = regExtension.GetValue("") as string;
                if (string.IsNullOrEmpty(fileClassName)) return null;
            }

            string iconAndFileName;
            using (RegistryKey regFileClassIcon = Registry.ClassesRoot.OpenSubKey(fileClassName + "\\DefaultIcon"))
            {
                if (regFileClassIcon == null) return null;

                iconAndFileName = regFileClassIcon.GetValue("") as string;
                if (string.IsNullOrEmpty(iconAndFileName)) return null;
            }

            // Trim only removes quotes at the two ends. For a value like "app.exe",1 the closing
            // quote after the path survives, lands in the file-name group and is trimmed on the
            // next step.
            iconAndFileName = iconAndFileName.Trim('"');

            var matches = IconAndFileNameRegEx.Matches(iconAndFileName);

            // Anything other than exactly one match returns null instead of an icon.
            if (matches.Count != 1 || matches[0].Groups.Count < 2) return null;

            string iconFileName = matches[0].Groups["iconFileName"].Value.Trim('"');
            // The group holds only digits and an optional minus, so Parse accepts it. A digit run
            // too long for Int32 makes it throw.
            var iconIndex = int.Parse(matches[0].Groups["iconIndex"].Value);

            // On success the handle belongs to this method until IconFromHandle destroys it.
            var hIcon = ExtractIcon(0, iconFileName, iconIndex);
            // 1 is the error value for a file that holds no icons.
            if (hIcon == IntPtr.Zero || hIcon == (IntPtr)1) return null;

            return IconFromHandle(hIcon);
        }

        /// <summary>
        /// A copy of the icon behind the native handle, which is destroyed: the copy no longer
        /// depends on it, and the caller owns the copy.
        /// </summary>
        internal static Icon IconFromHandle(IntPtr hIcon)
        {
            // The finally runs even when FromHandle or Clone throws, so the native handle is
            // released on every path.
            try
            {
                return (Icon)Icon.FromHandle(hIcon).Clone();
            }
            finally
            {
                DestroyIcon(hIcon);
            }
        }

        /// <summary>
        /// Both cache blocks lock on this object. StringDictionary keys compare case-insensitively,
        /// so ".DOC" and ".doc" share one entry.
        /// </summary>
        private static object _fileTypeNameCacheSyncRoot = new object();
        private static StringDictionary _fileTypeNameCache = new StringDictionary();

        public static string GetFileTypeName(string fileName)
        {
            Validator.MustNotBeNull(fileName, "fileName");

            string extension = Path.GetExtension(fileName);
            if (string.IsNullOrEmpty(extension)) return string.Empty;

            // The cache check and the later store are separate locked blocks, and the shell call
            // runs outside the lock. Two threads may therefore query the same extension at once,
            // and the later store overwrites the earlier one.
            lock (_fileTypeNameCacheSyncRoot)
            {
                if (_fileTypeNameCache.ContainsKey(extension)) return _fileTypeNameCache[extension];
            }

            SHFILEINFO shellInfo;
            // A zero return means failure: empty is returned and nothing is cached, so the next
            // call for that extension asks the shell again.
            if (SHGetFileInfo(fileName, 0, out shellInfo, Marshal.SizeOf(typeof(SHFILEINFO)), FileInfoFlags.SHGFI_TYPENAME) == 0)
            {
                return string.Empty;
            }

            var typeName = shellInfo.szTypeName;

            lock (_fileTypeNameCacheSyncRoot)
            {
                _fileTypeNameCache[extension] = typeName;
            }

            return typeName;
        }
    }
}
