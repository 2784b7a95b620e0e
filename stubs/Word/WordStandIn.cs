// Stand-in for Word (no Word can be had here): plain managed classes behind the Word interop
// interfaces the converter uses. A document is a list of inline pictures and text runs (each takes
// one position); SaveAs2 writes the pictures as a PDF through PDFsharp, one under the other on A4
// pages with the document's margins and orientation, each shrunk to fit the page. Text is kept but
// not drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace Microsoft.Office.Interop.Word
{
	public class ApplicationClass : Application
	{
		private readonly DocumentsClass documents = new DocumentsClass();

		public Documents Documents => documents;

		/// <summary>
		/// SaveChanges is ignored and open documents are dropped without being saved, unlike Word,
		/// which acts on the argument.
		/// </summary>
		public void Quit(ref object SaveChanges)
		{
			documents.Items.Clear();
		}
	}

	public class DocumentsClass : Documents
	{
		internal readonly List<DocumentClass> Items = new List<DocumentClass>();

		/// <summary>
		/// Template, NewTemplate, DocumentType and Visible are ignored here, while Word uses them
		/// for the new document.
		/// </summary>
		public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
		{
			var document = new DocumentClass(this);
			Items.Add(document);
			return document;
		}

		public IEnumerator GetEnumerator() => Items.GetEnumerator();
	}

	public class DocumentClass : Document
	{
		private const double A4Width = 595.276;
		private const double A4Height = 841.89;

		internal readonly List<object> Content = new List<object>();
		private readonly DocumentsClass documents;
		private readonly PageSetupClass pageSetup = new PageSetupClass();

		internal DocumentClass(DocumentsClass documents)
		{
			this.documents = documents;
		}

		public PageSetup PageSetup => pageSetup;

		public Range Range(ref object Start, ref object End)
		{
			var start = Start is int s ? s : 0;
			return new RangeClass(this, start, End is int e ? e : Math.Max(start, Content.Count));
		}

		public void SaveAs2(ref object FileName, ref object FileFormat)
		{
			if (FileFormat is System.Reflection.Missing || Convert.ToInt32(FileFormat) != (int) WdSaveFormat.wdFormatPDF)
			{
				throw new NotSupportedException("The Word stand-in saves PDF only");
			}

			var landscape = pageSetup.Orientation == WdOrientation.wdOrientLandscape;
			var pageWidth = landscape ? A4Height : A4Width;
			var pageHeight = landscape ? A4Width : A4Height;
			var printableWidth = pageWidth - pageSetup.LeftMargin - pageSetup.RightMargin;
			var printableHeight = pageHeight - pageSetup.TopMargin - pageSetup.BottomMargin;

			using (var pdf = new PdfDocument())
			{
				XGraphics graphics = null;
				var y = 0.0;
				foreach (var shape in Content.OfType<InlineShapeClass>())
				{
					using (var image = XImage.FromFile(shape.FileName))
					{
						var scale = Math.Min(1, Math.Min(printableWidth / image.PointWidth, printableHeight / image.PointHeight));
						var height = image.PointHeight * scale;
						if (graphics == null || y + height > pageSetup.TopMargin + printableHeight + 0.01)
						{
							graphics?.Dispose();
							graphics = XGraphics.FromPdfPage(AddPage(pdf, pageWidth, pageHeight));
							y = pageSetup.TopMargin;
						}

						graphics.DrawImage(image, pageSetup.LeftMargin, y, image.PointWidth * scale, height);
						y += height;
					}
				}

				graphics?.Dispose();
				if (pdf.PageCount == 0)
				{
					AddPage(pdf, pageWidth, pageHeight);
				}

				pdf.Save((string) FileName);
			}
		}

		public void Close(ref object SaveChanges)
		{
			documents.Items.Remove(this);
		}

		private static PdfPage AddPage(PdfDocument pdf, double width, double height)
		{
			var page = pdf.AddPage();
			page.Width = XUnit.FromPoint(width);
			page.Height = XUnit.FromPoint(height);
			return page;
		}
	}

	public class PageSetupClass : PageSetup
	{
		public float TopMargin { get; set; } = 72;
		public float BottomMargin { get; set; } = 72;
		public float LeftMargin { get; set; } = 72;
		public float RightMargin { get; set; } = 72;
		public WdOrientation Orientation { get; set; }
	}

	public class RangeClass : Range
	{
		internal readonly DocumentClass Document;
		internal readonly int Start;
		private int end;

		internal RangeClass(DocumentClass document, int start, int end)
		{
			Document = document;
			Start = Math.Min(start, document.Content.Count);
			this.end = Math.Min(end, document.Content.Count);
		}

		public string Text
		{
			get => string.Concat(Document.Content.Skip(Start).Take(end - Start).OfType<string>());
			set
			{
				Document.Content.RemoveRange(Start, end - Start);
				Document.Content.Insert(Start, value);
				end = Start + 1;
			}
		}

		public InlineShapes InlineShapes => new InlineShapesClass(this);

		internal int End => end;
	}

	public class InlineShapesClass : InlineShapes
	{
		private readonly RangeClass range;

		internal InlineShapesClass(RangeClass range)
		{
			this.range = range;
		}

		public InlineShape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Range)
		{
			// The picture goes in at the start of the given range, or of this collection's range.
			var shape = new InlineShapeClass(FileName);
			range.Document.Content.Insert((Range as RangeClass ?? range).Start, shape);
			return shape;
		}

		public IEnumerator GetEnumerator() =>
			range.Document.Content.Skip(range.Start).Take(range.End - range.Start).OfType<InlineShapeClass>().GetEnumerator();
	}

	public class InlineShapeClass : InlineShape
	{
		internal InlineShapeClass(string fileName)
		{
			FileName = fileName;
		}

		internal string FileName { get; }
	}
}
