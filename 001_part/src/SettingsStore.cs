/*
 * Holds the program's settings and session state in static fields, each read through a Get method
 * and changed through a Set method that usually writes the value under Program.GetRegistryKey() at
 * once. LoadSettings fills most fields from that registry key, applying defaults and writing some
 * of them back, so it should run before the getters are relied on. The licence flags are derived
 * from the expiry date and the licence type together. The active flag clears several caches when
 * it changes. The install path comes from the local machine registry, and the update information
 * comes from a web request. Passwords are held as plain text in memory but are written to the
 * registry only after DPAPI protection for the current Windows user.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Win32;
using System.Net;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using WelreTro.Utils;

/// <summary>
/// All state is static and shared by the whole process; only the install path and installed flag
/// are guarded by a lock.
/// </summary>
public static class SettingsStore
{
    /// <summary>
    /// 是否已开启
    /// </summary>
    private static bool blnSystemStart = false;

    /// <summary>
    /// 是否已开启
    /// </summary>
    /// <returns></returns>
    public static bool GetIsActive()
    {
        // Starts false; only SetIsActive changes it.
        return blnSystemStart;
    }

    /// <summary>
    /// 修改是否开启，变化时清空各缓存
    /// </summary>
    /// <param name="blnSystemStart"></param>
    public static void SetIsActive(bool blnSystemStart)
    {
        // Only a real change does anything, so setting the same value again leaves every cache
        // alone.
        if (SettingsStore.blnSystemStart != blnSystemStart)
        {
            // The field is set before any cache is cleared, so the TradingApi.SetRunning call
            // below passes the new value.
            SettingsStore.blnSystemStart = blnSystemStart;
            // Passing null to SetSymbolCache and then resetting the K-data, Metastock, bar and
            // quote caches discards data gathered under the previous state; switching on and
            // switching off both do this.
            DatabaseManager.SetSymbolCache(null);
            TradingApi.SetRunning(SettingsStore.blnSystemStart);
            KDataStore.Reset();
            MetastockCache.ResetState();
            BarStore.ClearCaches();
            QuoteStore.ClearCache();
            QuoteCache.ClearCaches();
        }
    }

    /// <summary>
    /// 安装路径
    /// </summary>
    private static string strEmpowerKey = string.Empty;

    /// <summary>
    /// 是否已安装
    /// </summary>
    private static bool blnEmpowerKey = false;

    /// <summary>
    /// 安装路径和是否已安装的锁
    /// </summary>
    private static readonly object objEmpowerKeyLock = new object();

    /// <summary>
    /// 从注册表读取安装路径
    /// </summary>
    /// <returns></returns>
    public static string LoadInstallPath()
    {
        // The lock makes the emptiness check and the registry reads one step, so two threads
        // arriving together read the registry only once.
        lock (objEmpowerKeyLock)
        {
            // The result is cached: once the path is non-empty, later calls return it without
            // touching the registry, while a null or empty result makes the next call try again.
            if (string.IsNullOrEmpty(strEmpowerKey))
            {
                try
                {
                    // This first value stays as the result if any later step throws, for example
                    // when OpenSubKey returns null and the GetValue call on it then throws into
                    // the empty catch.
                    strEmpowerKey = CallerInspector.amt(-1675999335);
                    // OpenSubKey with one argument opens the HKEY_LOCAL_MACHINE subkey read-only.
                    RegistryKey objWOW6432Node = Registry.LocalMachine.OpenSubKey(CallerInspector.amt(-1675999340));

                    // The cast to string throws if the value is stored as another registry type,
                    // which also ends in the empty catch.
                    strEmpowerKey = (string)objWOW6432Node.GetValue(CallerInspector.amt(-1675999655));
                    string strAditional = (string)objWOW6432Node.GetValue(CallerInspector.amt(-1675999701));
                    // When the extra part is present it is appended after a fixed separator,
                    // giving base + separator + extra.
                    if (!string.IsNullOrEmpty(strAditional))
                    {
                        strEmpowerKey = strEmpowerKey + CallerInspector.amt(-1675991907) + strAditional;
                    }

                    objWOW6432Node.Close();

                    // A second subkey is probed only for its existence: blnEmpowerKey becomes true
                    // when it opens and false when OpenSubKey returns null.
                    RegistryKey objWOW6432NodeX = Registry.LocalMachine.OpenSubKey(CallerInspector.amt(-1675999686));

                    blnEmpowerKey = objWOW6432NodeX != null;
                    if (objWOW6432NodeX != null)
                    {
                        objWOW6432NodeX.Close();
                    }
                }
                catch { }
            }
        }

        // Read outside the lock; the field holds whatever the last attempt left, which may be null
        // after a GetValue that found nothing.
        return strEmpowerKey;
    }

    /// <summary>
    /// 是否已安装
    /// </summary>
    /// <returns></returns>
    public static bool IsInstalled()
    {
        // LoadInstallPath takes this same lock again on the same thread, which the C# lock
        // (Monitor) allows.
        lock (objEmpowerKeyLock)
        {
            // The reload is triggered by an empty path, not by the flag, so a false flag with a
            // cached path is returned without a fresh registry check.
            if (string.IsNullOrEmpty(strEmpowerKey))
            {
                LoadInstallPath();
            }
        }

        return blnEmpowerKey;
    }

    /// <summary>
    /// 当前程序版本
    /// </summary>
    private static string strCachedVersion = null;

    /// <summary>
    /// 当前程序版本
    /// </summary>
    /// <returns></returns>
    public static string GetCachedVersion()
    {
        // Computed on the first call and kept for the rest of the process; there is no lock, so
        // two simultaneous first calls may each compute and store it.
        if (strCachedVersion == null)
        {
            // When VersionUtils.CurrentVersion is null, a fixed text from CallerInspector.amt is
            // cached instead and never recomputed.
            Version objVersion = VersionUtils.CurrentVersion;
            if (objVersion != null)
                strCachedVersion = objVersion.ToString();
            else
                strCachedVersion = CallerInspector.amt(-1675999493);
        }

        return strCachedVersion;
    }

    /// <summary>
    /// 模式修改次数
    /// </summary>
    private static int intChangeCount = 0;

    /// <summary>
    /// 当前模式
    /// </summary>
    private static AppMode enmCurrentMode = default(AppMode);

    /// <summary>
    /// 模式修改次数
    /// </summary>
    /// <returns></returns>
    public static int GetChangeCount()
    {
        return intChangeCount;
    }

    /// <summary>
    /// 当前模式
    /// </summary>
    /// <returns></returns>
    public static AppMode GetCurrentMode()
    {
        return enmCurrentMode;
    }

    /// <summary>
    /// 修改当前模式
    /// </summary>
    /// <param name="enmCurrentMode"></param>
    public static void SetCurrentMode(AppMode enmCurrentMode)
    {
        SettingsStore.enmCurrentMode = enmCurrentMode;
        // The counter rises on every call, even when the mode is unchanged, so a caller holding an
        // earlier count can tell that a set happened; past int.MaxValue it wraps to a negative
        // number in the default unchecked context.
        intChangeCount++;
    }

    /// <summary>
    /// 最新版本
    /// </summary>
    private static string strLatestVersion = string.Empty;

    /// <summary>
    /// 更新说明地址
    /// </summary>
    private static string strReleaseNotesUrl = string.Empty;

    /// <summary>
    /// 下载地址
    /// </summary>
    private static string strDownloadUrl = string.Empty;

    /// <summary>
    /// 最新版本
    /// </summary>
    /// <returns></returns>
    public static string GetLatestVersion()
    {
        // Empty until SetLatestVersion or FetchLatestVersionInfo stores a value; after a failed
        // fetch it holds the fetch's fallback text.
        return strLatestVersion;
    }

    /// <summary>
    /// 最新版本
    /// </summary>
    /// <param name="strLatestVersion"></param>
    public static void SetLatestVersion(string strLatestVersion)
    {
        SettingsStore.strLatestVersion = strLatestVersion;
    }

    /// <summary>
    /// 更新说明地址
    /// </summary>
    /// <returns></returns>
    public static string GetReleaseNotesUrl()
    {
        return strReleaseNotesUrl;
    }

    /// <summary>
    /// 更新说明地址
    /// </summary>
    /// <param name="strReleaseNotesUrl"></param>
    public static void SetReleaseNotesUrl(string strReleaseNotesUrl)
    {
        SettingsStore.strReleaseNotesUrl = strReleaseNotesUrl;
    }

    /// <summary>
    /// 下载地址
    /// </summary>
    /// <returns></returns>
    public static string GetDownloadUrl()
    {
        return strDownloadUrl;
    }

    /// <summary>
    /// 下载地址
    /// </summary>
    /// <param name="strDownloadUrl"></param>
    public static void SetDownloadUrl(string strDownloadUrl)
    {
        SettingsStore.strDownloadUrl = strDownloadUrl;
    }

    /// <summary>
    /// 注册码
    /// </summary>
    private static string strLicenseKey;

    /// <summary>
    /// 注册码
    /// </summary>
    /// <returns></returns>
    public static string GetLicenseKey()
    {
        return strLicenseKey;
    }

    /// <summary>
    /// 注册码
    /// </summary>
    /// <param name="strLicenseKey"></param>
    public static void SetLicenseKey(string strLicenseKey)
    {
        // The field is set before the registry write, so if the write throws, the in-memory key
        // has still changed.
        SettingsStore.strLicenseKey = strLicenseKey;
        // Registry.SetValue creates the key if it does not exist yet. The key name comes from
        // Program.GetRegistryKey().
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999549), strLicenseKey);
    }

    /// <summary>
    /// 自动保存
    /// </summary>
    private static bool blnAutoSave = true;

    /// <summary>
    /// 自动保存
    /// </summary>
    /// <returns></returns>
    public static bool GetAutoSave()
    {
        return blnAutoSave;
    }

    /// <summary>
    /// 自动保存
    /// </summary>
    /// <param name="blnAutoSave"></param>
    public static void SetAutoSave(bool blnAutoSave)
    {
        SettingsStore.blnAutoSave = blnAutoSave;
        // Booleans are stored as DWORD 1 or 0; LoadSettings reads them back by testing for exactly
        // 1, so any other stored number loads as false.
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999536), blnAutoSave ? 1 : 0);
    }

    /// <summary>
    /// 登录密码
    /// </summary>
    private static string strEncryptedPassword;

    /// <summary>
    /// 登录密码
    /// </summary>
    /// <returns></returns>
    public static string GetEncryptedPassword()
    {
        return strEncryptedPassword;
    }

    /// <summary>
    /// 登录密码，加密后写入注册表
    /// </summary>
    /// <param name="strEncryptedPassword"></param>
    public static void SetEncryptedPassword(string strEncryptedPassword)
    {
        // Memory keeps the text as given; only the registry copy is protected.
        SettingsStore.strEncryptedPassword = strEncryptedPassword;
        if (!string.IsNullOrEmpty(SettingsStore.strEncryptedPassword))
        {
            // DPAPI with CurrentUser scope ties the blob to the current Windows account, so only
            // that account can unprotect it; Encoding.Unicode turns the text into UTF-16 bytes
            // first, and no extra entropy is supplied.
            byte[] objArray = ProtectedData.Protect(Encoding.Unicode.GetBytes(SettingsStore.strEncryptedPassword), null, DataProtectionScope.CurrentUser);

            // Base64 turns the binary blob into text so it can be written as a string value.
            var strPassword = Convert.ToBase64String(objArray);

            Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999579), strPassword);
        }
        else
        {
            // Null and empty both store an empty string, which LoadSettings treats as no saved
            // password.
            Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999579), string.Empty);
        }
    }

    /// <summary>
    /// 记住登录
    /// </summary>
    private static bool blnRememberLogin = true;

    /// <summary>
    /// 记住登录
    /// </summary>
    /// <returns></returns>
    public static bool GetRememberLogin()
    {
        return blnRememberLogin;
    }

    /// <summary>
    /// 记住登录
    /// </summary>
    /// <param name="blnRememberLogin"></param>
    public static void SetRememberLogin(bool blnRememberLogin)
    {
        SettingsStore.blnRememberLogin = blnRememberLogin;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999566), blnRememberLogin ? 1 : 0);
    }

    /// <summary>
    /// 界面使用英文
    /// </summary>
    private static bool blnUseEnglish;

    /// <summary>
    /// 界面使用英文
    /// </summary>
    /// <returns></returns>
    public static bool GetUseEnglish()
    {
        return blnUseEnglish;
    }

    /// <summary>
    /// 界面使用英文
    /// </summary>
    /// <param name="blnUseEnglish"></param>
    public static void SetUseEnglish(bool blnUseEnglish)
    {
        SettingsStore.blnUseEnglish = blnUseEnglish;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999611), blnUseEnglish ? 1 : 0);
    }

    /// <summary>
    /// 试用天数
    /// </summary>
    private static int intTrialDays = 0;

    /// <summary>
    /// 试用天数
    /// </summary>
    /// <returns></returns>
    public static int GetTrialDays()
    {
        return intTrialDays;
    }

    /// <summary>
    /// 试用天数
    /// </summary>
    /// <param name="intTrialDays"></param>
    public static void SetTrialDays(int intTrialDays)
    {
        SettingsStore.intTrialDays = intTrialDays;
        // Stored as a DWORD; LoadSettings reads it back with a default of 0.
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999597), intTrialDays);
    }

    /// <summary>
    /// 用户名
    /// </summary>
    private static string strUserName;

    /// <summary>
    /// 用户名
    /// </summary>
    /// <returns></returns>
    public static string GetUserName()
    {
        return strUserName;
    }

    /// <summary>
    /// 用户名
    /// </summary>
    /// <param name="strUserName"></param>
    public static void SetUserName(string strUserName)
    {
        // Memory only: nothing here writes the user name to the registry, so LoadSettings does not
        // restore it after a restart.
        SettingsStore.strUserName = strUserName;
    }

    /// <summary>
    /// 会员有效期
    /// </summary>
    private static System.DateTime dteVIPExpiration = System.DateTime.MinValue;

    /// <summary>
    /// 会员级别
    /// </summary>
    private static string strVIPLevel = null;

    /// <summary>
    /// 是否是普通会员
    /// </summary>
    private static bool blnVIPLevelNomal = false;

    /// <summary>
    /// 是否是VIP会员
    /// </summary>
    private static bool blnVIPLevelVIP = false;

    /// <summary>
    /// 是否是白金会员
    /// </summary>
    private static bool blnVIPLevelPlatinum = false;

    /// <summary>
    /// 获取会员有效期
    /// </summary>
    /// <returns></returns>
    public static System.DateTime GetExpiryDate()
    {
        return dteVIPExpiration;
    }

    /// <summary>
    /// 会员有效期
    /// </summary>
    /// <param name="dteVIPExpiration"></param>
    public static void SetExpiryDate(System.DateTime dteVIPExpiration)
    {
        // Each change to the expiry re-derives the three licence flags from the new date and the
        // current type.
        SettingsStore.dteVIPExpiration = dteVIPExpiration;

        //执行处理
        SetVIPLevelNomal();
    }

    /// <summary>
    /// 获取会员级别
    /// </summary>
    /// <returns></returns>
    public static string GetLicenseType()
    {
        return strVIPLevel;
    }

    /// <summary>
    /// 会员级别
    /// </summary>
    /// <param name="VIPLevel"></param>
    public static void SetLicenseType(string VIPLevel)
    {
        // Same re-derivation as SetExpiryDate, so the two setters may be called in either order;
        // the second call sees both values.
        SettingsStore.strVIPLevel = VIPLevel;

        //执行处理
        SetVIPLevelNomal();
    }

    /// <summary>
    /// 处理等级
    /// </summary>
    private static void SetVIPLevelNomal()
    {
        // All flags are cleared first, so an empty type, an expired date or an unrecognised type
        // each leaves every licence check false.
        blnVIPLevelNomal = false;
        blnVIPLevelVIP = false;
        blnVIPLevelPlatinum = false;

        // Compares against the date part of TradingApi.GetAdjustedNow(): an expiry dated today
        // still counts, while one dated the day before does not. With the default
        // DateTime.MinValue expiry, setting only the type leaves every flag false. The check runs
        // only when a setter calls it, so the flags stay set after the date passes until the next
        // SetExpiryDate or SetLicenseType.
        if (string.IsNullOrEmpty(strVIPLevel) || dteVIPExpiration < TradingApi.GetAdjustedNow().Date)
        {
            return;
        }
        // The levels nest, matched by exact case-sensitive string equality: the first type gives
        // basic only, the second adds pro, and the third sets all three, so HasBasicLicense is
        // true for every recognised type.
        if (SettingsStore.strVIPLevel == CallerInspector.amt(-1675999878))
        {
            //是普通会员
            blnVIPLevelNomal = true;
            return;
        }

        if (SettingsStore.strVIPLevel == CallerInspector.amt(-1675999927))
        {
            //是VIP会员
            blnVIPLevelNomal = blnVIPLevelVIP = true;
            return;
        }

        if (SettingsStore.strVIPLevel == CallerInspector.amt(-1675999934))
        {
            blnVIPLevelPlatinum = blnVIPLevelVIP = blnVIPLevelNomal = true;
        }
    }

    /// <summary>
    /// 是否是普通会员
    /// </summary>
    /// <returns></returns>
    public static bool HasBasicLicense()
    {
        return blnVIPLevelNomal;
    }

    /// <summary>
    /// 是否是VIP会员
    /// </summary>
    /// <returns></returns>
    public static bool HasProLicense()
    {
        return blnVIPLevelVIP;
    }

    /// <summary>
    /// 是否是白金会员
    /// </summary>
    /// <returns></returns>
    public static bool HasEnterpriseLicense()
    {
        return blnVIPLevelPlatinum;
    }

    /// <summary>
    /// 重试次数
    /// </summary>
    private static int intRetryCount = 10;

    /// <summary>
    /// 重试次数
    /// </summary>
    /// <returns></returns>
    public static int GetRetryCount()
    {
        return intRetryCount;
    }

    /// <summary>
    /// 重试次数
    /// </summary>
    /// <param name="intRetryCount"></param>
    public static void SetRetryCount(int intRetryCount)
    {
        // Memory only, starting at 10; LoadSettings does not read it, so every start begins at 10
        // unless a caller sets it.
        SettingsStore.intRetryCount = intRetryCount;
    }

    /// <summary>
    /// 备份目录
    /// </summary>
    private static string strBackupFolder = null;

    /// <summary>
    /// 备份目录
    /// </summary>
    /// <returns></returns>
    public static string GetBackupFolder()
    {
        return strBackupFolder;
    }

    /// <summary>
    /// 备份目录
    /// </summary>
    /// <param name="strBackupFolder"></param>
    public static void SetBackupFolder(string strBackupFolder)
    {
        SettingsStore.strBackupFolder = strBackupFolder;
        // The field keeps the value exactly as passed, while the parameter gets the trailing
        // separator before the registry write, so a later LoadSettings reads back the form with
        // the separator. A null argument throws at EndsWith after the field has already been set
        // to null.
        if (!strBackupFolder.EndsWith(CallerInspector.amt(-1675999920)))
        {
            strBackupFolder = strBackupFolder + CallerInspector.amt(-1675999920);
        }
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999960), strBackupFolder);
    }

    /// <summary>
    /// 日志目录
    /// </summary>
    private static string strLogFolder = null;

    /// <summary>
    /// 日志目录
    /// </summary>
    /// <returns></returns>
    public static string GetLogFolder()
    {
        return strLogFolder;
    }

    /// <summary>
    /// 日志目录
    /// </summary>
    /// <param name="strLogFolder"></param>
    public static void SetLogFolder(string strLogFolder)
    {
        // Here the separator is appended before the field is set, so memory and registry hold the
        // same string; a folder without the separator gets it once, and one that already ends with
        // it is unchanged.
        if (!strLogFolder.EndsWith(CallerInspector.amt(-1675999920)))
        {
            strLogFolder = strLogFolder + CallerInspector.amt(-1675999920);
        }
        SettingsStore.strLogFolder = strLogFolder;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999961), strLogFolder);
    }

    /// <summary>
    /// 是否显示专业版提醒
    /// </summary>
    private static bool blnShowProReminder;

    /// <summary>
    /// 是否显示专业版提醒，仅VIP会员有效
    /// </summary>
    /// <returns></returns>
    public static bool GetShowProReminder()
    {
        // The saved choice counts only while the pro flag from SetVIPLevelNomal is true, so an
        // expired or basic licence hides the reminder without changing the saved setting.
        return blnShowProReminder && blnVIPLevelVIP;
    }

    /// <summary>
    /// 是否显示专业版提醒
    /// </summary>
    /// <param name="blnShowProReminder"></param>
    public static void SetShowProReminder(bool blnShowProReminder)
    {
        SettingsStore.blnShowProReminder = blnShowProReminder;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000000), blnShowProReminder ? 1 : 0);
    }

    /// <summary>
    /// 是否允许企业功能
    /// </summary>
    private static bool blnAllowEnterpriseFeatures = true;

    /// <summary>
    /// 是否允许企业功能，仅白金会员有效
    /// </summary>
    /// <returns></returns>
    public static bool GetAllowEnterpriseFeatures()
    {
        // Counts only with the top licence level. The field starts true, but LoadSettings replaces
        // it with the registry value, which defaults to false when absent.
        return blnAllowEnterpriseFeatures && blnVIPLevelPlatinum;
    }

    /// <summary>
    /// 是否允许企业功能
    /// </summary>
    /// <param name="blnAllowEnterpriseFeatures"></param>
    public static void SetAllowEnterpriseFeatures(bool blnAllowEnterpriseFeatures)
    {
        SettingsStore.blnAllowEnterpriseFeatures = blnAllowEnterpriseFeatures;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999970), blnAllowEnterpriseFeatures ? 1 : 0);
    }

    /// <summary>
    /// 自动更新
    /// </summary>
    private static bool blnAutoUpdate;

    /// <summary>
    /// 自动更新
    /// </summary>
    /// <returns></returns>
    public static bool GetAutoUpdate()
    {
        return blnAutoUpdate;
    }

    /// <summary>
    /// 自动更新
    /// </summary>
    /// <param name="blnAutoUpdate"></param>
    public static void SetAutoUpdate(bool blnAutoUpdate)
    {
        SettingsStore.blnAutoUpdate = blnAutoUpdate;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999764), blnAutoUpdate ? 1 : 0);
    }

    /// <summary>
    /// 统计使用情况
    /// </summary>
    private static bool blnTrackUsage;

    /// <summary>
    /// 统计使用情况
    /// </summary>
    /// <returns></returns>
    public static bool GetTrackUsage()
    {
        return blnTrackUsage;
    }

    /// <summary>
    /// 统计使用情况
    /// </summary>
    /// <param name="blnTrackUsage"></param>
    public static void SetTrackUsage(bool blnTrackUsage)
    {
        SettingsStore.blnTrackUsage = blnTrackUsage;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999753), blnTrackUsage ? 1 : 0);
    }

    /// <summary>
    /// 详细日志
    /// </summary>
    private static bool blnVerboseLog;

    /// <summary>
    /// 详细日志
    /// </summary>
    /// <returns></returns>
    public static bool GetVerboseLog()
    {
        return blnVerboseLog;
    }

    /// <summary>
    /// 详细日志
    /// </summary>
    /// <param name="blnVerboseLog"></param>
    public static void SetVerboseLog(bool blnVerboseLog)
    {
        SettingsStore.blnVerboseLog = blnVerboseLog;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999790), blnVerboseLog ? 1 : 0);
    }

    /// <summary>
    /// 最小化到托盘
    /// </summary>
    private static bool blnMinimizeToTray;

    /// <summary>
    /// 最小化到托盘
    /// </summary>
    /// <returns></returns>
    public static bool GetMinimizeToTray()
    {
        return blnMinimizeToTray;
    }

    /// <summary>
    /// 最小化到托盘
    /// </summary>
    /// <param name="blnMinimizeToTray"></param>
    public static void SetMinimizeToTray(bool blnMinimizeToTray)
    {
        SettingsStore.blnMinimizeToTray = blnMinimizeToTray;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999810), blnMinimizeToTray ? 1 : 0);
    }

    /// <summary>
    /// 退出确认
    /// </summary>
    private static bool blnConfirmExit;

    /// <summary>
    /// 退出确认
    /// </summary>
    /// <returns></returns>
    public static bool GetConfirmExit()
    {
        return blnConfirmExit;
    }

    /// <summary>
    /// 退出确认
    /// </summary>
    /// <param name="blnConfirmExit"></param>
    public static void SetConfirmExit(bool blnConfirmExit)
    {
        SettingsStore.blnConfirmExit = blnConfirmExit;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999848), blnConfirmExit ? 1 : 0);
    }

    /// <summary>
    /// 启动时最小化
    /// </summary>
    private static bool blnStartMinimized;

    /// <summary>
    /// 启动时最小化
    /// </summary>
    /// <returns></returns>
    public static bool GetStartMinimized()
    {
        return blnStartMinimized;
    }

    /// <summary>
    /// 启动时最小化
    /// </summary>
    /// <param name="blnStartMinimized"></param>
    public static void SetStartMinimized(bool blnStartMinimized)
    {
        SettingsStore.blnStartMinimized = blnStartMinimized;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000135), blnStartMinimized ? 1 : 0);
    }

    /// <summary>
    /// 启动时检查
    /// </summary>
    private static bool blnCheckOnLaunch;

    /// <summary>
    /// 启动时检查
    /// </summary>
    /// <returns></returns>
    public static bool GetCheckOnLaunch()
    {
        return blnCheckOnLaunch;
    }

    /// <summary>
    /// 启动时检查
    /// </summary>
    /// <param name="blnCheckOnLaunch"></param>
    public static void SetCheckOnLaunch(bool blnCheckOnLaunch)
    {
        SettingsStore.blnCheckOnLaunch = blnCheckOnLaunch;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000191), blnCheckOnLaunch ? 1 : 0);
    }

    /// <summary>
    /// 播放声音
    /// </summary>
    private static bool blnPlaySounds;

    /// <summary>
    /// 播放声音
    /// </summary>
    /// <returns></returns>
    public static bool GetPlaySounds()
    {
        return blnPlaySounds;
    }

    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="blnPlaySounds"></param>
    public static void SetPlaySounds(bool blnPlaySounds)
    {
        SettingsStore.blnPlaySounds = blnPlaySounds;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000169), blnPlaySounds ? 1 : 0);
    }

    /// <summary>
    /// 安装目录
    /// </summary>
    private static string strInstallFolder = null;

    /// <summary>
    /// 安装目录
    /// </summary>
    /// <returns></returns>
    public static string GetInstallFolder()
    {
        return strInstallFolder;
    }

    /// <summary>
    /// 安装目录
    /// </summary>
    /// <param name="strInstallFolder"></param>
    public static void SetInstallFolder(string strInstallFolder)
    {
        SettingsStore.strInstallFolder = strInstallFolder;
        // The field itself is normalised here, so both memory and registry end with the separator;
        // a null argument throws at EndsWith after the field has been set.
        if (!SettingsStore.strInstallFolder.EndsWith(CallerInspector.amt(-1675999920)))
        {
            SettingsStore.strInstallFolder = SettingsStore.strInstallFolder + CallerInspector.amt(-1675999920);
        }
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000206), SettingsStore.strInstallFolder);
    }

    /// <summary>
    /// 使用代理
    /// </summary>
    private static bool blnUseProxy;

    /// <summary>
    /// 使用代理
    /// </summary>
    /// <returns></returns>
    public static bool GetUseProxy()
    {
        return blnUseProxy;
    }

    /// <summary>
    /// 使用代理
    /// </summary>
    /// <param name="blnUseProxy"></param>
    public static void SetUseProxy(bool blnUseProxy)
    {
        SettingsStore.blnUseProxy = blnUseProxy;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000254), blnUseProxy ? 1 : 0);
    }

    /// <summary>
    /// 显示启动画面
    /// </summary>
    private static bool blnShowSplash;

    /// <summary>
    /// 显示启动画面
    /// </summary>
    /// <returns></returns>
    public static bool GetShowSplash()
    {
        return blnShowSplash;
    }

    /// <summary>
    /// 显示启动画面
    /// </summary>
    /// <param name="blnShowSplash"></param>
    public static void SetShowSplash(bool blnShowSplash)
    {
        SettingsStore.blnShowSplash = blnShowSplash;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000021), blnShowSplash ? 1 : 0);
    }

    /// <summary>
    /// 代理端口
    /// </summary>
    private static int intProxyPort;

    /// <summary>
    /// 代理端口
    /// </summary>
    /// <returns></returns>
    public static int GetProxyPort()
    {
        return intProxyPort;
    }

    /// <summary>
    /// 代理端口
    /// </summary>
    /// <param name="intProxyPort"></param>
    public static void SetProxyPort(int intProxyPort)
    {
        SettingsStore.intProxyPort = intProxyPort;
        // Saved as a DWORD; LoadSettings falls back to 80 when the value is absent.
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000015), intProxyPort);
    }

    /// <summary>
    /// 代理地址
    /// </summary>
    private static string strProxyHost;

    /// <summary>
    /// 代理地址
    /// </summary>
    /// <returns></returns>
    public static string GetProxyHost()
    {
        return strProxyHost;
    }

    /// <summary>
    /// 代理地址
    /// </summary>
    /// <param name="strProxyHost"></param>
    public static void SetProxyHost(string strProxyHost)
    {
        SettingsStore.strProxyHost = strProxyHost;
        // Registry.SetValue throws ArgumentNullException for a null value, after the field has
        // already taken the null.
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000063), strProxyHost);
    }

    /// <summary>
    /// 允许远程
    /// </summary>
    private static bool blnAllowRemote;

    /// <summary>
    /// 允许远程
    /// </summary>
    /// <returns></returns>
    public static bool GetAllowRemote()
    {
        return blnAllowRemote;
    }

    /// <summary>
    /// 允许远程
    /// </summary>
    /// <param name="blnAllowRemote"></param>
    public static void SetAllowRemote(bool blnAllowRemote)
    {
        SettingsStore.blnAllowRemote = blnAllowRemote;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000046), blnAllowRemote ? 1 : 0);
    }

    /// <summary>
    /// 代理用户
    /// </summary>
    private static string strProxyUser;

    /// <summary>
    /// 代理用户
    /// </summary>
    /// <returns></returns>
    public static string GetProxyUser()
    {
        return strProxyUser;
    }

    /// <summary>
    /// 代理用户
    /// </summary>
    /// <param name="strProxyUser"></param>
    public static void SetProxyUser(string strProxyUser)
    {
        SettingsStore.strProxyUser = strProxyUser;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000075), strProxyUser);
    }

    /// <summary>
    /// 代理密码
    /// </summary>
    private static string strProxyPassword;

    /// <summary>
    /// 代理密码
    /// </summary>
    /// <returns></returns>
    public static string GetProxyPassword()
    {
        return strProxyPassword;
    }

    /// <summary>
    /// 代理密码，加密后写入注册表
    /// </summary>
    /// <param name="strProxyPassword"></param>
    public static void SetProxyPassword(string strProxyPassword)
    {
        SettingsStore.strProxyPassword = strProxyPassword;
        if (!string.IsNullOrEmpty(SettingsStore.strProxyPassword))
        {
            // Uses the same DPAPI and Base64 scheme as SetEncryptedPassword under its own value
            // name, so either password can be cleared without touching the other.
            byte[] objArray = ProtectedData.Protect(Encoding.Unicode.GetBytes(SettingsStore.strProxyPassword), null, DataProtectionScope.CurrentUser);

            var strPassword = Convert.ToBase64String(objArray);

            Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000123), strPassword);
        }
        else
        {
            Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000123), string.Empty);
        }
    }

    /// <summary>
    /// 联系邮箱
    /// </summary>
    private static string strContactEmail;

    /// <summary>
    /// 联系邮箱
    /// </summary>
    /// <returns></returns>
    public static string GetContactEmail()
    {
        return strContactEmail;
    }

    /// <summary>
    /// 联系邮箱
    /// </summary>
    /// <param name="strContactEmail"></param>
    public static void SetContactEmail(string strContactEmail)
    {
        SettingsStore.strContactEmail = strContactEmail;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675998359), strContactEmail);
    }

    /// <summary>
    /// 日报
    /// </summary>
    private static bool blnDailyReport;

    /// <summary>
    /// 日报
    /// </summary>
    /// <returns></returns>
    public static bool GetDailyReport()
    {
        return blnDailyReport;
    }

    /// <summary>
    /// 日报
    /// </summary>
    /// <param name="blnDailyReport"></param>
    public static void SetDailyReport(bool blnDailyReport)
    {
        SettingsStore.blnDailyReport = blnDailyReport;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675998341), blnDailyReport ? 1 : 0);
    }

    /// <summary>
    /// 周报
    /// </summary>
    private static bool blnWeeklyReport;

    /// <summary>
    /// 周报
    /// </summary>
    /// <returns></returns>
    public static bool GetWeeklyReport()
    {
        return blnWeeklyReport;
    }

    /// <summary>
    /// 周报
    /// </summary>
    /// <param name="blnWeeklyReport"></param>
    public static void SetWeeklyReport(bool blnWeeklyReport)
    {
        SettingsStore.blnWeeklyReport = blnWeeklyReport;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675998386), blnWeeklyReport ? 1 : 0);
    }

    /// <summary>
    /// 月报
    /// </summary>
    private static bool blnMonthlyReport;

    /// <summary>
    /// 月报
    /// </summary>
    /// <returns></returns>
    public static bool GetMonthlyReport()
    {
        return blnMonthlyReport;
    }

    /// <summary>
    /// 月报
    /// </summary>
    /// <param name="blnMonthlyReport"></param>
    public static void SetMonthlyReport(bool blnMonthlyReport)
    {
        SettingsStore.blnMonthlyReport = blnMonthlyReport;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675998423), blnMonthlyReport ? 1 : 0);
    }

    /// <summary>
    /// 免打扰时段
    /// </summary>
    private static bool blnQuietHours;

    /// <summary>
    /// 免打扰时段
    /// </summary>
    /// <returns></returns>
    public static bool GetQuietHours()
    {
        return blnQuietHours;
    }

    /// <summary>
    /// 免打扰时段
    /// </summary>
    /// <param name="blnQuietHours"></param>
    public static void SetQuietHours(bool blnQuietHours)
    {
        SettingsStore.blnQuietHours = blnQuietHours;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675998405), blnQuietHours ? 1 : 0);
    }

    /// <summary>
    /// 每周起始日
    /// </summary>
    private static DayOfWeek enmRemindDayOfWeek;

    /// <summary>
    /// 每周起始日
    /// </summary>
    /// <returns></returns>
    public static DayOfWeek GetWeekStartDay()
    {
        return enmRemindDayOfWeek;
    }

    /// <summary>
    /// 每周起始日
    /// </summary>
    /// <param name="enmRemindDayOfWeek"></param>
    public static void SetWeekStartDay(DayOfWeek enmRemindDayOfWeek)
    {
        SettingsStore.enmRemindDayOfWeek = enmRemindDayOfWeek;
        // The enum is stored as its int value, with Sunday as 0 in DayOfWeek; LoadSettings casts
        // it back and defaults to Friday.
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675998463), (int)enmRemindDayOfWeek);
    }

    /// <summary>
    /// 日期格式
    /// </summary>
    private static string strDateFormat;

    /// <summary>
    /// 日期格式
    /// </summary>
    /// <returns></returns>
    public static string GetDateFormat()
    {
        return strDateFormat;
    }

    /// <summary>
    /// 日期格式
    /// </summary>
    /// <param name="strDateFormat"></param>
    public static void SetDateFormat(string strDateFormat)
    {
        SettingsStore.strDateFormat = strDateFormat;
        Registry.SetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675998442), SettingsStore.strDateFormat);
    }

    /// <summary>
    /// 写入日志
    /// </summary>
    /// <param name="strMessage"></param>
    public static void LogMessage(string strMessage)
    {
        // LogException and LogExceptionWithDetail both route through this method.
        WelreTro.Utils.Log.Write(strMessage);
    }

    /// <summary>
    /// 写入带有异常信息的日志
    /// </summary>
    /// <param name="strMessage"></param>
    /// <param name="objException"></param>
    public static void LogException(string strMessage, Exception objException)
    {
        // Passes an empty detail, so the line has the same layout as the detailed form, ending
        // with a separator.
        LogExceptionWithDetail(strMessage, objException, string.Empty);
    }

    /// <summary>
    /// 写入带有异常信息的日志
    /// </summary>
    /// <param name="strMessage"></param>
    /// <param name="objException"></param>
    /// <param name="strInfo">额外的信息</param>
    public static void LogExceptionWithDetail(string strMessage, Exception objException, string strInfo)
    {
        // Only one level is unwrapped: the first inner exception replaces the outer one and is
        // reported even if it has its own inner exception. A null exception throws here.
        if (objException.InnerException != null)
        {
            objException = objException.InnerException;
        }

        // Joins fixed markers from CallerInspector.amt with the message, the exception message,
        // its stack trace and the extra detail, in that order; the same separator comes before the
        // stack trace and before the detail.
        LogMessage(CallerInspector.amt(-1675998216) + strMessage + CallerInspector.amt(-1675998262) + objException.Message + CallerInspector.amt(-1676000758) + objException.StackTrace + CallerInspector.amt(-1676000758) + strInfo);
    }

    /// <summary>
    /// 读取注册表里的配置内容
    /// </summary>
    public static void LoadSettings()
    {
        // Every value is read from the key named by Program.GetRegistryKey(), and GetValue returns
        // the given default when a value name is missing. The casts expect numbers as DWORDs and
        // texts as strings, and throw otherwise.
        strInstallFolder = (string)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000206), string.Empty);
        // Computed once and reused as the prefix for the default install and backup folders.
        string strName = AppInfo.GetLocalAppDataFolder().Name;
        if (string.IsNullOrEmpty(strInstallFolder))
        {
            // Going through SetInstallFolder appends the separator and writes the default back, so
            // later starts read it from the registry.
            SetInstallFolder(strName + CallerInspector.amt(-1675998267));
        }

        // With the default 0, a fresh key loads this flag and the display flags below as off.
        int intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999611), 0);
        blnUseEnglish = intValue == 1;
        intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999810), 0);
        blnMinimizeToTray = intValue == 1;
        intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000135), 0);
        blnStartMinimized = intValue == 1;
        intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999790), 0);
        blnVerboseLog = intValue == 1;

        //备份目录
        strBackupFolder = (string)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999960), string.Empty);
        // blnMinimizeToTray is read above because this default depends on it: a backup folder is
        // filled in only when that flag is on, and otherwise an empty backup folder stays empty.
        if (blnMinimizeToTray && string.IsNullOrEmpty(strBackupFolder))
        {
            SetBackupFolder(strName + CallerInspector.amt(-1675998252));
        }

        //日志目录
        strLogFolder = (string)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999961), string.Empty);
        // When no log folder is stored, the candidate picked by IsInstalled() is tried first; if
        // that directory does not exist, the other candidate is stored without any check. The
        // first IsInstalled call reads HKEY_LOCAL_MACHINE.
        if (string.IsNullOrEmpty(strLogFolder))
        {
            SetLogFolder(IsInstalled() ? CallerInspector.amt(-1675998315) : CallerInspector.amt(-1675998277));
            // Directory.Exists returns false rather than throwing for a missing or invalid path,
            // and it tests the folder with its separator already appended.
            if (!Directory.Exists(GetLogFolder()))
            {
                // SetLogFolder runs twice on this path, so the registry briefly holds the first
                // candidate before it is overwritten.
                SetLogFolder(IsInstalled() ? CallerInspector.amt(-1675998277) : CallerInspector.amt(-1675998315));
            }
        }

        intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000000), 0);
        blnShowProReminder = intValue == 1;
        intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999970), 0);
        blnAllowEnterpriseFeatures = intValue == 1;
        // Seven flags default to on when absent: confirm exit, check on launch, play sounds, auto
        // save, remember login, show splash and allow remote; every other flag defaults to off.
        intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999848), 1);
        blnConfirmExit = intValue == 1;
        intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999764), 0);
        blnAutoUpdate = intValue == 1;
        intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999753), 0);
        blnTrackUsage = intValue == 1;
        intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000191), 1);
        blnCheckOnLaunch = intValue == 1;
        intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000169), 1);
        blnPlaySounds = intValue == 1;

        //注册码
        strLicenseKey = (string)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999549), string.Empty);
        intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999536), 1);
        blnAutoSave = intValue == 1;

        //登录密码
        string strPassword = (string)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999579), string.Empty);
        // An empty stored value leaves the field unchanged, which is null on a first load.
        if (!string.IsNullOrEmpty(strPassword))
        {
            try
            {
                // Reverses SetEncryptedPassword: Base64 to bytes, DPAPI unprotect for the current
                // user, then UTF-16 back to text.
                byte[] b = System.Convert.FromBase64String(strPassword);
                byte[] objArray = ProtectedData.Unprotect(b, null, DataProtectionScope.CurrentUser);
                strEncryptedPassword = Encoding.Unicode.GetString(objArray);
            }
            catch
            {
                // Bad Base64, or a blob protected under another Windows account, lands here; the
                // stored value is replaced with an empty string so the same failure does not recur
                // on the next start.
                SetEncryptedPassword(string.Empty);
            }
        }

        intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999566), 1);
        blnRememberLogin = intValue == 1;
        intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000254), 0);
        blnUseProxy = intValue == 1;
        intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000021), 1);
        blnShowSplash = intValue == 1;
        intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000046), 1);
        blnAllowRemote = intValue == 1;
        intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675998341), 0);
        blnDailyReport = intValue == 1;
        intValue = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675998386), 0);
        blnWeeklyReport = intValue == 1;

        //代理设置
        strProxyHost = (string)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000063), string.Empty);
        intProxyPort = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000015), 80);
        strProxyUser = (string)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000075), string.Empty);

        // Loaded as stored, with no range check.
        intTrialDays = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675999597), 0);
        blnMonthlyReport = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675998423), 0) == 1;
        blnQuietHours = (int)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675998405), 0) == 1;
        // The stored number is cast back to DayOfWeek without a range check, so a number outside
        // Sunday to Saturday loads as an undefined enum value.
        enmRemindDayOfWeek = (DayOfWeek)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675998463), (int)DayOfWeek.Friday);
        // When nothing is stored, the date format defaults to a fixed text from
        // CallerInspector.amt.
        strDateFormat = (string)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675998442), CallerInspector.amt(-1675998651));

        //代理密码
        strPassword = (string)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1676000123), string.Empty);
        // Decoded the same way as the login password, and cleared in the same way when decoding
        // fails.
        if (!string.IsNullOrEmpty(strPassword))
        {
            try
            {
                byte[] b = System.Convert.FromBase64String(strPassword);
                byte[] objArray = ProtectedData.Unprotect(b, null, DataProtectionScope.CurrentUser);
                strProxyPassword = Encoding.Unicode.GetString(objArray);
            }
            catch
            {
                SetProxyPassword(string.Empty);
            }
        }

        strContactEmail = (string)Registry.GetValue(Program.GetRegistryKey(), CallerInspector.amt(-1675998359), string.Empty);

        // The Metastock cache state is reset when the backup folder plus a fixed suffix differs
        // from MetastockCache.GetDailyFolder().
        if (GetBackupFolder() + CallerInspector.amt(-1675998639) != MetastockCache.GetDailyFolder())
        {
            MetastockCache.ResetState();
        }

        // Saves the application's Properties.Settings last, after every registry value has been
        // loaded and any defaults written back.
        RDPro.Properties.Settings.Default.Save();
    }

    /// <summary>
    /// 获取最新版本信息
    /// </summary>
    public static void FetchLatestVersionInfo()
    {
        // The three handles are declared outside the try so the finally block can close whichever
        // ones were opened.
        StreamReader objStreamReader = null;
        Stream objStream = null;
        WebResponse objWebResponse = null;
        try
        {
            // A synchronous GET to a fixed address; the calling thread blocks until the response
            // arrives or the request fails.
            HttpWebRequest objHttpWebRequest = (HttpWebRequest)WebRequest.Create(new Uri(CallerInspector.amt(-1675998676)));
            //创建Get连接   
            objHttpWebRequest.Method = CallerInspector.amt(-1675998702);
            objHttpWebRequest.ContentType = CallerInspector.amt(-1676000556);

            //启用代理服务器   
            if (GetUseProxy())
            {
                // The proxy from TradingApi.CreateProxy is used only when the proxy setting is on;
                // otherwise HttpWebRequest keeps its default proxy behaviour.
                objHttpWebRequest.Proxy = TradingApi.CreateProxy();
            }

            // GetResponse throws a WebException for a non-success status, which goes to the catch.
            objWebResponse = objHttpWebRequest.GetResponse();
            objStream = objWebResponse.GetResponseStream();
            objStreamReader = new StreamReader(objStream, Encoding.UTF8);

            //接收过来的全部数据   
            string strData = objStreamReader.ReadToEnd();
            // Parsing throws on invalid JSON, and a missing key yields a null token whose ToString
            // call throws, so an incomplete reply also ends in the catch.
            JObject json = JObject.Parse(strData);

            // The fields are assigned one by one, so a failure after the first assignment leaves
            // the earlier ones set until the catch overwrites all three.
            strLatestVersion = json[CallerInspector.amt(-1675998484)].ToString();
            strDownloadUrl = json[CallerInspector.amt(-1675998490)].ToString();
            strReleaseNotesUrl = json[CallerInspector.amt(-1675998475)].ToString();
        }
        catch (Exception error)
        {
            // An error status comes as a WebException whose response holds the connection.
            if (error is WebException && ((WebException)error).Response != null)
            {
                ((WebException)error).Response.Close();
            }

            // Any failure sets all three fields to the same fallback text, so none of them keeps a
            // value from an earlier successful fetch.
            strLatestVersion = CallerInspector.amt(-1675993073);
            strDownloadUrl = CallerInspector.amt(-1675993073);
            strReleaseNotesUrl = CallerInspector.amt(-1675993073);

            // Written through WelreTro.Utils.Log.Write directly rather than LogException, with the
            // message and stack trace joined by a fixed separator.
            WelreTro.Utils.Log.Write(CallerInspector.amt(-1675998527) + error.Message + CallerInspector.amt(-1676008932) + error.StackTrace);
        }
        finally
        {
            // Closed in reverse order of opening; closing the reader also closes the underlying
            // stream, and the later Close calls on the stream and response release what is left.
            if (objStreamReader != null)
            {
                objStreamReader.Close();
            }
            if (objStream != null)
            {
                objStream.Close();
            }
            if (objWebResponse != null)
            {
                objWebResponse.Close();
            }
        }
    }
}
