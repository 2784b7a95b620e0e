// Stand-in for the Rasterex 2D display (RXVIEWCOMLib): draws the stand-in document's image into a
// device context with System.Drawing. The context comes as a 32-bit handle, so it draws only in a
// 32-bit process.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using RXDOCCOMLib;

namespace RXVIEWCOMLib
{
	[ComImport]
	[Guid("1253C666-4D8F-4993-A459-6DA9EEDC29DA")]
	[CoClass(typeof(RxDisplayClass))]
	public interface RxDisplay
	{
		void Draw(int hdc, RxDoc doc, double angle, int x, int y, int width, int height, double left, double top, double scaleX, double scaleY);
	}

	[Guid("5709D7EC-76FA-4F5B-A796-E60A0BBD83E2")]
	public class RxDisplayClass : RxDisplay
	{
		/// <summary>
		/// Document point (left, top) lands on pixel (x, y); the page is turned by angle degrees
		/// inside its rotated bounding box.
		/// </summary>
		public void Draw(int hdc, RxDoc doc, double angle, int x, int y, int width, int height, double left, double top, double scaleX, double scaleY)
		{
			if (IntPtr.Size != 4)
			{
				throw new PlatformNotSupportedException("A 32-bit device context can't address a 64-bit process");
			}

			var image = ((RxDocClass) doc).Image;
			double rotatedWidth = 0;
			double rotatedHeight = 0;
			doc.GetRotatedExtents(angle, ref rotatedWidth, ref rotatedHeight);
			using (var graphics = Graphics.FromHdc(new IntPtr(hdc)))
			{
				graphics.SetClip(new Rectangle(x, y, width, height));
				graphics.TranslateTransform((float) (x - left * scaleX), (float) (y - top * scaleY));
				graphics.ScaleTransform((float) scaleX, (float) scaleY);
				graphics.TranslateTransform((float) rotatedWidth / 2, (float) rotatedHeight / 2);
				graphics.RotateTransform((float) angle);
				graphics.DrawImage(image, -image.Width / 2f, -image.Height / 2f, image.Width, image.Height);
			}
		}
	}
}
