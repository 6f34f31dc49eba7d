using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using DevExpress.Skins;
using System.Threading;
using DevExpress.LookAndFeel;
using WelreTro.Utils;
using System.Deployment.Application;

static class Program
{
    private static Mutex instanceMutex;
    private static string version = CallerInspector.amt(-1675975476);
    [STAThread()]
    private static void Main()
    {
        System.Net.ServicePointManager.Expect100Continue = false;
        System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(ValidateServerCertificate);
        System.Net.ServicePointManager.DefaultConnectionLimit = 100;
        try
        {
            System.Net.ServicePointManager.SecurityProtocol = (System.Net.SecurityProtocolType)(System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12);
        }
        catch
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls;
        }


        string text;
        NoticeForm wVar;
        string text2;
        string fileName;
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
            string str = string.Format(CallerInspector.amt(-1675975538), new object[] {
    RuntimeHelpers.GetObjectValue(ex.Message),
    RuntimeHelpers.GetObjectValue(ex.GetType()),
    RuntimeHelpers.GetObjectValue(ex.StackTrace)
});
            BaseForm.ShowMessageSafe(str);
            Log.Write(str);
            return;
        }
        CreateDesktopShortcut();
        bool flag = false;
        instanceMutex = new Mutex(true, CallerInspector.amt(-1675973806), out flag);
        if (!flag)
        {
            AppInfo.PostMessage((IntPtr)65535, (IntPtr)AppInfo.ShowWindowMessage, IntPtr.Zero, IntPtr.Zero);
            return;
        }

        try
        {
            SettingsStore.LoadSettings();
            LocalizeHelper.Vietnamese = !SettingsStore.GetRunAtStartup();
            text = SettingsStore.GetInstallFolder();
            if (string.IsNullOrEmpty(text))
            {
                text = AppInfo.GetLocalAppDataFolder().Name + CallerInspector.amt(-1675998267);
                SettingsStore.SetInstallFolder(text);
            }

            if (!Directory.Exists(text))
            {
                while (true)
                {
                    try
                    {
                        Directory.CreateDirectory(text);
                        break;
                    }
                    catch
                    {
                        BaseForm.ShowLocalizedMessage((CallerInspector.amt(-1675973831) + text) + CallerInspector.amt(-1675973650), CallerInspector.amt(-1675973745) + text + CallerInspector.amt(-1675974033));
                        FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                        folderBrowserDialog.ShowNewFolderButton = true;
                        folderBrowserDialog.SelectedPath = text;
                        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                        {
                            text = folderBrowserDialog.SelectedPath;
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                if (!text.EndsWith(CallerInspector.amt(-1675999920)))
                {
                    text += CallerInspector.amt(-1675999920);
                }
                SettingsStore.SetInstallFolder(text);
            }
            Log.LogPath = text;
            wVar = new NoticeForm();
            wVar.SetNoticeVisible(true);
            wVar.ShowDialog();
            wVar.Dispose();
            text2 = text + CallerInspector.amt(-1675976412);
            if (SettingsStore.GetMinimizeToTray() && SettingsStore.GetPlaySounds() && File.Exists(text2) && Process.GetProcessesByName(CallerInspector.amt(-1675974051)).Length < 1)
            {
                ProcessStartInfo processStartInfo = new ProcessStartInfo(text2);
                processStartInfo.UseShellExecute = true;
                processStartInfo.Verb = CallerInspector.amt(-1675975286);
                try
                {
                    Process.Start(processStartInfo);
                }
                catch (Win32Exception ex4)
                {
                    if (ex4.NativeErrorCode == 1223)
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
        catch (Exception ex5)
        {
            Exception ex6 = ex5;
            SettingsStore.SetMinimizeToTray(false);
            fileName = LocalizeHelper.GetText(string.Format(CallerInspector.amt(-1675973908), new object[] {
    RuntimeHelpers.GetObjectValue(ex6.Message),
    RuntimeHelpers.GetObjectValue(ex6.GetType()),
    RuntimeHelpers.GetObjectValue(ex6.StackTrace)
}), string.Format(CallerInspector.amt(-1675975538), new object[] {
    RuntimeHelpers.GetObjectValue(ex6.Message),
    RuntimeHelpers.GetObjectValue(ex6.GetType()),
    RuntimeHelpers.GetObjectValue(ex6.StackTrace)
}));
            BaseForm.ShowMessageSafe(fileName);
            Log.Write(fileName);
        }
        SettingsStore.FetchLatestVersionInfo();
        Application.Run(new MainForm());
        ShutdownSignal.Set();
        if (SettingsStore.GetCurrentMode() == AppMode.RDHelper)
        {
            TradingApi.Logout();
        }
        ReleaseMutex();
    }
    public static string GetVersion()
    {
        return version;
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
            if (!ApplicationDeployment.IsNetworkDeployed)
            {
                return;
            }

            Assembly entryAssembly = Assembly.GetExecutingAssembly();
            string userEI = string.Empty;
            string applicationName = string.Empty;
            if (Attribute.IsDefined(entryAssembly, typeof(AssemblyCompanyAttribute)))
            {
                userEI = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(entryAssembly, typeof(AssemblyCompanyAttribute))).Company;
            }
            if (Attribute.IsDefined(entryAssembly, typeof(AssemblyProductAttribute)))
            {
                applicationName = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(entryAssembly, typeof(AssemblyProductAttribute))).Product;
            }

            if (userEI != string.Empty && applicationName != string.Empty)
            {
                string destFileName = string.Empty;
                destFileName = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), CallerInspector.amt(-1675999920), applicationName, CallerInspector.amt(-1675974311));
                string sourceFileName = string.Empty;
                string[] specialFolder = new string[] { Environment.GetFolderPath(Environment.SpecialFolder.Programs), CallerInspector.amt(-1675999920), userEI, CallerInspector.amt(-1675999920), applicationName, CallerInspector.amt(-1675974311) };
                sourceFileName = string.Concat(specialFolder);
                if (!File.Exists(destFileName))
                {
                    File.Copy(sourceFileName, destFileName, true);
                    Log.Write(CallerInspector.amt(-1675974360));
                }
            }
        }
        catch (Exception ex)
        {
            Log.Write(ex.Message);
        }
    }
}
