using System;
using System.IO;

namespace WelreTro.Utils
{
    /// <summary>
    /// Appends time-stamped lines to today's log file in the folder LogPath, the file that the main
    /// window's report indicator opens. Nothing is written before LogPath is set.
    /// </summary>
    public static class Log
    {
        private static readonly object syncRoot = new object();

        public static string LogPath { get; set; }

        public static void Write(string message)
        {
            if (string.IsNullOrEmpty(LogPath))
            {
                return;
            }
            lock (syncRoot)
            {
                try
                {
                    File.AppendAllText(LogPath + DateTime.Now.ToString(CallerInspector.amt(-1675989395)) + CallerInspector.amt(-1675985999),
                        DateTime.Now.ToString() + " " + message + Environment.NewLine);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
