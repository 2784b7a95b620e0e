/*
 * Runs the converter: it refuses to run as a 64-bit process, parses the command line, loads
 * settings from an .ini file next to the executable and asks DwfToPdfConverter to create the PDF.
 * Exit code 0 means success, -1 means a bitness or argument problem, and -2 means an exception was
 * thrown during conversion.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace norlarel.Conversions.DwfConverter
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            // IntPtr.Size is 8 in a 64-bit process. The viewer hands device-context handles to COM
            // as 32-bit ints, so only x86 is accepted.
            if (IntPtr.Size > 4)
            {
                Console.WriteLine("This should be built in x86");
                return -1;
            }

            var commandLine = new ConverterCommandLineParser();
            if (!commandLine.ParseAndContinue(args))
            {
                MessageBox.Show(commandLine.GetUsage());
                return -1;
            }

            try
            {
                // The settings path keeps the executable's folder and name and swaps the
                // extension, so conv.exe reads conv.ini from the same folder.
                var settings = new ConverterSettings(Path.ChangeExtension(Application.ExecutablePath, ".ini"));
                var converter = new DwfToPdfConverter(commandLine, settings);
                converter.CreatePdf();
            }
            catch (Exception exception)
            {
                Console.WriteLine($"Exception occurred: '{exception.Message}'");
                Console.WriteLine($"Exception details: '{exception.ToString()}'");
                return -2;
            }

            return 0;
        }
    }
}
