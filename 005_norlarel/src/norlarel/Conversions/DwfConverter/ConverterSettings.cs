using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace norlarel.Conversions.DwfConverter
{
    /// <summary>
    /// The converter's settings, read from an .ini file of [section] and key=value lines; a missing
    /// or unreadable key takes its default.
    /// </summary>
    internal class ConverterSettings
    {
        public ConverterSettings(string iniPath)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var section = string.Empty;
            foreach (var rawLine in File.ReadAllLines(iniPath))
            {
                var line = rawLine.Trim();
                var equals = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                }
                else if (!line.StartsWith(";") && equals > 0)
                {
                    values[section + "/" + line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }

            double Read(string key, double defaultValue) =>
                values.TryGetValue(key, out var text)
                && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value)
                    ? value
                    : defaultValue;

            Dpi = (int) Read("Render/Dpi", 150);
            Width = (int) Read("Render/Width", 1600);
            Height = (int) Read("Render/Height", 1200);
            TopMargin = (float) Read("Page/TopMargin", 36);
            BottomMargin = (float) Read("Page/BottomMargin", 36);
            LeftMargin = (float) Read("Page/LeftMargin", 36);
            RightMargin = (float) Read("Page/RightMargin", 36);
        }

        /// <summary>
        /// Resolution that turns an output's paper size into pixels.
        /// </summary>
        public int Dpi { get; }

        /// <summary>
        /// Pixel width of each page when an output names no paper size.
        /// </summary>
        public int Width { get; }

        public int Height { get; }

        /// <summary>
        /// Word page margins in points.
        /// </summary>
        public float TopMargin { get; }

        public float BottomMargin { get; }

        public float LeftMargin { get; }

        public float RightMargin { get; }
    }
}
