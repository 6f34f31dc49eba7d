/*
 * Starts the desktop application by setting process-wide HTTP and TLS defaults, preparing the
 * skinned UI, and allowing one running instance through a named mutex held until the main window
 * closes. It then loads settings, makes sure an install folder exists, points logging there, shows
 * a notice dialog and may launch a helper executable. Failures after the mutex is taken are
 * reported but do not stop MainForm from running.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using DevExpress.Skins;
using System.Threading;
using DevExpress.LookAndFeel;
using WelreTro.Utils;
using System.Deployment.Application;

static class Program
{
    /// <summary>
    /// Held for the whole run; a second launch sees createdNew false and exits, and ReleaseMutex
    /// closes it only after Application.Run returns.
    /// </summary>
    private static Mutex instanceMutex;
    private static string registryKey = CallerInspector.amt(-1675975476);
    [STAThread()]
    private static void Main()
    {
        System.Net.ServicePointManager.Expect100Continue = false;
        // Applies to every ServicePointManager connection in the process: a server certificate is
        // accepted only when the policy check reports no errors.
        System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(ValidateServerCertificate);
        System.Net.ServicePointManager.DefaultConnectionLimit = 100;
        // If the runtime rejects the combined TLS 1.0/1.1/1.2 flags, the catch falls back to TLS
        // 1.0 alone.
        try
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
        }
        catch
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls;
        }

        try
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            SkinManager.EnableFormSkins();
            SkinManager.EnableMdiFormSkins();
            new DefaultLookAndFeel().LookAndFeel.SkinName = CallerInspector.amt(-1675975502);
        }
        catch (Exception ex)
        {
            // A failure while setting up styles or skins is shown and logged, and Main returns
            // before the mutex is taken.
            string str = string.Format(CallerInspector.amt(-1675975538), ex.Message, ex.GetType(), ex.StackTrace);
            BaseForm.ShowMessageSafe(str);
            Log.Write(str);
            return;
        }
        CreateDesktopShortcut();
        bool createdNew;
        instanceMutex = new Mutex(true, CallerInspector.amt(-1675973806), out createdNew);
        // Another instance already owns the mutex, so AppInfo.ShowWindowMessage is posted to
        // window handle 65535 and this launch exits without showing any UI.
        if (!createdNew)
        {
            AppInfo.PostMessage((IntPtr)65535, (IntPtr)AppInfo.ShowWindowMessage, IntPtr.Zero, IntPtr.Zero);
            return;
        }

        try
        {
            SettingsStore.LoadSettings();
            LocalizeHelper.Vietnamese = !SettingsStore.GetUseEnglish();
            string installFolder = SettingsStore.GetInstallFolder();
            // An empty stored folder is replaced by a path built from the Name of
            // GetLocalAppDataFolder() and saved at once.
            if (string.IsNullOrEmpty(installFolder))
            {
                installFolder = AppInfo.GetLocalAppDataFolder().Name + CallerInspector.amt(-1675998267);
                SettingsStore.SetInstallFolder(installFolder);
            }

            if (!Directory.Exists(installFolder))
            {
                // Retries until creation succeeds: each failure shows a localized message and a
                // folder picker seeded with the failed path, and cancelling the picker returns
                // from Main before the main form is shown.
                while (true)
                {
                    try
                    {
                        Directory.CreateDirectory(installFolder);
                        break;
                    }
                    catch
                    {
                        BaseForm.ShowLocalizedMessage((CallerInspector.amt(-1675973831) + installFolder) + CallerInspector.amt(-1675973650), CallerInspector.amt(-1675973745) + installFolder + CallerInspector.amt(-1675974033));
                        FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                        folderBrowserDialog.ShowNewFolderButton = true;
                        folderBrowserDialog.SelectedPath = installFolder;
                        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                        {
                            installFolder = folderBrowserDialog.SelectedPath;
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                // The same suffix string that CreateDesktopShortcut puts between path parts is
                // appended when missing, because helperPath is later built by plain concatenation;
                // this runs only for a newly created folder.
                if (!installFolder.EndsWith(CallerInspector.amt(-1675999920)))
                {
                    installFolder += CallerInspector.amt(-1675999920);
                }
                SettingsStore.SetInstallFolder(installFolder);
            }
            Log.LogPath = installFolder;
            NoticeForm noticeForm = new NoticeForm();
            noticeForm.SetNoticeVisible(true);
            noticeForm.ShowDialog();
            noticeForm.Dispose();
            // The helper starts only when tray minimizing and sounds are both enabled, its file
            // exists in the install folder, and no process with the checked name is running.
            string helperPath = installFolder + CallerInspector.amt(-1675976412);
            if (SettingsStore.GetMinimizeToTray() && SettingsStore.GetPlaySounds() && File.Exists(helperPath) && Process.GetProcessesByName(CallerInspector.amt(-1675974051)).Length < 1)
            {
                ProcessStartInfo processStartInfo = new ProcessStartInfo(helperPath);
                processStartInfo.UseShellExecute = true;
                processStartInfo.Verb = CallerInspector.amt(-1675975286);
                try
                {
                    Process.Start(processStartInfo);
                }
                catch (Win32Exception ex)
                {
                    // Native error 1223 gets a localized message and startup continues; any other
                    // Win32 error is rethrown to the outer catch.
                    if (ex.NativeErrorCode == 1223)
                    {
                        BaseForm.ShowLocalizedMessage(CallerInspector.amt(-1675975290), CallerInspector.amt(-1675974108));
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any setup failure turns off minimize-to-tray before it is reported, and startup
            // still proceeds to the main form.
            SettingsStore.SetMinimizeToTray(false);
            string message = LocalizeHelper.GetText(string.Format(CallerInspector.amt(-1675973908), ex.Message, ex.GetType(), ex.StackTrace), string.Format(CallerInspector.amt(-1675975538), ex.Message, ex.GetType(), ex.StackTrace));
            BaseForm.ShowMessageSafe(message);
            Log.Write(message);
        }
        // Application.Run blocks until MainForm closes; afterwards ShutdownSignal is set, an
        // RDHelper session logs out, and the mutex is closed.
        SettingsStore.FetchLatestVersionInfo();
        Application.Run(new MainForm());
        ShutdownSignal.Set();
        if (SettingsStore.GetCurrentMode() == AppMode.RDHelper)
        {
            TradingApi.Logout();
        }
        ReleaseMutex();
    }
    public static string GetRegistryKey()
    {
        return registryKey;
    }
    private static void ReleaseMutex()
    {
        instanceMutex.Close();
        instanceMutex = null;
    }
    static bool ValidateServerCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
    {

        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
    }

    private static void CreateDesktopShortcut()
    {

        try
        {
            // Only network-deployed installs get a shortcut; other launches return immediately.
            if (!ApplicationDeployment.IsNetworkDeployed)
            {
                return;
            }

            Assembly assembly = Assembly.GetExecutingAssembly();
            string companyName = string.Empty;
            string applicationName = string.Empty;
            if (Attribute.IsDefined(assembly, typeof(AssemblyCompanyAttribute)))
            {
                companyName = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCompanyAttribute))).Company;
            }
            if (Attribute.IsDefined(assembly, typeof(AssemblyProductAttribute)))
            {
                applicationName = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product;
            }

            // Both names come from assembly attributes, so if either attribute is missing or empty
            // no shortcut is made.
            if (companyName != string.Empty && applicationName != string.Empty)
            {
                // The shortcut is copied from the Programs folder under company and product
                // subfolders, and an existing desktop file is left as it is.
                string destFileName = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), CallerInspector.amt(-1675999920), applicationName, CallerInspector.amt(-1675974311));
                string sourceFileName = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.Programs), CallerInspector.amt(-1675999920), companyName, CallerInspector.amt(-1675999920), applicationName, CallerInspector.amt(-1675974311));
                if (!File.Exists(destFileName))
                {
                    File.Copy(sourceFileName, destFileName, true);
                    Log.Write(CallerInspector.amt(-1675974360));
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure, such as a missing source file, is only logged, so startup goes on.
            Log.Write(ex.Message);
        }
    }
}
