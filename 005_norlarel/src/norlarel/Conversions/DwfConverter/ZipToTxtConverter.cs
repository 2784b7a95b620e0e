/*
 * Turns a .zip archive into a plain-text listing of its entries, with names and sizes in KB, so
 * the viewer opens text instead of the archive. CanConvert accepts the extension, and Convert
 * writes the .txt file next to the archive and redirects the caller's filename to it.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace norlarel.Conversions.DwfConverter
{
    internal class ZipToTxtConverter : IFileConverter
    {
        public bool CanConvert(string filename)
        {

            // The check is case-insensitive, so ARCHIVE.ZIP matches as well.
            if (Path.GetExtension(filename).ToLowerInvariant() == ".zip")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Convert(ref string filename)
        {
            // The listing keeps the same folder and base name, and an existing .txt file of that
            // name is overwritten.
            var txtFilename = Path.ChangeExtension(filename, ".txt");

            using (var zipFile = ZipFile.OpenRead(filename))
            using (var stream = new StreamWriter(txtFilename))
            {
                stream.Write("Filename".PadRight(37));
                stream.Write(new string(' ', 1));
                stream.Write("Size".PadLeft(9));
                stream.WriteLine();

                stream.WriteLine((new string('-', 37)) + new string(' ', 2) + (new string('-', 9)));

                var data = from e in zipFile.Entries
                           select new
                           {
                               // Names longer than 37 characters are cut to fit the column. Sizes
                               // are shown in KB with the current culture's grouping, so 1,536,000
                               // bytes gives 1,500 KB.
                               Filename = e.FullName.Length > 37 ? e.FullName.Substring(0, 37) : e.FullName,
                               Size = (e.Length / 1024.0).ToString("#,##0 KB")
                           };

                // Entries are sorted by the possibly truncated name, so two names that share their
                // first 37 characters sort as equal.
                foreach (var e in data.OrderBy(e => e.Filename))
                {
                    stream.Write(e.Filename.PadRight(37));
                    stream.Write(new string(' ', 1));
                    stream.WriteLine(e.Size.PadLeft(9));
                }

                // Reassigning the ref argument makes the caller open the listing instead of the
                // archive.
                filename = txtFilename;

            }


        }


    }
}
