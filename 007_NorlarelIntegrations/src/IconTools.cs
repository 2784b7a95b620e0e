using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// Icons the shell shows for a file type, looked up by extension alone (the file need not
/// exist).
/// </summary>
public static class IconTools
{
    private const uint SHGFI_ICON = 0x000000100;
    private const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;
    private const int FILE_ATTRIBUTE_NORMAL = 0x80;

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    };

    [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
    private static extern IntPtr SHGetFileInfo(string pszPath, int dwFileAttributes, out SHFILEINFO psfi, int cbFileInfo, uint uFlags);

    [DllImport("user32.dll")]
    private static extern bool DestroyIcon(IntPtr hIcon);

    /// <summary>
    /// The icon for files with the extension (".dwg" or "dwg"), in the given size. The caller
    /// owns the returned icon.
    /// </summary>
    public static Icon GetIconForExtension(string extension, ShellIconSize size)
    {
        if (string.IsNullOrEmpty(extension))
            throw new ArgumentException("An extension is required", "extension");
        if (!extension.StartsWith("."))
            extension = "." + extension;

        SHFILEINFO info;
        SHGetFileInfo("file" + extension, FILE_ATTRIBUTE_NORMAL, out info, Marshal.SizeOf(typeof(SHFILEINFO)), SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | (uint)size);
        if (info.hIcon == IntPtr.Zero)
            throw new FileNotFoundException("The shell has no icon for " + extension);

        try
        {
            // Clone, so the icon no longer depends on the shell's handle destroyed below.
            return (Icon)Icon.FromHandle(info.hIcon).Clone();
        }
        finally
        {
            DestroyIcon(info.hIcon);
        }
    }
}
