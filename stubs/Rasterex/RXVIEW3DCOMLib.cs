// Stand-in for the Rasterex 3D display (RXVIEW3DCOMLib): keeps its background colour; it has no 3D
// renderer, and the document stand-in opens no 3D documents.
using System;
using System.Runtime.InteropServices;
using RXDOCCOMLib;

namespace RXVIEW3DCOMLib
{
	[ComImport]
	[Guid("27B78381-C297-4131-95DD-241E694C7E63")]
	[CoClass(typeof(RxDisplay3DClass))]
	public interface RxDisplay3D
	{
		int BackgroundColor { set; }

		void Draw2(int hdc, RxDoc doc, ref object matrix, int x, int y, int z, int w, int width, int height, double left, double top, double scale);

		void DrawAxis(int hdc, RxDoc doc, ref object matrix, int x, int y, double size);
	}

	[Guid("48E7E27F-5A55-48BD-AA14-5F2DA106AC73")]
	public class RxDisplay3DClass : RxDisplay3D
	{
		public int BackgroundColor { private get; set; }

		public void Draw2(int hdc, RxDoc doc, ref object matrix, int x, int y, int z, int w, int width, int height, double left, double top, double scale)
		{
			throw new NotSupportedException("The Rasterex stand-in has no 3D renderer");
		}

		public void DrawAxis(int hdc, RxDoc doc, ref object matrix, int x, int y, double size)
		{
			throw new NotSupportedException("The Rasterex stand-in has no 3D renderer");
		}
	}
}
