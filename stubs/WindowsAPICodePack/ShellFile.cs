// Stand-in for the Windows API Code Pack shell library (DocumentDetails2's preview): a file's
// thumbnail is the picture itself when System.Drawing can read the file, scaled to fit 256
// pixels; any other file has no thumbnail and reading it throws, as the shell does for a file
// without a thumbnail handler. Only the members DocumentDetails2 uses.
using System;
using System.Drawing;
using System.IO;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public enum ShellThumbnailFormatOption
    {
        Default,
        ThumbnailOnly
    }

    public class ShellFile : IDisposable
    {
        private ShellFile(string path)
        {
            Thumbnail = new ShellThumbnail(path);
        }

        public ShellThumbnail Thumbnail { get; private set; }

        public static ShellFile FromFilePath(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The file does not exist.", path);
            }
            return new ShellFile(path);
        }

        /// <summary>
        /// Nothing native to release here; the shell's object releases its shell item.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class ShellThumbnail
    {
        private const int ExtraLargeSize = 256;
        private readonly string path_;

        internal ShellThumbnail(string path)
        {
            path_ = path;
        }

        public ShellThumbnailFormatOption FormatOption { get; set; }

        /// <summary>
        /// The picture scaled so that its longer side is 256 pixels.
        /// </summary>
        public Bitmap ExtraLargeBitmap
        {
            get
            {
                Image image;
                try
                {
                    image = Image.FromFile(path_);
                }
                catch (Exception e)
                {
                    throw new InvalidOperationException("The file has no thumbnail: " + path_, e);
                }
                using (image)
                {
                    double scale = (double)ExtraLargeSize / Math.Max(image.Width, image.Height);
                    return new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
                }
            }
        }
    }
}
