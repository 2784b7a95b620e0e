/*
 * Builds and caches the small images shown beside the tree nodes in one ImageList, keyed by
 * string. File icons are looked up once per extension and server status. Each one is merged with a
 * status badge into a single bitmap, and later calls return the cached key.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Norlarel.Client;
using Norlarel.Common;
using Norlarel.Integrations.Common.Properties;

namespace Norlarel.Integrations
{
    public class CompilationSelectorTreeBase : UserControl
    {
        protected ImageList images_;

        /// <summary>
        /// The two 1x1 bitmaps fill the first two slots of the list. The 30x16 size fits a combined
        /// image: a 13 px badge, 1 px of spacing and a 16 px file icon.
        /// </summary>
        public CompilationSelectorTreeBase()
        {
            images_ = new ImageList();
            images_.Images.Add(new Bitmap(1, 1));
            images_.Images.Add(new Bitmap(1, 1));
            images_.ImageSize = new Size(30, 16);
        }

        /// <summary>
        /// The key is the enum name, so each special image is added at most once and then found by
        /// that name.
        /// </summary>
        protected static string GetSpecialImageListImageKey(ImageList images, SpecialImage img)
        {
            var key = img.ToString();
            if (images.Images[key] == null)
            {
                Image image = null;
                if (img == SpecialImage.DesingComponent)
                {
                    image = Icons.GetIcon("DesignLibrary", 16);
                }
                images.Images.Add(key, image);
            }
            return key;
        }

        /// <summary>
        /// The key comes from the current image count, for example "image_5" when five images
        /// exist. Each call therefore appends the image under a fresh key.
        /// </summary>
        protected static string GetSpecialImageListImageKey(ImageList images, Image image)
        {
            var key = "image_" + images.Images.Count.ToString();
            if (images.Images[key] == null)
            {
                images.Images.Add(key, image);
            }
            return key;
        }

        /// <summary>
        /// Returns null for names without an extension. Otherwise the key joins the lower-cased
        /// extension and the status, so "A.TXT" with CheckedOut gives ".txt|CheckedOut". If
        /// building the icon fails, nothing is added, but the key is still returned.
        /// </summary>
        protected string GetImageListImageKey(string filename, ServerStatus serverStatus)
        {
            var extension = Path.GetExtension(filename);
            if (string.IsNullOrEmpty(extension))
            {
                return null;
            }

            var key = extension.ToLowerInvariant() + "|" + serverStatus.ToString();
            if (images_.Images[key] != null)
            {
                return key;
            }

            Image combined = null;
            try
            {
                var shellIcon = IconTools.GetIconForExtension(extension, ShellIconSize.SmallIcon);
                var fileIcon = shellIcon.ToBitmap();
                // The shell icon is converted to a bitmap first, so the icon handle can be
                // released at once.
                shellIcon.Dispose();
                Image statusImage;
                switch (serverStatus)
                {
                    case ServerStatus.CheckedOut:
                        statusImage = Resources.Checkedout;
                        break;
                    case ServerStatus.CopiedOut:
                        statusImage = Resources.CopiedOut;
                        break;
                    case ServerStatus.Unregistered:
                        statusImage = Resources.New;
                        break;
                    default:
                        statusImage = Resources.Unknown;
                        break;
                }

                // The badge is placed left of the file icon with 1 px between them, giving 13 + 1
                // + 16 = 30 px wide and 16 px high. This matches the ImageSize set in the
                // constructor.
                combined = CombineImages(Color.White, 1,
                    new ImageAndSize(statusImage, new Size(13, 16)),
                    new ImageAndSize(fileIcon, new Size(16, 16)));
                fileIcon.Dispose();
            }
            catch
            {
            }

            if (combined != null)
            {
                images_.Images.Add(key, combined);
            }
            return key;
        }

        /// <summary>
        /// Width is the sum of the slot widths plus one spacing between each pair. Height is the
        /// tallest slot, and each image is centred vertically. For slots 13x16 and 16x16 with
        /// spacing 1, the bitmap is 30x16, the images go at x = 0 and x = 14, and both have y = 0.
        /// </summary>
        private static Image CombineImages(Color backColor, int spacing, params ImageAndSize[] images)
        {
            int width = images.Sum(i => i.Size.Width) + (images.Count() - 1) * spacing;
            int height = images.Max(i => i.Size.Height);
            int x = 0;

            var bitmap = new Bitmap(width, height);
            var graphics = Graphics.FromImage(bitmap);
            graphics.Clear(backColor);
            foreach (var item in images)
            {
                int y = (height - item.Size.Height) / 2;
                graphics.DrawImageUnscaled(item.Image, new Rectangle(x, y, item.Size.Width, item.Size.Height));
                x += item.Size.Width;
                x += spacing;
            }
            graphics.Dispose();
            return bitmap;
        }

        /// <summary>
        /// Pairs an image with the slot size CombineImages reserves for it. That size, not the
        /// image's own, drives layout.
        /// </summary>
        protected class ImageAndSize
        {
            public ImageAndSize(Image image, Size size)
            {
                Image = image;
                Size = size;
            }

            public Image Image { get; private set; }

            public Size Size { get; private set; }
        }

        protected enum SpecialImage
        {
            DesingComponent = 0
        }
    }
}
