/*
 * Runs the main MDI window of the client: it builds the menus and status bar, drives the login and
 * session cycle, polls the server for notifications and hosts child windows. Startup runs
 * MainForm_Shown, which calls InternalRefreshOnLineStatus to show the login dialog and, on
 * success, enable menus and start the first poll. A logout or forced reset runs ResetSession,
 * which marshals ApplySessionReset onto the UI thread; that method closes other windows and calls
 * InternalRefreshOnLineStatus again. Timers do the periodic work: a 1-second clock/traffic tick, a
 * 1-second blink tick that consumes flags set by the static Mark methods, a 5-minute notification
 * poll and a quote-sync tick. Static members reach the form through _instance, so the form must be
 * constructed before they are called.
 */
using System;
using System.Collections.Generic;
using System.Deployment.Application;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using WelreTro.Data;
using WelreTro.Utils;

/// <summary>
/// 程序的主工作窗口
/// </summary>
public sealed partial class MainForm : XtraForm {
    /// <summary>
    /// The form reference that every static member (ResetSession, ApplySessionReset, the Mark
    /// methods, NotifyMessage) dereferences. The constructor sets it, and SetInstance can replace
    /// it.
    /// </summary>
    private static MainForm _instance = null;

    /// <summary>
    /// These five status-bar items are built here rather than in InitializeComponent; the
    /// constructor sizes them and appends them to the status bar.
    /// </summary>
    private readonly BarStaticItem barStaticItemUpload = new BarStaticItem();
    private readonly BarStaticItem barStaticItemDownload = new BarStaticItem();
    private readonly BarStaticItem barStaticItemServerTime = new BarStaticItem();
    private readonly BarStaticItem barStaticItemDate = new BarStaticItem();
    private readonly BarStaticItem barStaticItemTime = new BarStaticItem();

    /// <summary>
    /// Set to true under RefreshFlagLock by ResetSession and cleared at the end of
    /// ApplySessionReset, so only one session reset runs at a time. ComCheckTimer_Tick reads it
    /// without the lock, and ResetSession checks it again inside the lock.
    /// </summary>
    private static bool RefreshFlag = false;
    private static readonly object RefreshFlagLock = new object();
    /// <summary>
    /// Set on the UI thread before a SyncServerTicks thread starts and cleared in that thread's
    /// finally block.
    /// </summary>
    private bool syncingServerTicks = false;
    /// <summary>
    /// The three pending flags can be set from any thread by MarkDataReceived, MarkDataWritten and
    /// MarkError. blinkTimer_Tick reads and clears them.
    /// </summary>
    private bool dataReceivedPending = false;
    private bool dataWrittenPending = false;
    private bool errorPending = false;
    /// <summary>
    /// The time the cache-rebuild dialog was last launched by ComCheckTimer_Tick. The starting
    /// value MinValue lets the first matching tick launch it; after that, more than one day must
    /// pass before the next launch.
    /// </summary>
    private DateTime _forceClosedDate = DateTime.MinValue;
    /// <summary>
    /// needToUpdate, messagePageSize and lastNotificationId are the arguments PollServer sends to
    /// GetNoticesAsync. InternalRefreshOnLineStatus sets needToUpdate to true and
    /// lastNotificationId to 0 on each successful login.
    /// </summary>
    private bool needToUpdate = true;
    private int lastNotificationId = 0;
    private int messagePageSize = 10;
    /// <summary>
    /// True while a GetNoticesAsync request is outstanding. PollServer refuses to start another
    /// request while it is set.
    /// </summary>
    private bool pollInFlight = false;
    private System.ComponentModel.IContainer components;
    private BarManager barManager1;
    private Bar bar1;
    private BarSubItem barSubItemTools;
    private Bar bar3;
    private BarDockControl barDockControl1;
    private BarDockControl barDockControl2;
    private BarDockControl barDockControl3;
    private BarDockControl barDockControl4;
    private BarSubItem barSubItem系统;
    private BarButtonItem barButtonItemLogout;
    private BarButtonItem barButtonItemChangePassword;
    private BarButtonItem barButtonItemSettings;
    private BarButtonItem barButtonItemExit;
    private BarButtonItem barButtonItem1;
    private BarButtonItem barButtonItem2;
    private BarStaticItem barStaticItem6;
    private System.Windows.Forms.Timer ComCheckTimer;
    private BarButtonItem barButtonItemSyncTime;
    protected BarStaticItem barStaticItem买卖状态;
    private Bar bar4;
    private BarSubItem barSubItemAccount;
    private BarButtonItem barButtonItemRecordEdit;
    private BarSubItem barSubItemHelp;
    private BarButtonItem barButtonItemNotice;
    private BarButtonItem barButtonItem3;
    private BarButtonItem barButtonItem4;
    private BarButtonItem barButtonItem5;
    private BarButtonItem barButtonItem6;
    private BarButtonItem barButtonItem7;
    private BarButtonItem barButtonItem8;
    private BarCheckItem barCheckItem1;
    private BarCheckItem barCheckItem2;
    private Bar bar5;
    private System.Windows.Forms.Timer quoteSyncTimer;
    private RepositoryItemTextEdit repositoryItemTextEditInfo;
    private BlinkIndicator blinkIndicatorReport;
    private BlinkIndicator blinkIndicatorGreen;
    private BlinkIndicator blinkIndicatorRed;
    private System.Windows.Forms.Timer blinkTimer;
    private BarButtonItem barButtonItem9;
    private BarSubItem barSubItem2;
    private BarSubItem barSubItem3;
    private BarButtonItem barButtonItemTools;
    private BarButtonItem barButtonItem10;
    private BarButtonItem barButtonItemGoToWebpage;
    private NotifyIcon notifyIcon1;
    private PopupMenu popupMenu1;
    private BarButtonItem barButtonItem显示;
    private BarButtonItem barButtonItem隐藏;
    private BarButtonItem barButtonItemBalance;
    private BarButtonItem barButtonItemRecordList;
    private BarButtonItem barButtonItemHistory;
    protected Bar toolBar;
    private BarButtonItem barButtonItemEntry;
    private BarButtonItem barButtonItemAlerts;
    private BarStaticItem barStaticItemInfo;
    private BarSubItem barSubItemMessages;
    private LabelControl labelControl状态;
    private System.Windows.Forms.Timer timerGetLastMessage;
    private AlertControl alertControl1;
    private ImageList imageListForAlert;
    private BarButtonItem barButtonItem11;
    private WatermarkMdiManager mdiManager;
    private BarButtonItem barButtonItem12;
    private BarButtonItem barButtonItemRebuildSymbols;
    private BarButtonItem barButtonItemCacheRebuild;

    /// <summary>
    /// 主窗口的初始化
    /// </summary>
    public MainForm() {
        // InitializeComponent must run first because it creates barManager1, toolBar and
        // mdiManager, which the lines below use.
        this.InitializeComponent();

        _instance = this;
        this.barStaticItemDate.AutoSize = BarStaticItemSize.None;
        this.barStaticItemDate.Width = 60;
        // Each status-bar link is appended after the two links InitializeComponent placed on bar3,
        // in this order: date, speed unit, time, local-time caption, server time, client-time
        // caption, upload, traffic caption, download.
        this.barManager1.StatusBar.LinksPersistInfo.Add(new LinkPersistInfo(barStaticItemDate));
        // Clicking the date, time, server-time or caption items runs barButtonItem_ItemClick,
        // which resynchronises the clock.
        this.barStaticItemDate.ItemClick += new ItemClickEventHandler(this.barButtonItem_ItemClick);
        BarButtonItem speedUnitCaption = new BarButtonItem();
        speedUnitCaption.Caption = "byte/s";
        speedUnitCaption.ItemClick += new ItemClickEventHandler(this.barButtonItem_ItemClick);
        speedUnitCaption.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.barManager1.StatusBar.LinksPersistInfo.Add(new LinkPersistInfo(speedUnitCaption));

        this.barStaticItemTime.AutoSize = BarStaticItemSize.None;
        this.barStaticItemTime.Width = 50;
        this.barManager1.StatusBar.LinksPersistInfo.Add(new LinkPersistInfo(barStaticItemTime));
        this.barStaticItemTime.ItemClick += new ItemClickEventHandler(this.barButtonItem_ItemClick);
        BarButtonItem localTimeCaption = new BarButtonItem();
        localTimeCaption.Caption = "本地时间:";
        localTimeCaption.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_ItemClick);
        localTimeCaption.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.barManager1.StatusBar.LinksPersistInfo.Add(new LinkPersistInfo(localTimeCaption));

        this.barStaticItemServerTime.AutoSize = BarStaticItemSize.None;
        this.barStaticItemServerTime.Width = 50;
        this.barManager1.StatusBar.LinksPersistInfo.Add(new LinkPersistInfo(barStaticItemServerTime));
        this.barStaticItemServerTime.ItemClick += new ItemClickEventHandler(this.barButtonItem_ItemClick);
        BarButtonItem clientTimeCaption = new BarButtonItem();
        clientTimeCaption.Caption = WelreTro.Utils.LocalizeHelper.GetText("Form.FrmMain.BarStatus.barStaticItemManaged",
                                                          "客户端本地时间");
        this.barManager1.StatusBar.LinksPersistInfo.Add(new LinkPersistInfo(clientTimeCaption));

        this.barStaticItemUpload.AutoSize = BarStaticItemSize.None;
        this.barStaticItemUpload.Width = 60;
        this.barManager1.StatusBar.LinksPersistInfo.Add(new LinkPersistInfo(barStaticItemUpload));

        BarButtonItem totalTrafficCaption = new BarButtonItem();
        totalTrafficCaption.Caption = WelreTro.Utils.LocalizeHelper.GetText("Form.FrmMain.BarStatus.barButtonItemSend", "总流量:");
        this.barManager1.StatusBar.LinksPersistInfo.Add(new LinkPersistInfo(totalTrafficCaption));

        this.barStaticItemDownload.AutoSize = BarStaticItemSize.None;
        this.barStaticItemDownload.Width = 60;
        this.barManager1.StatusBar.LinksPersistInfo.Add(new LinkPersistInfo(barStaticItemDownload));

