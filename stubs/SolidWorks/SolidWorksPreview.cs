// Stand-in for SolidWorks' preview access: gives the first PNG image stored in a SolidWorks file
// (its preview), found by the PNG signature and ending after the IEND chunk.
using System.IO;
using System.Text;

namespace SolidWorks
{
    public static class SolidWorksPreview
    {
        private static readonly byte[] Signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

        public static byte[] GetPreviewPng(string filename)
        {
            var bytes = File.ReadAllBytes(filename);
            var start = IndexOf(bytes, Signature, 0);
            var end = start < 0 ? -1 : IndexOf(bytes, Encoding.ASCII.GetBytes("IEND"), start);
            if (end < 0)
            {
                throw new InvalidDataException($"'{filename}' holds no preview image");
            }

            // The IEND chunk's type is followed by its 4-byte checksum.
            var png = new byte[end + 8 - start];
            System.Array.Copy(bytes, start, png, 0, png.Length);
            return png;
        }

        private static int IndexOf(byte[] bytes, byte[] pattern, int from)
        {
            for (var i = from; i <= bytes.Length - pattern.Length; i++)
            {
                var j = 0;
                while (j < pattern.Length && bytes[i + j] == pattern[j])
                {
                    j++;
                }

                if (j == pattern.Length)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
