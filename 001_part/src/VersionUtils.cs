using System;
using System.Reflection;

namespace WelreTro.Utils
{
    /// <summary>
    /// Version of the running program.
    /// </summary>
    public static class VersionUtils
    {
        public static Version CurrentVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }
    }
}