        // InitializeComponent leaves mdiManager.MdiParent null, so the watermark manager is
        // attached to this form only here.
        mdiManager.MdiParent = this;

        // The second argument starts a new group, so each toolbar button gets a separator before
        // it.
        toolBar.ItemLinks.Add(barButtonItemExit, true);
        toolBar.ItemLinks.Add(barButtonItemSettings, true);
        toolBar.ItemLinks.Add(barButtonItemRecordEdit, true);
        toolBar.ItemLinks.Add(barButtonItemBalance, true);
        toolBar.ItemLinks.Add(barButtonItemTools, true);
        toolBar.ItemLinks.Add(barButtonItemAlerts, true);
        // Any exception from reading the cached version is swallowed so that the constructor still
        // completes; the title then has no version suffix.
        try
        {
            if (!string.IsNullOrEmpty(SettingsStore.GetCachedVersion()))
            {
                this.Text = this.Text + @"  " + SettingsStore.GetCachedVersion();
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// The base handler runs first. A message whose id equals AppInfo.ShowWindowMessage then shows the window,
    /// just as the tray Show item does.
    /// </summary>
    protected override void WndProc(ref System.Windows.Forms.Message m)
    {
        base.WndProc(ref m);
        if (m.Msg == AppInfo.ShowWindowMessage)
        {
            barButtonItem显示_ItemClick(null, null);
        }
    }

    /// <summary>
    /// Returns null until the constructor has run.
    /// </summary>
    public static MainForm GetInstance()
    {
        return _instance;
    }

    public static void SetInstance(MainForm mm)
    {
        _instance = mm;
    }

    #region 打开主面面的子窗体

    /// <summary>
    /// 打开子窗体并设置相应的标题
    /// </summary>
    /// <param name="f">子窗体</param>
    /// <param name="localizeId">标题的本地化ID</param>
    /// <param name="localizeDefText">标题的本地化默认文本</param>
    public void OpenChildForm(System.Windows.Forms.Form f, string localizeId, string localizeDefText)
    {
        // Delegates to ShowChildForm; the two methods behave the same.
        this.ShowChildForm(f, localizeId, localizeDefText);
    }

    /// <summary>
    /// 打开子窗体并设置相应的标题(一般针对于打开时间有点长的窗体，需要手动控制鼠标指针状态)
    /// </summary>
    /// <param name="f">子窗体</param>
    /// <param name="localizeId">标题的本地化ID</param>
    /// <param name="localizeDefText">标题的本地化默认文本</param>
    public void ShowChildForm(System.Windows.Forms.Form f, string localizeId, string localizeDefText)
    {
        //鼠标指针成沙漏
        try
        {
            // The wait cursor is restored in finally, whether Show succeeds or throws. An
            // exception is reported using localizeId as the window name.
            this.Cursor = Cursors.WaitCursor;

            f.Text = WelreTro.Utils.LocalizeHelper.GetText(localizeId, localizeDefText);
            f.StartPosition = FormStartPosition.CenterScreen;
            // Setting MdiParent opens the form inside this window. The form is not disposed here,
            // because it stays open after the call returns.
            f.MdiParent = this;
            f.Show();
        }
        catch (Exception ex)
        {
            BaseForm.ShowMessageSafe(string.Format("打开窗口'{0}'时出错,错误信息:{1}", localizeId, ex.Message));
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// 显示模态窗体
    /// </summary>
    /// <param name="f"></param>
    /// <param name="localizeId"></param>
    /// <param name="localizeDefText"></param>
    private void ShowModalForm(System.Windows.Forms.Form f, string localizeId, string localizeDefText)
    {
        //鼠标指针成沙漏
        try
        {
            this.Cursor = Cursors.WaitCursor;
            f.Text = WelreTro.Utils.LocalizeHelper.GetText(localizeId, localizeDefText);
            f.StartPosition = FormStartPosition.CenterScreen;
            // ShowDialog blocks until the dialog closes. The finally block then disposes f, so
            // callers must pass a new form each time.
            f.ShowDialog(this);
        }
        catch (Exception ex)
        {
            BaseForm.ShowMessageSafe(string.Format("打开窗口'{0}'时出错,错误信息:{1}", localizeId, ex.Message));
        }
        finally
        {
            f.Dispose();
            this.Cursor = Cursors.Default;
        }

    }

    #endregion

    /// <summary>
    /// Shows the login dialog. If login succeeds, it refreshes the licence caption, menus, clock,
    /// databases and polling state. If the dialog returns false, nothing is changed, so menus
    /// disabled by ApplySessionReset stay disabled.
    /// </summary>
    private static void InternalRefreshOnLineStatus()
    {
        if (_instance == null)
        {
            return;
        }

        if (LoginForm.ShowLogin(_instance))
        {
            BarStaticItem statusItem = _instance.barStaticItem买卖状态;
            // The caption is a localized format with four placeholders, filled from licence key,
            // user name, licence type and formatted expiry date.
            string format = WelreTro.Utils.LocalizeHelper.GetText(CallerInspector.amt(-1675987316), CallerInspector.amt(-1675987645));
            object[] args = new object[4];
            args[0] = SettingsStore.GetLicenseKey();
            args[1] = SettingsStore.GetUserName();
            args[2] = SettingsStore.GetLicenseType();
            // The expiry date uses the same localized date format that ComCheckTimer_Tick uses for
            // the status-bar date.
            args[3] = SettingsStore.GetExpiryDate().ToString(WelreTro.Utils.LocalizeHelper.GetText(CallerInspector.amt(-1676015091), CallerInspector.amt(-1675987654)));
            statusItem.Caption = string.Format(format, args);
            _instance.EnableMenus(true);
            // The clock is synced before the expiry check below, which compares against
            // TradingApi.GetAdjustedNow.
            TradingApi.SyncClock();
            // IsActive takes the result of UpgradeDatabases. PollServer, quoteSyncTimer_Tick and
            // barSubItemMessages_ItemClick all do nothing while it is false.
            SettingsStore.SetIsActive(DatabaseManager.UpgradeDatabases());
            if (SettingsStore.GetIsActive())
            {
                DatabaseManager.CleanupRegistryEntries();
            }
            _instance.barButtonItemTools.Enabled = SettingsStore.HasBasicLicense();
            // Once the expiry date is earlier than the adjusted current time, the user sees a
            // message and then the balance action runs as if its button had been clicked.
            if (SettingsStore.GetExpiryDate() < TradingApi.GetAdjustedNow())
            {
                BaseForm.ShowMessageBoxOnWindow(_instance,
                    CallerInspector.amt(-1675987699) + SettingsStore.GetLicenseKey() + CallerInspector.amt(-1675987480),
                    CallerInspector.amt(-1675987553) + SettingsStore.GetLicenseKey() + CallerInspector.amt(-1675987857),
                    CallerInspector.amt(-1675987933), CallerInspector.amt(-1675988757),
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                _instance.barButtonItemBalance_ItemClick(null, null);
            }
            // pollInFlight is reset before PollServer because PollServer skips when it is set.
            // A request left over from the previous session would otherwise block the first poll
            // after login.
            _instance.needToUpdate = true;
            _instance.lastNotificationId = 0;
            _instance.pollInFlight = false;
            _instance.PollServer(null, null);
            // The cache-rebuild menu item needs a pro licence, and the alerts button follows the
            // MinimizeToTray setting.
            _instance.barButtonItemCacheRebuild.Enabled = SettingsStore.HasProLicense();
            _instance.SetAlertEnabled(SettingsStore.GetMinimizeToTray());
        }
    }

    public bool IsAlertEnabled()
    {
        // Reads through _instance rather than this; both are the same form unless SetInstance has
        // replaced it.
        return _instance.barButtonItemAlerts.Enabled;
    }

    public void SetAlertEnabled(bool enabled)
    {
        _instance.barButtonItemAlerts.Enabled = enabled;
    }

    private void MainForm_Shown(object sender, EventArgs e)
    {
        // The window starts hidden in the tray unless RememberLogin is set. The show and hide tray
        // actions set and save that setting.
        this.Visible = SettingsStore.GetRememberLogin();
        // The update check loops on its own thread until ShutdownSignal stops it.
        new System.Threading.Thread(new System.Threading.ThreadStart(this.CheckForUpdates)).Start();
        InternalRefreshOnLineStatus();
    }

    private void barButtonItemSettings_ItemClick(object sender, ItemClickEventArgs e)
    {
        SettingsForm form = new SettingsForm();
        this.ShowModalForm(form, CallerInspector.amt(-1675987917), CallerInspector.amt(-1675987734));
    }

    private void barButtonItemExit_ItemClick(object sender, ItemClickEventArgs e)
    {
        // The signal is set before Application.Exit. MainForm_FormClosing cancels any close until
        // ShutdownSignal.NeedToStop is true, and CheckForUpdates ends its wait loop on this
        // signal. Disposing the tray icon removes it from the notification area.
        ShutdownSignal.Set();
        notifyIcon1.Dispose();
        Application.Exit();
    }

    private void barButtonItemLogout_ItemClick(object sender, ItemClickEventArgs e)
    {
        if (BaseForm.ShowMessageBoxOnWindow(this, CallerInspector.amt(-1675987713), CallerInspector.amt(-1675987798),
                CallerInspector.amt(-1676009203), CallerInspector.amt(-1676009198),
                MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
        {
            try
            {
                // A KickedOut or NotLoggedIn reply returns without any local reset here. A thrown
                // exception is shown and then falls through to the local logout below.
                LoginResponse response = TradingApi.Logout();
                if (response.Status == ResultCode.KickedOut || response.Status == ResultCode.NotLoggedIn)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                BaseForm.ShowMessageSafe(string.Format("打开窗口'{0}'时出错,错误信息:{1}", CallerInspector.amt(-1676013834), ex.Message));
            }
            // Sets the mode to LoggedOut before the reset, so timer checks that require LoggedIn
            // stop at once.
            SettingsStore.SetCurrentMode(AppMode.LoggedOut);
            ResetSession();
        }
    }

    /// <summary>
    /// Can be called from any thread; ComCheckTimer_Tick starts it on a new one. A second call
    /// while a reset is pending returns inside the lock. IsActive and the cache are cleared on the
    /// calling thread, and ApplySessionReset is posted to the UI thread when needed.
    /// </summary>
    public static void ResetSession()
    {
        lock (RefreshFlagLock)
        {
            if (RefreshFlag)
            {
                return;
            }
            RefreshFlag = true;
        }
        SettingsStore.SetIsActive(false);
        WelreTro.Utils.Cache.Clear();
        MethodInvoker invoker = new MethodInvoker(ApplySessionReset);
        if (GetInstance().InvokeRequired)
        {
            GetInstance().BeginInvoke(invoker);
            return;
        }
        invoker();
    }

    /// <summary>
    /// These items start disabled in InitializeComponent. Login enables them and ApplySessionReset
    /// disables them again.
    /// </summary>
    private void EnableMenus(bool enabled)
    {
        barButtonItemChangePassword.Enabled = enabled;
        barButtonItemLogout.Enabled = enabled;
        barSubItemTools.Enabled = enabled;
        barButtonItemSettings.Enabled = enabled;
        barSubItemAccount.Enabled = enabled;
    }

    /// <summary>
    /// Divides by factor at most twice, each time only when the value is strictly greater, and
    /// picks the matching prefix. Example with factor 1024: 2048000 becomes 2000 and then 1.953125
    /// with the second prefix. Exactly 1024 is not divided. The number format depends on the final
    /// value: at least 1000, at least 100, or smaller.
    /// </summary>
    private string FormatSize(double value, string unit, int factor)
    {
        string prefix = string.Empty;
        if (value > factor)
        {
            value /= factor;
            prefix = CallerInspector.amt(-1675987837);
            if (value > factor)
            {
                value /= factor;
                prefix = CallerInspector.amt(-1675987813);
            }
        }
        string format = CallerInspector.amt(-1675991880);
        if (value >= 1000d)
        {
            format = CallerInspector.amt(-1675991881);
        }
        else if (value >= 100d)
        {
            format = CallerInspector.amt(-1675991935);
        }
        return string.Concat(value.ToString(format), CallerInspector.amt(-1675991907), prefix, unit, CallerInspector.amt(-1675987821));
    }

    /// <summary>
    /// 定期刷新
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ComCheckTimer_Tick(object sender, EventArgs e)
    {
        // Runs on the UI thread every 1000 ms. It refreshes the date and both clocks, decides
        // whether to start background threads, and updates the traffic figures.
        DateTime now = TradingApi.GetAdjustedNow();
        this.barStaticItemDate.Caption = now.ToString(WelreTro.Utils.LocalizeHelper.GetText(CallerInspector.amt(-1676015091), CallerInspector.amt(-1675987654)));
        this.barStaticItemTime.Caption = now.ToString(CallerInspector.amt(-1675986070));
        this.barStaticItemServerTime.Caption = TradingApi.GetServerNow().ToString(CallerInspector.amt(-1675986070));
        // The syncingServerTicks flag keeps at most one SyncServerTicks thread alive. It is cleared
        // in that thread's finally block, so a failed call is retried on a later tick.
        if (!this.syncingServerTicks && TradingApi.GetDeadline() <= DateTime.Now && SettingsStore.GetCurrentMode() == AppMode.LoggedIn)
        {
            this.syncingServerTicks = true;
            new System.Threading.Thread(new System.Threading.ThreadStart(this.SyncServerTicks)).Start();
        }
        // When the deadline is still in the future but the mode is None and no reset is pending, a
        // session reset starts on a new thread. If two ticks race here, ResetSession's locked
        // check stops the second one.
        if (!RefreshFlag && TradingApi.GetDeadline() > DateTime.Now && SettingsStore.GetCurrentMode() == AppMode.None)
        {
            WelreTro.Utils.Log.Write(CallerInspector.amt(-1675986053));
            new System.Threading.Thread(new System.Threading.ThreadStart(ResetSession)).Start();
        }
        double download = TradingApi.DownloadSpeed();
        double upload = TradingApi.UploadSpeed();
        this.barStaticItemUpload.Caption = this.FormatSize(upload, CallerInspector.amt(-1675986109), 1024);
        this.barStaticItemDownload.Caption = this.FormatSize(download, CallerInspector.amt(-1675986109), 1024);
        // The cache-rebuild dialog launches only when all of these hold: the monthly-report
        // setting and a pro licence are on, today is the configured weekday, today's formatted
        // date equals the stored value, and more than one day has passed since _forceClosedDate.
        if (SettingsStore.GetMonthlyReport() && SettingsStore.HasProLicense())
        {
            if (SettingsStore.GetWeekStartDay() == DateTime.Now.DayOfWeek)
            {
                if (DateTime.Now.ToString(CallerInspector.amt(-1675986085)) == SettingsStore.GetDateFormat() && _forceClosedDate.AddDays(1d) < DateTime.Now)
                {
                    _forceClosedDate = DateTime.Now;
                    CacheRebuildDialog.Launch(SettingsStore.GetQuietHours());
                }
            }
        }
    }

    private void barButtonItemSyncTime_ItemClick(object sender, ItemClickEventArgs e)
    {
        TradingApi.SyncClock();
    }

    private void barButtonItemRecordEdit_ItemClick(object sender, ItemClickEventArgs e)
    {
        RegistrationForm form = new RegistrationForm();
        this.ShowModalForm(form, CallerInspector.amt(-1675986089), CallerInspector.amt(-1675986174));
    }

    private void barStaticItem买卖状态_ItemDoubleClick(object sender, ItemClickEventArgs e)
    {
        RegistrationForm form = new RegistrationForm();
        this.ShowModalForm(form, CallerInspector.amt(-1675986089), CallerInspector.amt(-1675986174));
    }

    /// <summary>
    /// Shared handler for the status-bar clock items added in the constructor.
    /// </summary>
    private void barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
    {
        TradingApi.SyncClock();
    }

    private void barButtonItemNotice_ItemClick(object sender, ItemClickEventArgs e)
    {
        NoticeForm form = new NoticeForm();
        // The notice form is shown modally and disposed once it closes.
        form.SetNoticeVisible(false);
        form.ShowDialog(this);
        form.Dispose();
    }

    /// <summary>
    /// Only sets a flag, so it is cheap from any thread. The blink itself starts on the next
    /// blinkTimer tick, and _instance must already exist.
    /// </summary>
    public static void MarkDataReceived()
    {
        _instance.dataReceivedPending = true;
    }

    public static void MarkDataWritten()
    {
        _instance.dataWrittenPending = true;
    }

    public static void MarkError()
    {
        _instance.errorPending = true;
    }

    /// <summary>
    /// No Interval is set in InitializeComponent, so this timer uses the WinForms default of 100
    /// ms. Each tick where the account is active, logged in and holds a basic licence restarts the
    /// K-data load. With MinimizeToTray on, it also initializes MetastockCache once and then starts
    /// its sync.
    /// </summary>
    private void quoteSyncTimer_Tick(object sender, EventArgs e)
    {
        if (SettingsStore.GetIsActive() && SettingsStore.GetCurrentMode() == AppMode.LoggedIn && SettingsStore.HasBasicLicense())
        {
            KDataStore.StartLoad();
            if (SettingsStore.HasBasicLicense() && SettingsStore.GetMinimizeToTray())
            {
                if (!MetastockCache.IsInitialized())
                {
                    MetastockCache.Initialize();
                }
                MetastockCache.StartSync();
            }
        }
    }

    private void blinkIndicatorReport_Click(object sender, EventArgs e)
    {
        // A click stops the report indicator. It then opens today's report file, whose path is
        // install folder + formatted date + suffix, but only if that file exists.
        blinkIndicatorReport.Blinking = false;
        blinkIndicatorReport.Toggled = false;
        if (File.Exists(SettingsStore.GetInstallFolder() + DateTime.Now.ToString(CallerInspector.amt(-1675989395)) + CallerInspector.amt(-1675985999)))
        {
            Process.Start(SettingsStore.GetInstallFolder() + DateTime.Now.ToString(CallerInspector.amt(-1675989395)) + CallerInspector.amt(-1675985999));
        }
    }

    /// <summary>
    /// The flags that MarkDataReceived, MarkDataWritten and MarkError set are consumed once per
    /// tick (1000 ms). Several marks within one second produce a single blink start.
    /// </summary>
    private void blinkTimer_Tick(object sender, EventArgs e)
    {
        if (errorPending)
        {
            blinkIndicatorReport.Blinking = true;
            blinkIndicatorReport.Toggled = true;
            errorPending = false;
        }
        if (dataReceivedPending)
        {
            blinkIndicatorGreen.Blinking = true;
            dataReceivedPending = false;
        }
        if (dataWrittenPending)
        {
            blinkIndicatorRed.Blinking = true;
            dataWrittenPending = false;
        }
    }

    private void barButtonItemTools_ItemClick(object sender, ItemClickEventArgs e)
    {
        ToolsForm form = new ToolsForm();
        this.ShowChildForm(form, CallerInspector.amt(-1675986038), CallerInspector.amt(-1675986331));
    }

    private void barButtonItemGoToWebpage_ItemClick(object sender, ItemClickEventArgs e)
    {
        // Process.Start opens the address built around the server URL with the shell's default
        // handler.
        Process.Start(CallerInspector.amt(-1675991955) + TradingApi.GetServerUrl() + CallerInspector.amt(-1675986357));
    }

    /// <summary>
    /// A user close is cancelled and routed through the Exit handler. That handler sets the
    /// shutdown signal, so the close started by Application.Exit passes this check.
    /// </summary>
    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (!ShutdownSignal.NeedToStop)
        {
            e.Cancel = true;
            this.barButtonItemExit_ItemClick(null, null);
        }
    }

    private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
    {
        // The popup is shown only with a created handle. Show and Hide are enabled so that only
        // the action that changes the current visibility is available.
        if (e.Button == MouseButtons.Right && this.IsHandleCreated)
        {
            barButtonItem显示.Enabled = !this.Visible;
            barButtonItem隐藏.Enabled = this.Visible;
            popupMenu1.ShowPopup(Control.MousePosition);
        }
    }

    private void barButtonItem显示_ItemClick(object sender, ItemClickEventArgs e)
    {
        // Restores a minimized window. Setting TopMost on and then off brings the window to the
        // front without keeping it on top. Saving RememberLogin as true makes the next start
        // visible.
        this.Show();
        if (this.WindowState == FormWindowState.Minimized)
        {
            this.WindowState = FormWindowState.Normal;
        }
        this.TopMost = true;
        this.TopMost = false;
        SettingsStore.SetRememberLogin(true);
        RDPro.Properties.Settings.Default.Save();
    }

    private void barButtonItem隐藏_ItemClick(object sender, ItemClickEventArgs e)
    {
        this.Hide();
        // The windows are collected first because closing them changes Application.OpenForms while
        // it is being enumerated. Only BaseForm windows other than the main one are closed.
        // MainForm_Resize also runs this path on minimize.
        List<Form> formsToClose = new List<Form>();
        foreach (Form form in Application.OpenForms)
        {
            if (form != _instance && form is BaseForm)
            {
                formsToClose.Add(form);
            }
        }
        foreach (Form form in formsToClose)
        {
            form.Close();
            form.Dispose();
        }
        SettingsStore.SetRememberLogin(false);
        RDPro.Properties.Settings.Default.Save();
    }

    private void notifyIcon1_DoubleClick(object sender, EventArgs e)
    {
        if (!this.Visible)
        {
            barButtonItem显示_ItemClick(sender, null);
        }
    }

    private void barButtonItemChangePassword_ItemClick(object sender, ItemClickEventArgs e)
    {
        ChangePasswordForm form = new ChangePasswordForm();
        this.ShowModalForm(form, CallerInspector.amt(-1675986350), CallerInspector.amt(-1675986381));
    }

    private void barButtonItemBalance_ItemClick(object sender, ItemClickEventArgs e)
    {
        // On success, Fields[0] holds text. An empty value opens the lookup dialog, and any other
        // value opens the edit dialog for that text. A failed status is reported through
        // ShowResponseError.
        LoginResponse response = TradingApi.GetBalance();
        if (response.Status == ResultCode.Success)
        {
            string text = response.Fields[0].ToString();
            if (text == string.Empty)
            {
                LookupEntryForm lookupForm = new LookupEntryForm();
                lookupForm.ShowDialog();
                return;
            }
            RecordEditForm editForm = new RecordEditForm(text);
            editForm.ShowDialog();
            return;
        }
        BaseForm.ShowResponseError(response);
    }

    private void barButtonItemRecordList_ItemClick(object sender, ItemClickEventArgs e)
    {
        RecordListForm form = new RecordListForm();
        this.ShowChildForm(form, CallerInspector.amt(-1675986407), CallerInspector.amt(-1675986180));
    }

    private void barButtonItemHistory_ItemClick(object sender, ItemClickEventArgs e)
    {
        HistoryForm form = new HistoryForm();
        form.ShowDialog();
    }

    private void barButtonItemEntry_ItemClick(object sender, ItemClickEventArgs e)
    {
        ActivationCodeForm form = new ActivationCodeForm();
        form.ShowDialog();
    }

    /// <summary>
    /// Runs on the thread started in MainForm_Shown. If the current version can't be read, it logs
    /// the error, shows a box on the UI thread and exits. Otherwise it checks for an update every
    /// 1800000 ms (30 minutes) until ShutdownSignal is set.
    /// </summary>
    private void CheckForUpdates()
    {
        Version currentVersion = null;
        try
        {
            currentVersion = VersionUtils.CurrentVersion;
        }
        catch (Exception ex)
        {
            WelreTro.Utils.Log.Write(string.Concat(CallerInspector.amt(-1675986947), ex.GetType().ToString(),
                CallerInspector.amt(-1676008932), ex.Message, CallerInspector.amt(-1676008932), ex.StackTrace));
            // This runs on the update-check thread; the box is shown on the window's thread.
            this.Invoke(new MethodInvoker(delegate
            {
                MessageBox.Show(this,
                    WelreTro.Utils.LocalizeHelper.GetText(CallerInspector.amt(-1675986225), CallerInspector.amt(-1675986280)),
                    WelreTro.Utils.LocalizeHelper.GetText(CallerInspector.amt(-1675987405), CallerInspector.amt(-1675987452)),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }));
        }
        if (currentVersion == null)
        {
            return;
        }
        while (!ShutdownSignal.NeedToStop)
        {
            UpdateCheckContext context = new UpdateCheckContext();
            context.owner = this;
            context.availableVersion = null;
            try
            {
                // Any exception from the deployment API is swallowed, which leaves
                // availableVersion null, so no prompt appears for that round.
                ApplicationDeployment deployment = ApplicationDeployment.CurrentDeployment;
                UpdateCheckInfo info = deployment.CheckForDetailedUpdate();
                if (info != null && info.UpdateAvailable)
                {
                    context.availableVersion = info.AvailableVersion;
                }
            }
            catch
            {
            }
            if (context.availableVersion != null && context.availableVersion != currentVersion)
            {
                // Invoke blocks this thread until PromptUpdate finishes on the UI thread, so the
                // next wait starts only after the prompt closes.
                this.Invoke(new MethodInvoker(context.PromptUpdate));
            }
            if (ShutdownSignal.Wait(1800000))
            {
                return;
            }
        }
    }

    private void barButtonItemAlerts_ItemClick(object sender, ItemClickEventArgs e)
    {
        AlertsForm form = new AlertsForm();
        this.ShowChildForm(form, CallerInspector.amt(-1675986562), CallerInspector.amt(-1675986627));
        // After the alerts window opens, the button's state again follows the MinimizeToTray
        // setting.
        _instance.barButtonItemAlerts.Enabled = SettingsStore.GetMinimizeToTray();
    }

    private void barSubItemMessages_ItemClick(object sender, ItemClickEventArgs e)
    {
        if (SettingsStore.GetIsActive() && SettingsStore.GetCurrentMode() == AppMode.LoggedIn)
        {
            // The status label's text holds the numeric id sent to the server. An empty label
            // means there is nothing to send, and a successful reply clears it.
            int id = 0;
            if (labelControl状态.Text == string.Empty)
            {
                return;
            }
            id = int.Parse(labelControl状态.Text);
            LoginResponse response = TradingApi.GetByInt(id);
            if (response.Status == ResultCode.Success)
            {
                labelControl状态.Text = string.Empty;
                return;
            }
            BaseForm.ShowResponseError(response);
        }
    }

    /// <summary>
    /// This is the callback for GetNoticesAsync and may run off the UI thread, so the alert
    /// display is posted with BeginInvoke. An empty list or a failed status returns early, and the
    /// finally block still clears pollInFlight.
    /// </summary>
    public void OnNotificationsReceived(string function, string parameter, object state, LoginResponse result)
    {
        // OpenContext carries the result and this form. ListContext pairs it with the decoded
        // items for ShowItems.
        OpenContext openContext = new OpenContext();
        openContext.result = result;
        openContext.owner = this;
        try
        {
            ListContext listContext = new ListContext();
            listContext.context = openContext;
            if (openContext.result.Status == ResultCode.Success)
            {
                // Fields[0] is decoded as an array of NotificationItem. An empty list ends here
                // without showing anything.
                listContext.items = DataParserHelper.DecodeArray<NotificationItem>(openContext.result.Fields[0]);
                if (listContext.items.Count == 0)
                {
                    return;
                }
            }
            else
            {
                SettingsStore.LogMessage(CallerInspector.amt(-1675986659) + openContext.result.Message);
                return;
            }
            MethodInvoker invoker = new MethodInvoker(listContext.ShowItems);
            if (InvokeRequired)
            {
                BeginInvoke(invoker);
            }
            else
            {
                invoker();
            }
        }
        finally
        {
            this.pollInFlight = false;
        }
    }

    /// <summary>
    /// pollInFlight marks a request in flight, so at most one poll is outstanding. It is cleared
    /// in the finally block of OnNotificationsReceived on every result path.
    /// </summary>
    public void PollServer(object sender, EventArgs e)
    {
        if (!SettingsStore.GetIsActive() || SettingsStore.GetCurrentMode() != AppMode.LoggedIn || this.pollInFlight)
        {
            return;
        }
        this.pollInFlight = true;
        // The paging arguments are messagePageSize (10) and lastNotificationId, together with needToUpdate.
        // The result arrives later through OnNotificationsReceived.
        TradingApi.GetNoticesAsync(this.messagePageSize, this.lastNotificationId, null, new TradingApi.ResultCallback(this.OnNotificationsReceived), this.needToUpdate);
    }

    public static void NotifyMessage(NotificationItem item)
    {
        // Uses GetInstance, so it needs the form to exist. The work is done by ShowMessageOnUi.
        GetInstance().ShowMessageOnUi(item);
    }

    public void ShowMessageOnUi(NotificationItem item)
    {
        ShowMessageContext context = new ShowMessageContext();
        context.message = item;
        context.owner = this;
        // From another thread the message is queued with BeginInvoke and shown later. On the UI
        // thread it is shown at once.
        MethodInvoker invoker = new MethodInvoker(context.Run);
        if (InvokeRequired)
        {
            BeginInvoke(invoker);
            return;
        }
        invoker();
    }

    private void notificationItem_ItemClick(object sender, ItemClickEventArgs e)
    {
        // The item's Tag must hold a NotificationItem; this handler casts it without a check.
        NotificationItem item = (NotificationItem)e.Item.Tag;
        NotificationBrowserForm form = new NotificationBrowserForm((NotificationItem)e.Item.Tag);
        form.ShowDialog();
        // Read is checked after the dialog closes. An item with Read equal to 0 has its bold font
        // replaced by a regular one.
        if (item.Read == 0)
        {
            e.Item.Appearance.Font = new Font(e.Item.Font, FontStyle.Regular);
        }
    }

    private void barButtonItemRecordList2_ItemClick(object sender, ItemClickEventArgs e)
    {
        RecordListForm form = new RecordListForm();
        this.ShowChildForm(form, CallerInspector.amt(-1675986433), CallerInspector.amt(-1675986471));
    }

    private void alertControl1_AlertClick(object sender, AlertClickEventArgs e)
    {
        // lastNotificationId is reset to 0 and a fresh poll is started before the clicked notice is shown.
        this.lastNotificationId = 0;
        this.PollServer(null, null);
        NotificationBrowserForm form = new NotificationBrowserForm((NotificationItem)e.Info.Tag);
        form.ShowDialog();
    }

    private void barButtonItemRebuildSymbols_ItemClick(object sender, ItemClickEventArgs e)
    {
        // The symbols are reloaded on the UI thread before the confirmation box appears, so the
        // window is busy until the load finishes.
        DatabaseManager.LoadSymbols(true);
        BaseForm.ShowMessageBoxOnWindow(this, CallerInspector.amt(-1675986527), CallerInspector.amt(-1675986910),
            CallerInspector.amt(-1675986927), CallerInspector.amt(-1675986718),
            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    private void MainForm_Resize(object sender, EventArgs e)
    {
        // Minimizing goes through the Hide handler, which hides the window to the tray, closes
        // child windows and clears RememberLogin.
        if (this.WindowState == FormWindowState.Minimized)
        {
            barButtonItem隐藏_ItemClick(sender, null);
        }
    }

    private void barButtonItemCacheRebuild_ItemClick(object sender, ItemClickEventArgs e)
    {
        CacheRebuildDialog dialog = new CacheRebuildDialog();
        dialog.ShowDialog(this);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the menus, bars, indicators and timers. The logout, change-password, settings,
    /// account and tools entries start disabled until login. ComCheckTimer and blinkTimer tick
    /// every 1000 ms, timerGetLastMessage calls PollServer every 300000 ms, and quoteSyncTimer
    /// keeps its default interval. All four timers are enabled here, so they start ticking before
    /// login completes, and their handlers check login state themselves.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
        this.barManager1 = new BarManager(this.components);
        this.bar1 = new Bar();
        this.barSubItem系统 = new BarSubItem();
        this.barButtonItemLogout = new BarButtonItem();
        this.barButtonItemChangePassword = new BarButtonItem();
        this.barButtonItemSettings = new BarButtonItem();
        this.barButtonItemSyncTime = new BarButtonItem();
        this.barButtonItemCacheRebuild = new BarButtonItem();
        this.barButtonItemExit = new BarButtonItem();
        this.barSubItemAccount = new BarSubItem();
        this.barButtonItemRecordEdit = new BarButtonItem();
        this.barButtonItemEntry = new BarButtonItem();
        this.barButtonItemBalance = new BarButtonItem();
        this.barButtonItemRecordList = new BarButtonItem();
        this.barButtonItemHistory = new BarButtonItem();
        this.barSubItemTools = new BarSubItem();
        this.barButtonItemRebuildSymbols = new BarButtonItem();
        this.barButtonItemTools = new BarButtonItem();
        this.barButtonItemAlerts = new BarButtonItem();
        this.barSubItemMessages = new BarSubItem();
        this.barSubItemHelp = new BarSubItem();
        this.barButtonItemNotice = new BarButtonItem();
        this.barButtonItemGoToWebpage = new BarButtonItem();
        this.bar3 = new Bar();
        this.barStaticItem买卖状态 = new BarStaticItem();
        this.barStaticItemInfo = new BarStaticItem();
        this.toolBar = new Bar();
        this.barDockControl1 = new BarDockControl();
        this.barDockControl2 = new BarDockControl();
        this.barDockControl3 = new BarDockControl();
        this.barDockControl4 = new BarDockControl();
        this.imageListForAlert = new ImageList(this.components);
        this.barButtonItem1 = new BarButtonItem();
        this.barButtonItem2 = new BarButtonItem();
        this.barStaticItem6 = new BarStaticItem();
        this.barButtonItem3 = new BarButtonItem();
        this.barButtonItem4 = new BarButtonItem();
        this.barButtonItem5 = new BarButtonItem();
        this.barButtonItem6 = new BarButtonItem();
        this.barButtonItem7 = new BarButtonItem();
        this.barButtonItem8 = new BarButtonItem();
        this.barCheckItem1 = new BarCheckItem();
        this.barCheckItem2 = new BarCheckItem();
        this.barButtonItem9 = new BarButtonItem();
        this.barSubItem2 = new BarSubItem();
        this.barSubItem3 = new BarSubItem();
        this.barButtonItem10 = new BarButtonItem();
        this.barButtonItem显示 = new BarButtonItem();
        this.barButtonItem隐藏 = new BarButtonItem();
        this.barButtonItem11 = new BarButtonItem();
        this.barButtonItem12 = new BarButtonItem();
        this.repositoryItemTextEditInfo = new RepositoryItemTextEdit();
        this.ComCheckTimer = new System.Windows.Forms.Timer(this.components);
        this.bar4 = new Bar();
        this.mdiManager = new WatermarkMdiManager(this.components);
        this.bar5 = new Bar();
        this.quoteSyncTimer = new System.Windows.Forms.Timer(this.components);
        this.blinkIndicatorReport = new BlinkIndicator();
        this.blinkIndicatorGreen = new BlinkIndicator();
        this.blinkIndicatorRed = new BlinkIndicator();
        this.blinkTimer = new System.Windows.Forms.Timer(this.components);
        this.notifyIcon1 = new NotifyIcon(this.components);
        this.popupMenu1 = new PopupMenu(this.components);
        this.labelControl状态 = new LabelControl();
        this.timerGetLastMessage = new System.Windows.Forms.Timer(this.components);
        this.alertControl1 = new AlertControl(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditInfo)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.mdiManager)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
        this.SuspendLayout();
        // 
        // barManager1
        // 
        this.barManager1.Bars.AddRange(new Bar[] {
            this.bar1,
            this.bar3,
            this.toolBar});
        this.barManager1.DockControls.Add(this.barDockControl1);
        this.barManager1.DockControls.Add(this.barDockControl2);
        this.barManager1.DockControls.Add(this.barDockControl3);
        this.barManager1.DockControls.Add(this.barDockControl4);
        this.barManager1.Form = this;
        this.barManager1.Images = this.imageListForAlert;
        this.barManager1.Items.AddRange(new BarItem[] {
            this.barSubItemTools,
            this.barSubItem系统,
            this.barStaticItem买卖状态,
            this.barButtonItemLogout,
            this.barButtonItemChangePassword,
            this.barButtonItemSettings,
            this.barButtonItemExit,
            this.barButtonItem1,
            this.barButtonItem2,
            this.barStaticItem6,
            this.barButtonItemSyncTime,
            this.barSubItemAccount,
            this.barButtonItemRecordEdit,
            this.barSubItemHelp,
            this.barButtonItemNotice,
            this.barButtonItem3,
            this.barButtonItem4,
            this.barButtonItem5,
            this.barButtonItem6,
            this.barButtonItem7,
            this.barButtonItem8,
            this.barCheckItem1,
            this.barCheckItem2,
            this.barButtonItem9,
            this.barSubItem2,
            this.barSubItem3,
            this.barButtonItemTools,
            this.barButtonItem10,
            this.barButtonItemGoToWebpage,
            this.barButtonItem显示,
            this.barButtonItem隐藏,
            this.barButtonItemBalance,
            this.barButtonItemRecordList,
            this.barButtonItemHistory,
            this.barButtonItemEntry,
            this.barButtonItemAlerts,
            this.barStaticItemInfo,
            this.barSubItemMessages,
            this.barButtonItem11,
            this.barButtonItem12,
            this.barButtonItemRebuildSymbols,
            this.barButtonItemCacheRebuild});
        this.barManager1.MainMenu = this.bar1;
        this.barManager1.MaxItemId = 95;
        this.barManager1.RepositoryItems.AddRange(new RepositoryItem[] {
            this.repositoryItemTextEditInfo});
        this.barManager1.StatusBar = this.bar3;
        // 
        // bar1
        // 
        this.bar1.BarName = CallerInspector.amt(-1675986701);
        this.bar1.DockCol = 0;
        this.bar1.DockRow = 0;
        this.bar1.DockStyle = BarDockStyle.Top;
        this.bar1.FloatLocation = new System.Drawing.Point(32, 136);
        this.bar1.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barSubItem系统),
            new LinkPersistInfo(this.barSubItemAccount),
            new LinkPersistInfo(this.barSubItemTools),
            new LinkPersistInfo(BarLinkUserDefines.PaintStyle, this.barSubItemMessages, BarItemPaintStyle.CaptionGlyph),
            new LinkPersistInfo(this.barSubItemHelp)});
        this.bar1.OptionsBar.AllowQuickCustomization = false;
        this.bar1.OptionsBar.DisableClose = true;
        this.bar1.OptionsBar.DisableCustomization = true;
        this.bar1.OptionsBar.DrawDragBorder = false;
        this.bar1.OptionsBar.MultiLine = true;
        this.bar1.OptionsBar.UseWholeRow = true;
        resources.ApplyResources(this.bar1, CallerInspector.amt(-1675986749));
        // 
        // barSubItem系统
        // 
        resources.ApplyResources(this.barSubItem系统, CallerInspector.amt(-1675986735));
        this.barSubItem系统.Id = 8;
        this.barSubItem系统.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barButtonItemLogout),
            new LinkPersistInfo(this.barButtonItemChangePassword),
            new LinkPersistInfo(this.barButtonItemSettings, true),
            new LinkPersistInfo(this.barButtonItemSyncTime),
            new LinkPersistInfo(this.barButtonItemCacheRebuild, true),
            new LinkPersistInfo(this.barButtonItemExit, true)});
        this.barSubItem系统.Name = CallerInspector.amt(-1675986735);
        // 
        // barButtonItemLogout
        // 
        resources.ApplyResources(this.barButtonItemLogout, CallerInspector.amt(-1675986781));
        this.barButtonItemLogout.Enabled = false;
        this.barButtonItemLogout.Glyph = ImageResources.GetLogoutImage();
        this.barButtonItemLogout.Id = 11;
        this.barButtonItemLogout.Name = CallerInspector.amt(-1675986781);
        this.barButtonItemLogout.PaintStyle = BarItemPaintStyle.CaptionGlyph;
        this.barButtonItemLogout.ItemClick += new ItemClickEventHandler(this.barButtonItemLogout_ItemClick);
        // 
        // barButtonItemChangePassword
        // 
        resources.ApplyResources(this.barButtonItemChangePassword, CallerInspector.amt(-1675986765));
        this.barButtonItemChangePassword.Enabled = false;
        this.barButtonItemChangePassword.Glyph = ImageResources.GetChangePasswordImage();
        this.barButtonItemChangePassword.Id = 12;
        this.barButtonItemChangePassword.Name = CallerInspector.amt(-1675986765);
        this.barButtonItemChangePassword.PaintStyle = BarItemPaintStyle.CaptionGlyph;
        this.barButtonItemChangePassword.ItemClick += new ItemClickEventHandler(this.barButtonItemChangePassword_ItemClick);
        // 
        // barButtonItemSettings
        // 
        this.barButtonItemSettings.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.barButtonItemSettings.Appearance.Options.UseFont = true;
        resources.ApplyResources(this.barButtonItemSettings, CallerInspector.amt(-1675986789));
        this.barButtonItemSettings.Enabled = false;
        this.barButtonItemSettings.Glyph = ImageResources.GetSettingsImage();
        this.barButtonItemSettings.Id = 13;
        this.barButtonItemSettings.Name = CallerInspector.amt(-1675986789);
        this.barButtonItemSettings.PaintStyle = BarItemPaintStyle.CaptionGlyph;
        this.barButtonItemSettings.ItemClick += new ItemClickEventHandler(this.barButtonItemSettings_ItemClick);
        // 
        // barButtonItemSyncTime
        // 
        resources.ApplyResources(this.barButtonItemSyncTime, CallerInspector.amt(-1675985046));
        this.barButtonItemSyncTime.Glyph = ImageResources.GetSyncTimeImage();
        this.barButtonItemSyncTime.Id = 21;
        this.barButtonItemSyncTime.Name = CallerInspector.amt(-1675985046);
        this.barButtonItemSyncTime.PaintStyle = BarItemPaintStyle.CaptionGlyph;
        this.barButtonItemSyncTime.ItemClick += new ItemClickEventHandler(this.barButtonItemSyncTime_ItemClick);
        // 
        // barButtonItemCacheRebuild
        // 
        resources.ApplyResources(this.barButtonItemCacheRebuild, CallerInspector.amt(-1675985026));
        this.barButtonItemCacheRebuild.Glyph = ImageResources.GetCacheRebuildImage();
        this.barButtonItemCacheRebuild.Id = 94;
        this.barButtonItemCacheRebuild.Name = CallerInspector.amt(-1675985026);
        this.barButtonItemCacheRebuild.ItemClick += new ItemClickEventHandler(this.barButtonItemCacheRebuild_ItemClick);
        // 
        // barButtonItemExit
        // 
        resources.ApplyResources(this.barButtonItemExit, CallerInspector.amt(-1675985084));
        this.barButtonItemExit.Glyph = ImageResources.GetExitImage();
        this.barButtonItemExit.Id = 14;
        this.barButtonItemExit.Name = CallerInspector.amt(-1675985084);
        this.barButtonItemExit.PaintStyle = BarItemPaintStyle.CaptionGlyph;
        this.barButtonItemExit.ItemClick += new ItemClickEventHandler(this.barButtonItemExit_ItemClick);
        // 
        // barSubItemAccount
        // 
        resources.ApplyResources(this.barSubItemAccount, CallerInspector.amt(-1675985070));
        this.barSubItemAccount.Enabled = false;
        this.barSubItemAccount.Id = 22;
        this.barSubItemAccount.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barButtonItemRecordEdit),
            new LinkPersistInfo(this.barButtonItemEntry),
            new LinkPersistInfo(this.barButtonItemBalance, true),
            new LinkPersistInfo(this.barButtonItemRecordList),
            new LinkPersistInfo(this.barButtonItemHistory, true)});
        this.barSubItemAccount.Name = CallerInspector.amt(-1675985070);
        // 
        // barButtonItemRecordEdit
        // 
        this.barButtonItemRecordEdit.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.barButtonItemRecordEdit.Appearance.Options.UseFont = true;
        resources.ApplyResources(this.barButtonItemRecordEdit, CallerInspector.amt(-1675985120));
        this.barButtonItemRecordEdit.Glyph = ImageResources.GetRecordEditImage();
        this.barButtonItemRecordEdit.Id = 23;
        this.barButtonItemRecordEdit.Name = CallerInspector.amt(-1675985120);
        this.barButtonItemRecordEdit.PaintStyle = BarItemPaintStyle.CaptionGlyph;
        this.barButtonItemRecordEdit.ItemClick += new ItemClickEventHandler(this.barButtonItemRecordEdit_ItemClick);
        // 
        // barButtonItemEntry
        // 
        resources.ApplyResources(this.barButtonItemEntry, CallerInspector.amt(-1675985098));
        this.barButtonItemEntry.Glyph = ImageResources.GetEntryImage();
        this.barButtonItemEntry.Id = 77;
        this.barButtonItemEntry.Name = CallerInspector.amt(-1675985098);
        this.barButtonItemEntry.PaintStyle = BarItemPaintStyle.CaptionGlyph;
        this.barButtonItemEntry.ItemClick += new ItemClickEventHandler(this.barButtonItemEntry_ItemClick);
        // 
        // barButtonItemBalance
        // 
        this.barButtonItemBalance.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.barButtonItemBalance.Appearance.ForeColor = System.Drawing.Color.Blue;
        this.barButtonItemBalance.Appearance.Options.UseFont = true;
        this.barButtonItemBalance.Appearance.Options.UseForeColor = true;
        resources.ApplyResources(this.barButtonItemBalance, CallerInspector.amt(-1675985121));
        this.barButtonItemBalance.Glyph = ImageResources.GetBalanceImage();
        this.barButtonItemBalance.Id = 73;
        this.barButtonItemBalance.Name = CallerInspector.amt(-1675985121);
        this.barButtonItemBalance.PaintStyle = BarItemPaintStyle.CaptionGlyph;
        this.barButtonItemBalance.ItemClick += new ItemClickEventHandler(this.barButtonItemBalance_ItemClick);
        // 
        // barButtonItemRecordList
        // 
        resources.ApplyResources(this.barButtonItemRecordList, CallerInspector.amt(-1675984926));
        this.barButtonItemRecordList.Glyph = ImageResources.GetListImage();
        this.barButtonItemRecordList.Id = 74;
        this.barButtonItemRecordList.Name = CallerInspector.amt(-1675984926);
        this.barButtonItemRecordList.PaintStyle = BarItemPaintStyle.CaptionGlyph;
        this.barButtonItemRecordList.ItemClick += new ItemClickEventHandler(this.barButtonItemRecordList_ItemClick);
        // 
        // barButtonItemHistory
        // 
        resources.ApplyResources(this.barButtonItemHistory, CallerInspector.amt(-1675984905));
        this.barButtonItemHistory.Glyph = ImageResources.GetListImage();
        this.barButtonItemHistory.Id = 75;
        this.barButtonItemHistory.Name = CallerInspector.amt(-1675984905);
        this.barButtonItemHistory.PaintStyle = BarItemPaintStyle.CaptionGlyph;
        this.barButtonItemHistory.ItemClick += new ItemClickEventHandler(this.barButtonItemHistory_ItemClick);
        // 
        // barSubItemTools
        // 
        resources.ApplyResources(this.barSubItemTools, CallerInspector.amt(-1675984932));
        this.barSubItemTools.Enabled = false;
        this.barSubItemTools.Id = 1;
        this.barSubItemTools.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barButtonItemRebuildSymbols, true),
            new LinkPersistInfo(this.barButtonItemTools),
            new LinkPersistInfo(this.barButtonItemAlerts, true)});
        this.barSubItemTools.Name = CallerInspector.amt(-1675984932);
        // 
        // barButtonItemRebuildSymbols
        // 
        resources.ApplyResources(this.barButtonItemRebuildSymbols, CallerInspector.amt(-1675984980));
        this.barButtonItemRebuildSymbols.Glyph = ImageResources.GetRebuildSymbolsImage();
        this.barButtonItemRebuildSymbols.Id = 92;
        this.barButtonItemRebuildSymbols.Name = CallerInspector.amt(-1675984980);
        this.barButtonItemRebuildSymbols.ItemClick += new ItemClickEventHandler(this.barButtonItemRebuildSymbols_ItemClick);
        // 
        // barButtonItemTools
        // 
        resources.ApplyResources(this.barButtonItemTools, CallerInspector.amt(-1675984972));
        this.barButtonItemTools.Glyph = ImageResources.GetToolsImage();
        this.barButtonItemTools.Id = 65;
        this.barButtonItemTools.Name = CallerInspector.amt(-1675984972);
        this.barButtonItemTools.PaintStyle = BarItemPaintStyle.CaptionGlyph;
        this.barButtonItemTools.ItemClick += new ItemClickEventHandler(this.barButtonItemTools_ItemClick);
        // 
        // barButtonItemAlerts
        // 
        resources.ApplyResources(this.barButtonItemAlerts, CallerInspector.amt(-1675984997));
        this.barButtonItemAlerts.Glyph = ImageResources.GetAlertsImage();
        this.barButtonItemAlerts.Id = 78;
        this.barButtonItemAlerts.Name = CallerInspector.amt(-1675984997);
        this.barButtonItemAlerts.PaintStyle = BarItemPaintStyle.CaptionGlyph;
        this.barButtonItemAlerts.ItemClick += new ItemClickEventHandler(this.barButtonItemAlerts_ItemClick);
        // 
        // barSubItemMessages
        // 
        this.barSubItemMessages.Alignment = BarItemLinkAlignment.Right;
        this.barSubItemMessages.Glyph = ImageResources.GetMessagesImage();
        resources.ApplyResources(this.barSubItemMessages, CallerInspector.amt(-1675985301));
        this.barSubItemMessages.Id = 81;
        this.barSubItemMessages.Name = CallerInspector.amt(-1675985301);
        this.barSubItemMessages.PaintStyle = BarItemPaintStyle.CaptionGlyph;
        this.barSubItemMessages.ItemClick += new ItemClickEventHandler(this.barSubItemMessages_ItemClick);
        // 
        // barSubItemHelp
        // 
        resources.ApplyResources(this.barSubItemHelp, CallerInspector.amt(-1675985295));
        this.barSubItemHelp.Id = 28;
        this.barSubItemHelp.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barButtonItemNotice),
            new LinkPersistInfo(this.barButtonItemGoToWebpage, true)});
        this.barSubItemHelp.Name = CallerInspector.amt(-1675985295);
        // 
        // barButtonItemNotice
        // 
        resources.ApplyResources(this.barButtonItemNotice, CallerInspector.amt(-1675985341));
        this.barButtonItemNotice.Glyph = ImageResources.GetNoticeImage();
        this.barButtonItemNotice.Id = 29;
        this.barButtonItemNotice.Name = CallerInspector.amt(-1675985341);
        this.barButtonItemNotice.ItemClick += new ItemClickEventHandler(this.barButtonItemNotice_ItemClick);
        // 
        // barButtonItemGoToWebpage
        // 
        resources.ApplyResources(this.barButtonItemGoToWebpage, CallerInspector.amt(-1675985328));
        this.barButtonItemGoToWebpage.Glyph = ImageResources.GetWebpageImage();
        this.barButtonItemGoToWebpage.Id = 69;
        this.barButtonItemGoToWebpage.Name = CallerInspector.amt(-1675985328);
        this.barButtonItemGoToWebpage.ItemClick += new ItemClickEventHandler(this.barButtonItemGoToWebpage_ItemClick);
        // 
        // bar3
        // 
        this.bar3.BarName = CallerInspector.amt(-1675985369);
        this.bar3.CanDockStyle = BarCanDockStyle.Bottom;
        this.bar3.DockCol = 0;
        this.bar3.DockRow = 0;
        this.bar3.DockStyle = BarDockStyle.Bottom;
        this.bar3.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barStaticItem买卖状态),
            new LinkPersistInfo(this.barStaticItemInfo)});
        this.bar3.OptionsBar.AllowQuickCustomization = false;
        this.bar3.OptionsBar.DrawDragBorder = false;
        this.bar3.OptionsBar.UseWholeRow = true;
        resources.ApplyResources(this.bar3, CallerInspector.amt(-1675985354));
        // 
        // barStaticItem买卖状态
        // 
        this.barStaticItem买卖状态.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.barStaticItem买卖状态.Appearance.Options.UseFont = true;
        resources.ApplyResources(this.barStaticItem买卖状态, CallerInspector.amt(-1675985402));
        this.barStaticItem买卖状态.Id = 10;
        this.barStaticItem买卖状态.Name = CallerInspector.amt(-1675985402);
        this.barStaticItem买卖状态.TextAlignment = System.Drawing.StringAlignment.Near;
        this.barStaticItem买卖状态.ItemDoubleClick += new ItemClickEventHandler(this.barStaticItem买卖状态_ItemDoubleClick);
        // 
        // barStaticItemInfo
        // 
        this.barStaticItemInfo.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.barStaticItemInfo.Appearance.Options.UseFont = true;
        this.barStaticItemInfo.AutoSize = BarStaticItemSize.Spring;
        resources.ApplyResources(this.barStaticItemInfo, CallerInspector.amt(-1675985176));
        this.barStaticItemInfo.Id = 80;
        this.barStaticItemInfo.Name = CallerInspector.amt(-1675985176);
        this.barStaticItemInfo.TextAlignment = System.Drawing.StringAlignment.Near;
        // 
        // toolBar
        // 
        this.toolBar.BarName = CallerInspector.amt(-1675985157);
        this.toolBar.DockCol = 0;
        this.toolBar.DockRow = 1;
        this.toolBar.DockStyle = BarDockStyle.Top;
        this.toolBar.OptionsBar.AllowQuickCustomization = false;
        this.toolBar.OptionsBar.DisableClose = true;
        this.toolBar.OptionsBar.DisableCustomization = true;
        this.toolBar.OptionsBar.DrawDragBorder = false;
        this.toolBar.OptionsBar.UseWholeRow = true;
        resources.ApplyResources(this.toolBar, CallerInspector.amt(-1675985161));
        // 
        // imageListForAlert
        // 
        this.imageListForAlert.ImageStream = ((ImageListStreamer)(resources.GetObject(CallerInspector.amt(-1676001536))));
        this.imageListForAlert.TransparentColor = System.Drawing.Color.Transparent;
        this.imageListForAlert.Images.SetKeyName(0, CallerInspector.amt(-1676001299));
        this.imageListForAlert.Images.SetKeyName(1, CallerInspector.amt(-1676001294));
        this.imageListForAlert.Images.SetKeyName(2, CallerInspector.amt(-1676001342));
        this.imageListForAlert.Images.SetKeyName(3, CallerInspector.amt(-1676001325));
        // 
        // barButtonItem1
        // 
        this.barButtonItem1.Id = 16;
        this.barButtonItem1.Name = CallerInspector.amt(-1675985212);
        // 
        // barButtonItem2
        // 
        resources.ApplyResources(this.barButtonItem2, CallerInspector.amt(-1675985237));
        this.barButtonItem2.Id = 17;
        this.barButtonItem2.Name = CallerInspector.amt(-1675985237);
        // 
        // barStaticItem6
        // 
        resources.ApplyResources(this.barStaticItem6, CallerInspector.amt(-1675985218));
        this.barStaticItem6.Id = 19;
        this.barStaticItem6.Name = CallerInspector.amt(-1675985218);
        this.barStaticItem6.TextAlignment = System.Drawing.StringAlignment.Near;
        // 
        // barButtonItem3
        // 
        this.barButtonItem3.Id = 82;
        this.barButtonItem3.Name = CallerInspector.amt(-1675985275);
        // 
        // barButtonItem4
        // 
        this.barButtonItem4.Id = 83;
        this.barButtonItem4.Name = CallerInspector.amt(-1675985260);
        // 
        // barButtonItem5
        // 
        this.barButtonItem5.Id = 84;
        this.barButtonItem5.Name = CallerInspector.amt(-1675985562);
        // 
        // barButtonItem6
        // 
        this.barButtonItem6.Id = 85;
        this.barButtonItem6.Name = CallerInspector.amt(-1675985590);
        // 
        // barButtonItem7
        // 
        this.barButtonItem7.Id = 86;
        this.barButtonItem7.Name = CallerInspector.amt(-1675985571);
        // 
        // barButtonItem8
        // 
        this.barButtonItem8.Id = 87;
        this.barButtonItem8.Name = CallerInspector.amt(-1675985625);
        // 
        // barCheckItem1
        // 
        this.barCheckItem1.Id = 88;
        this.barCheckItem1.Name = CallerInspector.amt(-1675985662);
        // 
        // barCheckItem2
        // 
        this.barCheckItem2.Id = 89;
        this.barCheckItem2.Name = CallerInspector.amt(-1675985643);
        // 
        // barButtonItem9
        // 
        resources.ApplyResources(this.barButtonItem9, CallerInspector.amt(-1675985415));
        this.barButtonItem9.Id = 59;
        this.barButtonItem9.Name = CallerInspector.amt(-1675985415);
        // 
        // barSubItem2
        // 
        resources.ApplyResources(this.barSubItem2, CallerInspector.amt(-1675985460));
        this.barSubItem2.Id = 61;
        this.barSubItem2.Name = CallerInspector.amt(-1675985460);
        // 
        // barSubItem3
        // 
        resources.ApplyResources(this.barSubItem3, CallerInspector.amt(-1675985442));
        this.barSubItem3.Id = 64;
        this.barSubItem3.Name = CallerInspector.amt(-1675985442);
        // 
        // barButtonItem10
        // 
        resources.ApplyResources(this.barButtonItem10, CallerInspector.amt(-1675985490));
        this.barButtonItem10.Glyph = ((System.Drawing.Image)(resources.GetObject(CallerInspector.amt(-1675985486))));
        this.barButtonItem10.Id = 66;
        this.barButtonItem10.Name = CallerInspector.amt(-1675985490);
        // 
        // barButtonItem显示
        // 
        resources.ApplyResources(this.barButtonItem显示, CallerInspector.amt(-1675985508));
        this.barButtonItem显示.Id = 70;
        this.barButtonItem显示.Name = CallerInspector.amt(-1675985508);
        this.barButtonItem显示.ItemClick += new ItemClickEventHandler(this.barButtonItem显示_ItemClick);
        // 
        // barButtonItem隐藏
        // 
        resources.ApplyResources(this.barButtonItem隐藏, CallerInspector.amt(-1675985824));
        this.barButtonItem隐藏.Id = 71;
        this.barButtonItem隐藏.Name = CallerInspector.amt(-1675985824);
        this.barButtonItem隐藏.ItemClick += new ItemClickEventHandler(this.barButtonItem隐藏_ItemClick);
        // 
        // barButtonItem11
        // 
        resources.ApplyResources(this.barButtonItem11, CallerInspector.amt(-1675985804));
        this.barButtonItem11.Id = 90;
        this.barButtonItem11.ImageIndex = 0;
        this.barButtonItem11.LargeImageIndex = 0;
        this.barButtonItem11.Name = CallerInspector.amt(-1675985804);
        // 
        // barButtonItem12
        // 
        resources.ApplyResources(this.barButtonItem12, CallerInspector.amt(-1675985829));
        this.barButtonItem12.Id = 91;
        this.barButtonItem12.Name = CallerInspector.amt(-1675985829);
        // 
        // repositoryItemTextEditInfo
        // 
        resources.ApplyResources(this.repositoryItemTextEditInfo, CallerInspector.amt(-1675985874));
        this.repositoryItemTextEditInfo.Name = CallerInspector.amt(-1675985874);
        // 
        // ComCheckTimer
        // 
        this.ComCheckTimer.Enabled = true;
        this.ComCheckTimer.Interval = 1000;
        this.ComCheckTimer.Tick += new EventHandler(this.ComCheckTimer_Tick);
        // 
        // bar4
        // 
        this.bar4.BarName = CallerInspector.amt(-1675985157);
        this.bar4.DockCol = 0;
        this.bar4.DockRow = 1;
        this.bar4.DockStyle = BarDockStyle.Top;
        resources.ApplyResources(this.bar4, CallerInspector.amt(-1675985908));
        // 
        // mdiManager
        // 
        this.mdiManager.SetWatermark(ImageResources.GetWatermarkImage());
        this.mdiManager.MdiParent = null;
        // 
        // bar5
        // 
        this.bar5.BarName = CallerInspector.amt(-1675985895);
        this.bar5.DockCol = 0;
        this.bar5.DockRow = 1;
        this.bar5.DockStyle = BarDockStyle.Top;
        resources.ApplyResources(this.bar5, CallerInspector.amt(-1675985898));
        // 
        // quoteSyncTimer
        // 
        this.quoteSyncTimer.Enabled = true;
        this.quoteSyncTimer.Tick += new EventHandler(this.quoteSyncTimer_Tick);
        // 
        // blinkIndicatorReport
        // 
        resources.ApplyResources(this.blinkIndicatorReport, CallerInspector.amt(-1675985693));
        this.blinkIndicatorReport.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.blinkIndicatorReport.Appearance.Options.UseBackColor = true;
        this.blinkIndicatorReport.InactiveColor = System.Drawing.Color.Tan;
        this.blinkIndicatorReport.ActiveColor = System.Drawing.Color.Yellow;
        this.blinkIndicatorReport.BlinkInterval = 150;
        this.blinkIndicatorReport.Name = CallerInspector.amt(-1675985693);
        this.blinkIndicatorReport.Blinking = false;
        this.blinkIndicatorReport.AddClickHandler(new EventHandler(this.blinkIndicatorReport_Click));
        // 
        // blinkIndicatorGreen
        // 
        resources.ApplyResources(this.blinkIndicatorGreen, CallerInspector.amt(-1675985679));
        this.blinkIndicatorGreen.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.blinkIndicatorGreen.Appearance.Options.UseBackColor = true;
        this.blinkIndicatorGreen.InactiveColor = System.Drawing.Color.Teal;
        this.blinkIndicatorGreen.ActiveColor = System.Drawing.Color.Lime;
        this.blinkIndicatorGreen.BlinkInterval = 150;
        this.blinkIndicatorGreen.Name = CallerInspector.amt(-1675985679);
        this.blinkIndicatorGreen.Blinking = false;
        // 
        // blinkIndicatorRed
        // 
        resources.ApplyResources(this.blinkIndicatorRed, CallerInspector.amt(-1675985716));
        this.blinkIndicatorRed.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.blinkIndicatorRed.Appearance.Options.UseBackColor = true;
        this.blinkIndicatorRed.InactiveColor = System.Drawing.Color.FromArgb(128, 64, 0);
        this.blinkIndicatorRed.ActiveColor = System.Drawing.Color.Red;
        this.blinkIndicatorRed.BlinkInterval = 150;
        this.blinkIndicatorRed.Name = CallerInspector.amt(-1675985716);
        this.blinkIndicatorRed.Blinking = false;
        // 
        // blinkTimer
        // 
        this.blinkTimer.Enabled = true;
        this.blinkTimer.Interval = 1000;
        this.blinkTimer.Tick += new EventHandler(this.blinkTimer_Tick);
        // 
        // notifyIcon1
        // 
        resources.ApplyResources(this.notifyIcon1, CallerInspector.amt(-1675985702));
        this.notifyIcon1.DoubleClick += new EventHandler(this.notifyIcon1_DoubleClick);
        this.notifyIcon1.MouseClick += new MouseEventHandler(this.notifyIcon1_MouseClick);
        // 
        // popupMenu1
        // 
        this.popupMenu1.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barButtonItemSyncTime),
            new LinkPersistInfo(this.barButtonItemSettings, true),
            new LinkPersistInfo(this.barButtonItemNotice, true),
            new LinkPersistInfo(this.barButtonItemGoToWebpage),
            new LinkPersistInfo(this.barButtonItem显示, true),
            new LinkPersistInfo(this.barButtonItem隐藏),
            new LinkPersistInfo(this.barButtonItemExit, true)});
        this.popupMenu1.Manager = this.barManager1;
        this.popupMenu1.Name = CallerInspector.amt(-1675985751);
        // 
        // labelControl状态
        // 
        resources.ApplyResources(this.labelControl状态, CallerInspector.amt(-1675985756));
        this.labelControl状态.Appearance.BackColor = System.Drawing.Color.Red;
        this.labelControl状态.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        this.labelControl状态.Appearance.ForeColor = System.Drawing.Color.White;
        this.labelControl状态.Appearance.Options.UseBackColor = true;
        this.labelControl状态.Appearance.Options.UseFont = true;
        this.labelControl状态.Appearance.Options.UseForeColor = true;
        this.labelControl状态.Name = CallerInspector.amt(-1675985756);
        // 
        // timerGetLastMessage
        // 
        this.timerGetLastMessage.Enabled = true;
        this.timerGetLastMessage.Interval = 300000;
        this.timerGetLastMessage.Tick += new EventHandler(this.PollServer);
        // 
        // alertControl1
        // 
        this.alertControl1.AllowHtmlText = true;
        this.alertControl1.FormDisplaySpeed = AlertFormDisplaySpeed.Slow;
        this.alertControl1.Images = this.imageListForAlert;
        this.alertControl1.AlertClick += new AlertClickEventHandler(this.alertControl1_AlertClick);
        // 
        // MainForm
        // 
        resources.ApplyResources(this, CallerInspector.amt(-1676008747));
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.blinkIndicatorReport);
        this.Controls.Add(this.blinkIndicatorGreen);
        this.Controls.Add(this.blinkIndicatorRed);
        this.Controls.Add(this.labelControl状态);
        this.Controls.Add(this.barDockControl3);
        this.Controls.Add(this.barDockControl4);
        this.Controls.Add(this.barDockControl2);
        this.Controls.Add(this.barDockControl1);
        this.IsMdiContainer = true;
        this.Name = CallerInspector.amt(-1675985739);
        this.Shown += new EventHandler(this.MainForm_Shown);
        this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
        this.Resize += new EventHandler(this.MainForm_Resize);
        ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditInfo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.mdiManager)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Runs on the UI thread after ResetSession posts it. RefreshFlag is cleared only after
    /// InternalRefreshOnLineStatus returns, so resets requested while the login dialog is open are
    /// ignored.
    /// </summary>
    private static void ApplySessionReset()
    {
        _instance.EnableMenus(false);
        _instance.barStaticItem买卖状态.Caption = WelreTro.Utils.LocalizeHelper.GetText(CallerInspector.amt(-1675985790), CallerInspector.amt(-1676000399));
        // The open forms are copied into an ArrayList so that closing them does not change the
        // collection during the loop.
        foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
        {
            // Only windows with a live handle are touched. BaseForm windows are asked to close
            // through MarkClosing, and the rest are passed by handle to AppInfo.CloseForm.
            if (form != _instance && form.IsHandleCreated && !form.IsDisposed)
            {
                if (form is BaseForm)
                {
                    (form as BaseForm).MarkClosing();
                }
                else
                {
                    AppInfo.CloseForm(form.Handle);
                }
            }
        }
        // An expired mode gets a warning box before the login dialog appears again.
        if (SettingsStore.GetCurrentMode() == AppMode.Expired)
        {
            BaseForm.ShowMessageBoxOnWindow(GetInstance(),
                CallerInspector.amt(-1676000443) + SettingsStore.GetLicenseKey() + CallerInspector.amt(-1676000496),
                CallerInspector.amt(-1676000351) + SettingsStore.GetLicenseKey() + CallerInspector.amt(-1676000363),
                CallerInspector.amt(-1676000703), CallerInspector.amt(-1676000732),
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        InternalRefreshOnLineStatus();
        RefreshFlag = false;
    }

    /// <summary>
    /// Runs on the thread started by ComCheckTimer_Tick, which sets syncingServerTicks before
    /// starting it.
    /// </summary>
    private void SyncServerTicks()
    {
        try
        {
            // Errors from GetServerTicks are dropped on purpose. The finally block must still
            // clear syncingServerTicks, or no further sync thread would ever start.
            try
            {
                TradingApi.GetServerTicks();
            }
            catch
            {
            }
        }
        finally
        {
            this.syncingServerTicks = false;
        }
    }

    private sealed partial class ShowMessageContext
    {
        /// <summary>
        /// ShowMessageContext.Run reads these two fields after ShowMessageOnUi fills them.
        /// </summary>
        public MainForm owner;
        public NotificationItem message;
    }

    private sealed partial class UpdateCheckContext
    {
        /// <summary>
        /// CheckForUpdates fills this before invoking PromptUpdate. It stays null when no update is
        /// reported or the check fails.
        /// </summary>
        public Version availableVersion;
        public MainForm owner;
    }

    private sealed class OpenContext
    {
        /// <summary>
        /// The callback result that OnNotificationsReceived stores for ListContext.
        /// </summary>
        public MainForm owner;
        public LoginResponse result;
    }

    private sealed partial class ListContext
    {
        /// <summary>
        /// Links back to the callback's OpenContext. The items list is the decoded, non-empty
        /// notification array.
        /// </summary>
        public OpenContext context;
        public List<NotificationItem> items;
    }
}
