using System;
using System.IO;

namespace WelreTro.Utils
{
    /// <summary>
    /// Appends time-stamped lines to a log file in the folder LogPath. Nothing is written before
    /// LogPath is set.
    /// </summary>
    public static class Log
    {
        private const string FileName = "RDPro.log";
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
                    File.AppendAllText(Path.Combine(LogPath, FileName),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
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
