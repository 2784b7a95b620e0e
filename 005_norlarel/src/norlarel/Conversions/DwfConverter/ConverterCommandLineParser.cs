/*
 * Sorts each argument into a help request, a /pdf: output or the single input file, and gives up
 * at the first one it cannot place. ParseOutput splits an output at commas and tries its second
 * part as a paper size through ParsePaperSize before reading it as a section count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace norlarel.Conversions.DwfConverter
{
    /// <summary>
    /// Reads the converter's command line: one input file and one or more PDF outputs, each with an
    /// optional paper size and number of sections. A help request or bad input gives false, and the
    /// caller shows the usage.
    /// </summary>
    internal class ConverterCommandLineParser
    {
        public string InputFile { get; private set; }

        public List<PdfOutputItem> PdfOutputs { get; } = new List<PdfOutputItem>();

        public bool ParseAndContinue(string[] args)
        {
            // Reset first, so parsing again with the same object does not keep outputs from an
            // earlier call.
            InputFile = null;
            PdfOutputs.Clear();

            foreach (var arg in args)
            {
                // A switch starts with / or -; a path such as /tmp/a.dwf that names no switch is the
                // input file.
                var option = arg.Length > 1 && (arg[0] == '/' || arg[0] == '-') ? arg.Substring(1).ToLower() : string.Empty;
                if (option == "?" || option == "h" || option == "help")
                {
                    return false;
                }

                if (option.StartsWith("pdf:"))
                {
                    // Substring(5) drops the switch character and "pdf:", so "/PDF:out.pdf,2"
                    // leaves "out.pdf,2", and the prefix test uses the lowercased option.
                    var output = ParseOutput(arg.Substring(5));
                    if (output == null)
                    {
                        return false;
                    }

                    PdfOutputs.Add(output);
                }
                else if (arg.StartsWith("-") || InputFile != null)
                {
                    // A dash argument naming no known switch, or a second plain argument, ends
                    // parsing.
                    return false;
                }
                else
                {
                    InputFile = arg;
                }
            }

            // Empty args, no input or no /pdf: output all give false.
            return InputFile != null && PdfOutputs.Count > 0;
        }

        public string GetUsage()
        {
            return "Usage: DwfConverter <input file> /pdf:<output.pdf>[,<width>x<height>mm|in][,<sections>] [/pdf:...]\n" +
                   "  <input file>  the drawing or document to convert\n" +
                   "  /pdf:         a PDF to write, once per output; the paper size is in whole mm or in\n" +
                   "                (for example 297x210mm or 11x8in), and each page is rendered in that\n" +
                   "                many sections (default 1)\n" +
                   "  /?, /h, /help show this text";
        }

        private static PdfOutputItem ParseOutput(string text)
        {
            var parts = text.Split(',');
            if (parts[0].Length == 0 || parts.Length > 3)
            {
                return null;
            }

            var next = 1;
            // For example, with "a.pdf,2" the "2" is no paper size, so next stays 1 and 2 becomes
            // the section count, while with "a.pdf,297x210mm" next moves to 2 and the sections
            // stay 1.
            var output = parts.Length > next ? ParsePaperSize(parts[next]) : null;
            if (output == null)
            {
                output = new PdfOutputItem();
            }
            else
            {
                next++;
            }

            output.FileName = parts[0];
            output.NumberOfSections = 1;
            if (parts.Length > next)
            {
                // NumberStyles.None takes digits only, so "+2" and " 2" fail, and 0 is refused as
                // well.
                if (!int.TryParse(parts[next], NumberStyles.None, CultureInfo.InvariantCulture, out var sections) || sections < 1)
                {
                    return null;
                }

                output.NumberOfSections = sections;
            }

            return output;
        }

        private static PdfOutputItem ParsePaperSize(string text)
        {
            foreach (Units units in Enum.GetValues(typeof(Units)))
            {
                // A throwaway item gives the suffix text for each unit, so the accepted suffixes
                // are whatever UnitsAsString returns, and the match ignores case.
                var unitsText = new PdfOutputItem(0, 0, units).UnitsAsString;
                if (!text.EndsWith(unitsText, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // The rest must be two positive whole numbers split by x or X, so "297x210" gives
                // 297 by 210; otherwise the next unit is tried.
                var size = text.Substring(0, text.Length - unitsText.Length).Split('x', 'X');
                if (size.Length == 2
                    && int.TryParse(size[0], NumberStyles.None, CultureInfo.InvariantCulture, out var width) && width > 0
                    && int.TryParse(size[1], NumberStyles.None, CultureInfo.InvariantCulture, out var height) && height > 0)
                {
                    return new PdfOutputItem(width, height, units);
                }
            }

            return null;
        }
    }
}
