using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace WelreTro.Tests
{
    /// <summary>
    /// Reaches the main window's menu entries and timers as its InitializeComponent wired them, and
    /// the log file that its report indicator opens.
    /// </summary>
    public static class MainWindowReach
    {
        /// <summary>
        /// The entries of a strip, drop-down entries included.
        /// </summary>
        public static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                if (dropDown != null)
                {
                    foreach (ToolStripItem child in Items(dropDown.DropDownItems))
                    {
                        yield return child;
                    }
                }
            }
        }

        /// <summary>
        /// Raises a timer of the main window, which calls the handler its InitializeComponent wired.
        /// </summary>
        public static void Tick(MainForm main, string timer)
        {
            const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
            object target = typeof(MainForm).GetField(timer, hidden).GetValue(main);
            typeof(Timer).GetMethod("OnTick", hidden).Invoke(target, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// The text of today's log, the file that the report indicator opens (empty when there is none).
        /// </summary>
        public static string LogText()
        {
            string file = SettingsStore.GetInstallFolder() + DateTime.Now.ToString(CallerInspector.amt(-1675989395)) + CallerInspector.amt(-1675985999);
            return File.Exists(file) ? File.ReadAllText(file) : string.Empty;
        }
    }
}
