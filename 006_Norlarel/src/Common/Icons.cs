/*
 * Loads bitmaps embedded in the assembly as manifest resources. The sized overload builds a PNG
 * name from a base name and 16 or 32, calls the name-based overload, and for any other size hands
 * the result to Resize and disposes the intermediate bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Norlarel.Common
{
  public static class Icons
  {
    /// <summary>
    /// Resource names are "Norlarel.Common.Icons.Resources." plus fileName. The caller owns the
    /// returned bitmap.
    /// </summary>
    public static Bitmap GetIcon(string fileName)
    {
      using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().
          GetManifestResourceStream("Norlarel.Common.Icons.Resources." + fileName))
      {
        if (manifestResourceStream == null)
        {
          throw new FileNotFoundException("Could not find embedded resource: " + fileName);
        }

        Bitmap bitmap = (Bitmap)Image.FromStream(manifestResourceStream);
        bitmap.MakeTransparent();

        return bitmap;
      }
    }

    public static Bitmap GetIcon(string name, int size)
    {
      int availableSize = size;
      bool doResize = false;
      // Only 16 and 32 have their own files; a size of 24 loads name plus "32.png" and scales it
      // down to 24 by 24, while 64 loads the same file and scales it up.
      switch (size)
      {
        case 16:
        break;
        case 32:
        break;
        default:
          doResize = true;
          availableSize = 32;
        break;
      }


      Bitmap bitmap = GetIcon(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}.png", name, availableSize));
      if (doResize)
      {
        // The loaded 32 pixel bitmap is disposed once its resized copy exists, so the caller owns
        // only the copy.
        using (Bitmap original = bitmap)
        {
          bitmap = Resize(original, size, size);
        }
      }

      return bitmap;
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Idonno")]
    private static Bitmap Resize(Bitmap bmp, int width, int height)
    {
      Bitmap resized = new Bitmap(width, height);
      // The smaller scale factor keeps the aspect ratio: a 32 by 16 source resized to 24 by 24
      // gets ratio 0.75, is drawn 24 by 12 and centered 6 pixels down.
      float ratio = Math.Min((float)width / bmp.Width, (float)height / bmp.Height);

      Graphics graph = Graphics.FromImage(resized);
      graph.InterpolationMode =InterpolationMode.High;
      graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
      graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

      int newWidth = (int)(bmp.Width * ratio);
      int newHeight = (int)(bmp.Height * ratio);

      using (SolidBrush brush = new SolidBrush(Color.Transparent))
      {
        graph.FillRectangle(brush, new RectangleF(0, 0, width, height));
      }

      // draw image centered on canvas
      graph.DrawImage(bmp, new Rectangle((width - newWidth) / 2, (height - newHeight) / 2, newWidth, newHeight));
      graph.Dispose();

      return resized;
    }
  }
}
