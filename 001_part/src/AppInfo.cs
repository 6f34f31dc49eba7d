using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;

/// <summary>
/// Window, editor and resource helpers of the program.
/// </summary>
public static class AppInfo
{
    /// <summary>
    /// The message a second instance sends so that the running one shows its main window
    /// (MainForm.WndProc). A private application message number (WM_APP + 1).
    /// </summary>
    public static readonly int ShowWindowMessage = 0x8001;

    /// <summary>
    /// Windows' PostMessage: posts a window message to the window (65535: every top-level window).
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "PostMessage")]
    public static extern bool PostMessage(IntPtr hWnd, IntPtr msg, IntPtr wParam, IntPtr lParam);

    /// <summary>
    /// Closes the form that owns the window handle.
    /// </summary>
    public static void CloseForm(IntPtr hWnd)
    {
        Form form = Control.FromHandle(hWnd) as Form;
        if (form != null)
        {
            form.Close();
        }
    }

    /// <summary>
    /// The folder under which the default install and data folders are made. Name is the full
    /// path of the user's local application-data folder, ending with a separator.
    /// </summary>
    public static AppFolder GetLocalAppDataFolder()
    {
        string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        return new AppFolder(path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
    }

    /// <summary>
    /// Gives an editor the read-only look: out of the tab order and a greyed background.
    /// </summary>
    public static void SetReadOnlyStyle(BaseEdit edit, bool readOnly)
    {
        edit.TabStop = !readOnly;
        edit.Properties.Appearance.BackColor = readOnly ? SystemColors.Control : Color.Empty;
        edit.Properties.Appearance.Options.UseBackColor = readOnly;
    }

    /// <summary>
    /// Makes the editor select its whole text when it gets the focus: every time, or with
    /// always = false only the first time.
    /// </summary>
    public static void SelectAll(TextEdit edit, bool always = true)
    {
        EventHandler handler = null;
        handler = delegate
        {
            edit.SelectAll();
            if (!always)
            {
                edit.Enter -= handler;
            }
        };
        edit.Enter += handler;
    }

    /// <summary>
    /// Writes the program's embedded file resourceName to destPath. A file the program does not
    /// carry throws FileNotFoundException.
    /// </summary>
    public static void ExtractResource(string resourceName, string destPath)
    {
        using (Stream source = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
        {
            if (source == null)
            {
                throw new FileNotFoundException(resourceName, resourceName);
            }
            using (FileStream target = File.Create(destPath))
            {
                source.CopyTo(target);
            }
        }
    }

    /// <summary>
    /// Runs a setup program with administrator rights and waits until it ends.
    /// </summary>
    public static void RunSetup(string path)
    {
        RunSetup(path, true);
    }

    /// <summary>
    /// Runs a setup program and waits until it ends; elevated asks for administrator rights.
    /// </summary>
    public static void RunSetup(string path, bool elevated)
    {
        ProcessStartInfo startInfo = new ProcessStartInfo(path);
        startInfo.UseShellExecute = true;
        if (elevated)
        {
            startInfo.Verb = CallerInspector.amt(-1675975286);
        }
        using (Process process = Process.Start(startInfo))
        {
            if (process != null)
            {
                process.WaitForExit();
            }
        }
    }

    /// <summary>
    /// A folder given by its path (Name).
    /// </summary>
    public sealed class AppFolder
    {
        private readonly string name;

        public AppFolder(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }
    }
}
