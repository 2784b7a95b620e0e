/*
 * Tests the DWF converter's parts: the entry point's exit code when called in the test process,
 * the command-line parser's outputs and refusals, INI-backed settings with defaults, the
 * ZIP-to-text listing, and a conversion that ends at a licence check. Each test instance gets its
 * own GUID-named folder under the temp path for the files it writes.
 */
using System;
using System.IO;
using System.IO.Compression;
using norlarel.Conversions.DwfConverter;
using Xunit;

namespace DwfConverter.Tests
{
    public class DwfConverterTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so this initializer gives every test its own
        /// folder.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        [Fact]
        public void MainStopsAtTheX86CheckInA64BitProcess()
        {
            // The entry point is invoked by reflection with the string array as its one argument.
            // The test expects -1 even though the input and PDF arguments are well formed.
            var main = typeof(DwfToPdfConverter).Assembly.EntryPoint;
            Assert.Equal(-1, main.Invoke(null, new object[] { new[] { "a.dwf", "/pdf:a.pdf" } }));
        }

        [Fact]
        public void ParserReadsTheInputAndEachOutputWithPaperSizeAndSections()
        {
            var parser = new ConverterCommandLineParser();
            // Options start with / or -, and the name matches in any case. Each pdf value adds one
            // output: file, then an optional WIDTHxHEIGHT with mm or in, then an optional section
            // count. So "-pdf:b.pdf,297x210mm,3" gives b.pdf at 297 by 210 in metric units with 3
            // sections. Plain "/pdf:a.pdf" gives no paper size, 0 by 0, inch units and 1 section.
            Assert.True(parser.ParseAndContinue(new[] { "/tmp/a.dwf", "/pdf:a.pdf", "-pdf:b.pdf,297x210mm,3", "/PDF:c.pdf,11x8IN" }));
            Assert.Equal("/tmp/a.dwf", parser.InputFile);
            var outputs = parser.PdfOutputs.ConvertAll(o => (o.FileName, o.HasPaperSize, o.Width, o.Height, o.PageUnits, o.NumberOfSections));
            Assert.Equal(new[]
            {
                ("a.pdf", false, 0, 0, Units.Inches, 1),
                ("b.pdf", true, 297, 210, Units.Metric, 3),
                ("c.pdf", true, 11, 8, Units.Inches, 1)
            }, outputs);
        }

        /// <summary>
        /// Each line is split on spaces into one argument list. The parser must return false for
        /// help (/help, /?), no output, cm units, a lone 0 after the file, an unknown option or two
        /// inputs. A usage text must still be available.
        /// </summary>
        [Theory]
        [InlineData("a.dwf /pdf:a.pdf /help")]
        [InlineData("/?")]
        [InlineData("a.dwf")]
        [InlineData("a.dwf /pdf:a.pdf,297x210cm")]
        [InlineData("a.dwf /pdf:a.pdf,0")]
        [InlineData("a.dwf /pdf:a.pdf -x")]
        [InlineData("a.dwf b.dwf /pdf:a.pdf")]
        public void ParserStopsForHelpAndBadArguments(string commandLine)
        {
            var parser = new ConverterCommandLineParser();
            Assert.False(parser.ParseAndContinue(commandLine.Split(' ')));
            Assert.StartsWith("Usage: DwfConverter", parser.GetUsage());
        }

        [Fact]
        public void SettingsReadTheIniAndDefaultMissingOrBadKeys()
        {
            var ini = Path.Combine(folder, "DwfConverter.ini");
            // TopMargin has spaces round key and value and is still read. Width is commented out
            // and Height sits in a foreign section, so both keep their defaults of 1600 and 1200.
            // LeftMargin is not a number and falls back to 36, and BottomMargin is absent, so it
            // is 36 as well.
            File.WriteAllText(ini, "[Render]\nDpi=300\n;Width=5\n[Page]\n TopMargin = 10.5\nLeftMargin=wide\n[Other]\nHeight=7\n");
            var settings = new ConverterSettings(ini);
            Assert.Equal((300, 1600, 1200, 10.5f, 36f, 36f), (settings.Dpi, settings.Width, settings.Height, settings.TopMargin, settings.LeftMargin, settings.BottomMargin));
        }

        [Fact]
        public void ZipIsListedIntoATextFileBesideIt()
        {
            var zip = Path.Combine(folder, "a.zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                // Entries of 3000 and 2048 zero bytes, added with b/ first. The listing sorts them
                // by name, and it shows 2048 bytes as 2 KB and 3000 as 3 KB, so sizes are not
                // truncated.
                foreach (var (name, size) in new[] { ("b/drawing.dwf", 3000), ("a.txt", 2048) })
                {
                    using (var stream = archive.CreateEntry(name).Open())
                    {
                        stream.Write(new byte[size], 0, size);
                    }
                }
            }

            var converter = new ZipToTxtConverter();
            var filename = zip;
            // The upper-case name shows the extension check ignores case. Convert takes the file
            // name by ref and replaces it with the text file's path beside the zip.
            Assert.True(converter.CanConvert("A.ZIP"));
            converter.Convert(ref filename);
            Assert.Equal(Path.Combine(folder, "a.txt"), filename);
            // The name column is padded to 37 characters, and the size is right-aligned in 10,
            // matching the header's dashes of 37 and 9 with two spaces between.
            Assert.Equal(new[]
            {
                "Filename".PadRight(37) + "      Size",
                new string('-', 37) + "  " + new string('-', 9),
                "a.txt".PadRight(37) + "      2 KB",
                "b/drawing.dwf".PadRight(37) + "      3 KB"
            }, File.ReadAllLines(filename));
        }

        [Fact]
        public void ConversionStopsAtTheRasterexLicenceCheck()
        {
            var parser = new ConverterCommandLineParser();
            var input = Path.Combine(folder, "a.png");
            var output = Path.Combine(folder, "a.pdf");
            // A one-byte input and an empty INI are enough, because the settings take their
            // defaults. CreatePdf is expected to throw ArgumentNullException with the message in
            // ParamName before any PDF file exists.
            File.WriteAllBytes(input, new byte[] { 1 });
            File.WriteAllText(Path.Combine(folder, "c.ini"), "");
            parser.ParseAndContinue(new[] { input, "/pdf:" + output });

            var converter = new DwfToPdfConverter(parser, new ConverterSettings(Path.Combine(folder, "c.ini")));
            var exception = Assert.Throws<ArgumentNullException>(() => converter.CreatePdf());
            Assert.Equal("Could not read licnse file", exception.ParamName);
            Assert.False(File.Exists(output));
        }
    }
}
