/*
 * Describes one PDF output: a file name, a section count and an optional paper size in inches or
 * millimetres. HasPaperSize tells whether dimensions were supplied.
 */
using System;

namespace norlarel.Conversions.DwfConverter
{
    internal class PdfOutputItem
    {
        public PdfOutputItem()
        {
            // Without dimensions the item reports no paper size, and Width, Height and PageUnits
            // keep their default values.
            HasPaperSize = false;
        }

        public PdfOutputItem(int width, int height, Units units)
        {
            Width = width;
            Height = height;
            PageUnits = units;
            HasPaperSize = true;
        }

        public bool HasPaperSize { get; set; }

        public string FileName { get; set; }
        public int NumberOfSections { get; set; }
        public int Width { get; set; }

        public int Height { get; set; }

        public Units PageUnits { get; set; }


        public string UnitsAsString
        {
            get
            {
                switch (PageUnits)
                {
                    case Units.Inches:
                        return "in";
                    case Units.Metric:
                        return "mm";
                }

                // Any Units value other than Inches or Metric throws a plain Exception.
                throw new Exception();
            }
        }
    }


}
