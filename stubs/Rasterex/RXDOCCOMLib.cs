// Stand-in for the Rasterex document engine (RXDOCCOMLib; no Rasterex SDK or licence can be had):
// [ComImport, CoClass] interfaces with plain managed classes behind them. RxEngine.Start always
// refuses, because no Rasterex licence can be validated here. RxDoc opens raster images
// (every frame of a TIFF is a page) with System.Drawing; it has no vector or 3D support.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace RXDOCCOMLib
{
	public enum RX_REGISTRY_KEY
	{
		RX_REGKEY_LOCAL_MACHINE
	}

	public enum RX_DOCUMENT_TYPE
	{
		RX_DOCTYPE_RASTER,
		RX_DOCTYPE_VECTOR_3D
	}

	[ComImport]
	[Guid("DCC1BBB6-57FC-484D-B7B6-75BC80787D78")]
	[CoClass(typeof(RxEngineClass))]
	public interface RxEngine
	{
		string LicenseCode { set; }

		void Start(RX_REGISTRY_KEY key, string path);

		void Stop();
	}

	[Guid("5A075EAD-487E-4FD0-A0B0-5CA4DF57F995")]
	public class RxEngineClass : RxEngine
	{
		public string LicenseCode { private get; set; }

		public void Start(RX_REGISTRY_KEY key, string path)
		{
			throw new UnauthorizedAccessException("The Rasterex engine stand-in can validate no licence, so it does not start");
		}

		public void Stop()
		{
		}
	}

	[ComImport]
	[Guid("9987C518-0B46-479B-B3E3-6E3404B6B2E6")]
	[CoClass(typeof(RxDocClass))]
	public interface RxDoc
	{
		int ActivePage { get; set; }

		RX_DOCUMENT_TYPE Type { get; }

		double Width { get; }

		double Height { get; }

		void Open(string filename);

		void Close();

		void LoadNextPage();

		void GetLayoutInfo(ref string units, ref int pageCount, ref int unitCode);

		void GetMediaExtents(ref double left, ref double top, ref double right, ref double bottom, ref double front, ref double back);

		void GetRotatedExtentsMatrix(ref object matrix, ref double x, ref double y, ref double z);

		void GetRotatedExtents(double angle, ref double width, ref double height);
	}

	[Guid("E071FB22-9859-4D78-B888-F817F0C5D0EE")]
	public class RxDocClass : RxDoc
	{
		private int activePage;

		internal Image Image { get; private set; }

		public int ActivePage
		{
			get => activePage;
			set
			{
				Image.SelectActiveFrame(FrameDimension.Page, value);
				activePage = value;
			}
		}

		public RX_DOCUMENT_TYPE Type => RX_DOCUMENT_TYPE.RX_DOCTYPE_RASTER;

		public double Width => Image.Width;

		public double Height => Image.Height;

		public void Open(string filename)
		{
			Image = Image.FromFile(filename);
			activePage = 0;
		}

		public void Close()
		{
			Image?.Dispose();
			Image = null;
		}

		/// <summary>
		/// Open reads every page, so there is nothing more to load.
		/// </summary>
		public void LoadNextPage()
		{
		}

		public void GetLayoutInfo(ref string units, ref int pageCount, ref int unitCode)
		{
			units = "pixels";
			pageCount = Image.GetFrameCount(FrameDimension.Page);
			unitCode = 0;
		}

		public void GetMediaExtents(ref double left, ref double top, ref double right, ref double bottom, ref double front, ref double back)
		{
			left = 0;
			top = 0;
			right = Image.Width;
			bottom = Image.Height;
			front = 0;
			back = 0;
		}

		public void GetRotatedExtentsMatrix(ref object matrix, ref double x, ref double y, ref double z)
		{
			throw new NotSupportedException("The Rasterex stand-in opens no 3D documents");
		}

		/// <summary>
		/// Gives the bounding box of the page turned by angle degrees.
		/// </summary>
		public void GetRotatedExtents(double angle, ref double width, ref double height)
		{
			var radians = angle * Math.PI / 180;
			var cos = Math.Abs(Math.Cos(radians));
			var sin = Math.Abs(Math.Sin(radians));
			width = Image.Width * cos + Image.Height * sin;
			height = Image.Width * sin + Image.Height * cos;
		}
	}
}
