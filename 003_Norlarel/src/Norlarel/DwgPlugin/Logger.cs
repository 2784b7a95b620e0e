/*
 * Appends text to a fixed log file only if that file already exists at the first Log call. The
 * existence check runs only once, so creating the file later does not turn logging on.
 */
using System.IO;

namespace Norlarel.DwgPlugin
{
    public static class Logger
    {
        private static string logFile = @"c:\temp\DwgPlugin.log";
        private static bool logExistsChecked = false;
        private static bool doLog = false;
        
        public static void Log(string text)
        {
            if(!logExistsChecked)
            {
                doLog = File.Exists(logFile);
                logExistsChecked = true;
            }

            if (logFile != "" && doLog)
            {
                File.AppendAllText(logFile, text);
            }
        }
    }
}
