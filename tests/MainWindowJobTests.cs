using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using WelreTro.Utils;
using Xunit;

namespace WelreTro.Tests
{
    /// <summary>
    /// The main window's jobs, each begun behind the sign-in gate by the test's own calls (the mode
    /// the sign-in sets, a licence type and an expiry to come, the session active and the menus the
    /// sign-in enables) and run from its item as MainForm's InitializeComponent wires it, with the
    /// stand-in server answering. Then the rules these jobs rest on.
    /// </summary>
    [Collection("Server")]
    public class MainWindowJobTests : IDisposable
    {
        private const int Basic = -1675999878;
        private const int Pro = -1675999927;
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        private readonly string folder;
        private readonly string previousLogPath;
        private readonly MainForm main;

        public MainWindowJobTests()
        {
            folder = Path.Combine(Path.GetTempPath(), "mainjobs" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            previousLogPath = Log.LogPath;
            // As the start does: the log goes to the install folder.
            SettingsStore.SetInstallFolder(folder + Path.DirectorySeparatorChar);
            Log.LogPath = SettingsStore.GetInstallFolder();
            SettingsStore.SetCurrentMode(AppMode.PermittedThenLogined);
            SettingsStore.SetLicenseType(CallerInspector.amt(Basic));
            SettingsStore.SetExpiryDate(DateTime.Today.AddDays(30));
            SettingsStore.SetIsActive(true);
            main = new MainForm();
            // Its timers tick here only when a test raises them, and the start's own work on Shown
            // (the update check and the first sign-in) is the start's, not these jobs'.
            foreach (FieldInfo field in typeof(MainForm).GetFields(Hidden).Where(f => f.FieldType == typeof(System.Windows.Forms.Timer)))
            {
                ((System.Windows.Forms.Timer)field.GetValue(main)).Enabled = false;
            }
            main.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main, "MainForm_Shown");
            main.Show();
            // The sign-in enables the menus.
            Call("EnableMenus", true);
        }

        public void Dispose()
        {
            // A poll still in flight comes back to this window first.
            Pump(() => !Field<bool>("pollInFlight"));
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList())
            {
                form.Dispose();
            }
            typeof(MainForm).GetField("RefreshFlag", Hidden).SetValue(null, false);
            typeof(TradingApi).GetField("clockOffsetMs", Hidden).SetValue(null, 0d);
            SettingsStore.SetIsActive(false);
            SettingsStore.SetCurrentMode(AppMode.NotExistedYet);
            SettingsStore.SetLicenseType(string.Empty);
            SettingsStore.SetExpiryDate(DateTime.MinValue);
            main.Dispose();
            // Message boxes of later tests take the main window as their owner when it is set.
            MainForm.SetInstance(null);
            Log.LogPath = previousLogPath;
            Directory.Delete(folder, true);
        }

        private object Call(string method, params object[] args)
        {
            return typeof(MainForm).GetMethod(method, Hidden).Invoke(main, args);
        }

        private T Field<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, Hidden).GetValue(main);
        }

        private static T FieldOf<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Hidden).GetValue(target);
        }

        /// <summary>
        /// The menu, tool-bar or status-bar entry that shows the main window's item of that name.
        /// </summary>
        private ToolStripItem View(string item)
        {
            object barItem = Field<object>(item);
            return main.Controls.OfType<ToolStrip>().SelectMany(s => MainWindowReach.Items(s.Items)).First(i => i.Tag == barItem);
        }

        private static bool Pump(Func<bool> done)
        {
            for (int i = 0; i < 400 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(25);
            }
            return done();
        }

        /// <summary>
        /// ModalGuard.Run, where act may keep a window it works on (true) for up to ten seconds;
        /// every other window is closed as it appears.
        /// </summary>
        private static List<string> Guard(Action action, Func<Form, bool> act)
        {
            var first = new Dictionary<Form, DateTime>();
            return ModalGuard.Run(action, form =>
            {
                if (!first.ContainsKey(form))
                {
                    first[form] = DateTime.Now;
                }
                return DateTime.Now - first[form] < TimeSpan.FromSeconds(10) && act(form);
            });
        }

        /// <summary>
        /// Answers a message box with OK.
        /// </summary>
        private static bool Ok(Form form)
        {
            form.DialogResult = DialogResult.OK;
            return true;
        }

        private static bool IsMessageBox(Form form)
        {
            return form.GetType().GetField("msgbox_text", Hidden) != null;
        }

        /// <summary>
        /// True once a notice's window has its page, which comes on a thread of its own.
        /// </summary>
        private static bool Loaded(NotificationBrowserForm browser)
        {
            return FieldOf<string>(browser, "content") != string.Empty;
        }

        private static void Later(Control control, Action action)
        {
            control.BeginInvoke((MethodInvoker)(() => action()));
        }

        private static void Raise(object target, string method)
        {
            target.GetType().GetMethod(method, Hidden, null, new[] { typeof(EventArgs) }, null).Invoke(target, new object[] { EventArgs.Empty });
        }

        private List<string> MessageCaptions()
        {
            return Field<BarSubItem>("barSubItemMessages").LinksPersistInfo.Select(l => l.Item.Caption).ToList();
        }

        // System

        [Fact]
        public void LogoutAsksLogsOutClosesTheOtherWindowsAndShowsTheLoginAgain()
        {
            View("barButtonItemTools").PerformClick();
            Form tools = main.MdiChildren.Single();
            var opened = new List<Form>();

            List<string> seen = Guard(() => View("barButtonItemLogout").PerformClick(), form =>
            {
                opened.Add(form);
                return IsMessageBox(form) && Ok(form);
            });

            Assert.Contains(CallerInspector.amt(-1675987713), seen[0]);
            Assert.IsType<LoginForm>(opened.Last());
            Assert.Equal(AppMode.LoggedOut, SettingsStore.GetCurrentMode());
            Assert.False(SettingsStore.GetIsActive());
            Assert.True(tools.IsDisposed);
            Assert.Equal(CallerInspector.amt(-1675985790), Field<BarStaticItem>("barStaticItem买卖状态").Caption);
            Assert.False(View("barButtonItemLogout").Enabled);
        }

        [Fact]
        public void ChangePasswordSendsTheEncryptedPairAndShowsTheRepliesCode()
        {
            bool sent = false;
            bool replied = false;
            List<string> seen = Guard(() => View("barButtonItemChangePassword").PerformClick(), form =>
            {
                ChangePasswordForm change = form as ChangePasswordForm;
                if (change != null && !sent)
                {
                    sent = true;
                    FieldOf<Control>(change, "orginPwd").Text = "old61";
                    FieldOf<Control>(change, "newPwd").Text = "new61";
                    FieldOf<Control>(change, "newPwd2").Text = "new61";
                    Later(change, () => Raise(FieldOf<SimpleButton>(change, "okButton"), "OnClick"));
                }
                // The form stays until the reply's box has been seen.
                replied |= IsMessageBox(form);
                return change != null && !replied;
            });

            // The stand-in changes no password: its code 0 is "not changed".
            Assert.Contains(seen, text => text.Contains("您的资金密码未修改。"));
        }

        [Fact]
        public void SettingsOpensTheSettingsDialog()
        {
            var opened = new List<Form>();
            Guard(() => View("barButtonItemSettings").PerformClick(), form => { opened.Add(form); return false; });

            Assert.IsType<SettingsForm>(opened.Single());
        }

        [Fact]
        public void SyncTimeTakesTheOffsetFromTheServersClockAsItsFormatReadsIt()
        {
            View("barButtonItemSyncTime").PerformClick();

            // The time's format is a placeholder of digits: the server's time reads as today's
            // midnight, and the offset is minus the time of day.
            double offset = (double)typeof(TradingApi).GetField("clockOffsetMs", Hidden).GetValue(null);
            Assert.InRange(offset - (DateTime.Today - DateTime.Now).TotalMilliseconds, -5000d, 5000d);
        }

        [Fact]
        public void CacheRebuildOpensItsDialog()
        {
            SettingsStore.SetLicenseType(CallerInspector.amt(Pro));
            var opened = new List<Form>();
            Guard(() => View("barButtonItemCacheRebuild").PerformClick(), form => { opened.Add(form); return false; });

            Assert.IsType<CacheRebuildDialog>(opened.Single());
        }

        [Fact]
        public void TheCloseBoxGoesThroughExitAndStopsTheProgram()
        {
            // The poll thread would end with the signal.
            SettingsStore.SetIsActive(false);
            try
            {
                main.Close();

                Assert.True(ShutdownSignal.NeedToStop);
                Assert.True(main.IsDisposed);
            }
            finally
            {
                // The test process goes on: the signal is taken back and the quit that
                // Application.Exit posted is taken from the queue.
                ((ManualResetEvent)typeof(ShutdownSignal).GetField("stopEvent", Hidden).GetValue(null)).Reset();
                Application.DoEvents();
            }
        }

        // Account

        [Fact]
        public void DoubleClickOnTheStatusCaptionOpensTheRecordEditWithItsPhoto()
        {
            var opened = new List<Form>();
            Guard(() => Raise(View("barStaticItem买卖状态"), "OnDoubleClick"), form => { opened.Add(form); return false; });

            RegistrationForm record = Assert.IsType<RegistrationForm>(opened.Single());
            Assert.NotNull(FieldOf<PictureEdit>(record, "SIGNPHOTO").Image);
        }

        [Fact]
        public void EntrySendsTheCodeAndTheServerRefusesIt()
        {
            bool sent = false;
            bool replied = false;
            List<string> seen = Guard(() => View("barButtonItemEntry").PerformClick(), form =>
            {
                ActivationCodeForm entry = form as ActivationCodeForm;
                if (entry != null && !sent)
                {
                    sent = true;
                    FieldOf<Control>(entry, "textBox1").Text = "CODE61";
                    Later(entry, () => Raise(FieldOf<SimpleButton>(entry, "simpleButton1"), "OnClick"));
                }
                // The question is answered; the reply's box ends it.
                if (IsMessageBox(form) && form.Text == CallerInspector.amt(-1676009203))
                {
                    return Ok(form);
                }
                replied |= IsMessageBox(form);
                return entry != null && !replied;
            });

            Assert.Contains(seen, text => text.Contains("Activation code refused"));
        }

        [Fact]
        public void BalanceWithoutARecordOpensTheLookupWhoseSwitchOpensTheNewRecord()
        {
            string area = CallerInspector.amt(Pro);
            string shownArea = null;
            string recordId = null;
            bool switched = false;
            Guard(() => View("barButtonItemBalance").PerformClick(), form =>
            {
                LookupEntryForm lookup = form as LookupEntryForm;
                if (lookup != null && !switched)
                {
                    switched = true;
                    LookUpEdit areas = FieldOf<LookUpEdit>(lookup, "BLLSubArticle");
                    shownArea = (string)areas.EditValue;
                    // Another area loads its projects; the chosen project and the password go
                    // with the switch.
                    areas.EditValue = area;
                    FieldOf<LookUpEdit>(lookup, "BLLArticle").EditValue = area + "-2";
                    FieldOf<Control>(lookup, "txtPassword").Text = "PW61";
                    Later(lookup, () => Raise(FieldOf<SimpleButton>(lookup, "btnOK"), "OnClick"));
                }
                RecordEditForm record = form as RecordEditForm;
                if (record != null)
                {
                    recordId = (string)FieldOf<TextEdit>(record, "idEdit").EditValue;
                    return false;
                }
                // The warning that the other area's unsaved work is lost.
                return lookup != null || (IsMessageBox(form) && Ok(form));
            });

            Assert.Equal(CallerInspector.amt(Basic), shownArea);
            Assert.Equal(area + "-2", recordId);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is LookupEntryForm);
        }

        [Fact]
        public void TheLookupOpensWithNoStoredAreaAndAnotherAreaDropsTheChosenProject()
        {
            SettingsStore.SetLicenseType(string.Empty);
            var lookup = new LookupEntryForm();
            lookup.Show();
            LookUpEdit areas = FieldOf<LookUpEdit>(lookup, "BLLSubArticle");
            LookUpEdit projects = FieldOf<LookUpEdit>(lookup, "BLLArticle");
            areas.EditValue = CallerInspector.amt(Basic);
            projects.EditValue = CallerInspector.amt(Basic) + "-1";

            areas.EditValue = CallerInspector.amt(Pro);
            List<string> seen = ModalGuard.Run(() => Raise(FieldOf<SimpleButton>(lookup, "btnOK"), "OnClick"));

            // The OK asks for a project of the new area instead of switching to the old one.
            Assert.Null(projects.EditValue);
            Assert.Contains("请选择项目！", seen.Single());
        }

        [Fact]
        public void TheRecordEditLoadsItsRecordAndConfirmsItWithTheServer()
        {
            var record = new RecordEditForm("R61");
            string code = null;
            bool asked = false;
            bool replied = false;
            List<string> seen = Guard(() => record.ShowDialog(), form =>
            {
                if (form == record && !asked)
                {
                    asked = true;
                    code = (string)FieldOf<TextEdit>(record, "codeEdit").EditValue;
                    Later(record, () => Raise(FieldOf<SimpleButton>(record, "confirmButton"), "OnClick"));
                }
                if (IsMessageBox(form) && form.Text == CallerInspector.amt(-1676009203))
                {
                    return Ok(form);
                }
                replied |= IsMessageBox(form);
                return form == record && !replied;
            });

            Assert.Equal("R61", code);
            Assert.Contains(seen, text => text.Contains(CallerInspector.amt(-1676017328)));
        }

        [Fact]
        public void TheRecordEditLoadsItsRecordWhenItsListsLackItsValues()
        {
            // The product and area lists stay empty, as when they fail to load.
            var record = new RecordEditForm("R61");
            MethodInfo load = typeof(RecordEditForm).GetMethod("LoadRecord", Hidden);
            load.Invoke(record, null);

            Assert.Equal("R61", FieldOf<TextEdit>(record, "idEdit").EditValue);
            Assert.True(FieldOf<SimpleButton>(record, "viewButton").Enabled);

            // The products come; the areas still do not.
            FieldOf<LookUpEdit>(record, "productLookUp").Properties.DataSource = TradingApi.ParseDataTable(TradingApi.GetProducts().Fields[0].ToString());
            load.Invoke(record, null);

            Assert.Equal(10L, Convert.ToInt64(FieldOf<TextEdit>(record, "productFirstValueEdit").EditValue));
            Assert.Equal(CallerInspector.amt(Basic), FieldOf<LookUpEdit>(record, "categoryLookUp").EditValue);
            record.Dispose();
        }

        [Fact]
        public void TheTransferDialogOpensOnAnUnlistedRegionAndTakesAClearedTarget()
        {
            // No stored region: the current one is none of the list.
            var transfer = new TransferDialog(string.Empty);
            typeof(TransferDialog).GetMethod("OnFormLoad", Hidden).Invoke(transfer, new object[] { null, EventArgs.Empty });
            LookUpEdit target = FieldOf<LookUpEdit>(transfer, "targetRegionLookUp");
            // The stand-in's regions carry no description for the memo; the test adds the column.
            ((DataTable)target.Properties.DataSource).Columns.Add(CallerInspector.GetString(-1676014942));

            target.EditValue = CallerInspector.amt(Pro);
            // The choice is cleared without an error.
            target.EditValue = null;

            transfer.Dispose();
        }

        [Fact]
        public void TheRecordEditsViewShowsTheRecordsPageInTheHtmlViewer()
        {
            var record = new RecordEditForm("R61");
            var opened = new List<Form>();
            bool clicked = false;
            Guard(() => record.ShowDialog(), form =>
            {
                if (!opened.Contains(form))
                {
                    opened.Add(form);
                }
                if (form == record && !clicked)
                {
                    clicked = true;
                    Later(record, () => Raise(FieldOf<SimpleButton>(record, "viewButton"), "OnClick"));
                }
                return form == record && opened.Count == 1;
            });

            // The page comes without an error box; Mono's WebBrowser has no engine to show it.
            Assert.Equal(new[] { typeof(RecordEditForm), typeof(HtmlViewerForm) }, opened.Select(f => f.GetType()));
        }

        [Fact]
        public void RecordListPagesTheNoticesAndExportsThem()
        {
            string file = Path.Combine(folder, "notices");
            View("barButtonItemRecordList").PerformClick();
            RecordListForm list = (RecordListForm)main.MdiChildren.Single();
            var grid = FieldOf<DevExpress.XtraGrid.GridControl>(list, "gridControl1");
            Func<string> titles = () => string.Join(",", ((List<NotificationItem>)grid.DataSource).Select(n => n.Title));

            Assert.Equal("Notice 1,Notice 2,Notice 3", titles());
            Assert.Equal(2, FieldOf<int>(list, "pageCount"));
            list.GetType().GetMethod("NextButton_Click", Hidden).Invoke(list, new object[] { null, null });
            Assert.Equal("Notice 4,Notice 5", titles());

            bool saved = false;
            Guard(() => Raise(FieldOf<SimpleButton>(list, "btnExport"), "OnClick"), form =>
            {
                if (saved)
                {
                    return false;
                }
                saved = true;
                // Mono's save dialog: the name box and its Save button.
                List<Control> controls = form.Controls.Cast<Control>().ToList();
                controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                return true;
            });

            // The first type of the filter, and the page's rows under the grid's captions.
            string sheet = File.ReadAllText(file + ".xlsx");
            Assert.Contains("Notice 5", sheet);
            Assert.Contains("Title", sheet);
        }

        [Fact]
        public void HistoryOpensItsWindow()
        {
            var opened = new List<Form>();
            Guard(() => View("barButtonItemHistory").PerformClick(), form => { opened.Add(form); return false; });

            Assert.IsType<HistoryForm>(opened.Single());
        }

        // Tools

        [Fact]
        public void ToolsOpensItsWindowInsideTheMainWindow()
        {
            View("barButtonItemTools").PerformClick();

            Form tools = Assert.IsType<ToolsForm>(main.MdiChildren.Single());
            Assert.Equal(CallerInspector.amt(-1675986038), tools.Text);
            Assert.True(tools.Visible);
        }

        [Fact]
        public void AlertsOpensItsWindowAndThenFollowsTheTraySetting()
        {
            SettingsStore.SetMinimizeToTray(false);
            View("barButtonItemAlerts").PerformClick();

            Form alerts = Assert.IsType<AlertsForm>(main.MdiChildren.Single());
            Assert.Equal(CallerInspector.amt(-1675986562), alerts.Text);
            Assert.False(View("barButtonItemAlerts").Enabled);
        }

        // Help

        [Fact]
        public void NoticeShowsTheNoticeWithoutItsCheckBox()
        {
            bool? checkShown = null;
            Guard(() => View("barButtonItemNotice").PerformClick(), form =>
            {
                checkShown = FieldOf<CheckEdit>(form, "noticeCheck").Visible;
                return false;
            });

            Assert.False(checkShown);
        }

        [Fact]
        public void GoToWebpageHandsItsAddressToTheShell()
        {
            // The address is made of placeholders: Mono finds nothing of that name to start.
            Assert.Throws<Win32Exception>(() => View("barButtonItemGoToWebpage").PerformClick());
        }

        // Messages

        [Fact]
        public void ThePollFillsTheMessagesMenuAndMarksTheNewestUnread()
        {
            MainWindowReach.Tick(main, "timerGetLastMessage");

            Assert.True(Pump(() => MessageCaptions().Count == 2));
            Assert.Equal(new[] { "Notice 2", "Notice 1" }, MessageCaptions());
            Assert.True(((ToolStripDropDownItem)View("barSubItemMessages")).DropDownItems[0].Font.Bold);
            Assert.Equal("2", Field<LabelControl>("labelControl状态").Text);
            Assert.Equal(2, Field<int>("lastNotificationId"));
        }

        [Fact]
        public void AMessagesItemOpensItsNotice()
        {
            MainWindowReach.Tick(main, "timerGetLastMessage");
            Assert.True(Pump(() => MessageCaptions().Count == 2));
            ToolStripItem item = ((ToolStripDropDownItem)View("barSubItemMessages")).DropDownItems[1];

            var opened = new List<Form>();
            Guard(() => item.PerformClick(), form =>
            {
                if (!opened.Contains(form))
                {
                    opened.Add(form);
                }
                NotificationBrowserForm browser = form as NotificationBrowserForm;
                return browser != null && !Loaded(browser);
            });

            Assert.Equal("Notice 1", Assert.IsType<NotificationBrowserForm>(opened.Single()).Text);
            Assert.False(((ToolStripDropDownItem)View("barSubItemMessages")).DropDownItems[1].Font.Bold);
        }

        [Fact]
        public void ANewNoticePopsUpAndItsClickShowsItAfterAFreshPoll()
        {
            MainWindowReach.Tick(main, "timerGetLastMessage");
            Assert.True(Pump(() => MessageCaptions().Count == 2));
            string alert = null;
            var opened = new List<Form>();

            Guard(() =>
            {
                MainWindowReach.Tick(main, "timerGetLastMessage");
                Pump(() => opened.Count > 0);
            }, form =>
            {
                NotificationBrowserForm browser = form as NotificationBrowserForm;
                if (browser != null)
                {
                    if (!opened.Contains(form))
                    {
                        opened.Add(form);
                    }
                    return !Loaded(browser);
                }
                if (alert == null)
                {
                    alert = string.Join("|", form.Controls[0].Controls.Cast<Control>().Select(c => c.Text));
                    Later(main, () => Raise(form, "OnClick"));
                }
                return true;
            });

            Assert.Contains("Notice 3", alert);
            Assert.Equal("Notice 3", opened.Single().Text);
            // The click asked again from the start: the newest two.
            Assert.True(Pump(() => MessageCaptions().Count == 2));
        }

        [Fact]
        public void TheMessagesItemMarksTheNewestUnreadAsRead()
        {
            MainWindowReach.Tick(main, "timerGetLastMessage");
            Assert.True(Pump(() => Field<LabelControl>("labelControl状态").Text == "2"));

            View("barSubItemMessages").PerformClick();

            Assert.Equal(string.Empty, Field<LabelControl>("labelControl状态").Text);
        }

        [Fact]
        public void TheNoticeBrowserShowsItsNoticesPageAndKeepsLinksOutOfTheBrowser()
        {
            View("barButtonItemRecordList").PerformClick();
            RecordListForm list = (RecordListForm)main.MdiChildren.Single();
            var browsers = new List<NotificationBrowserForm>();

            Guard(() => list.GetType().GetMethod("GridView_DoubleClick", Hidden).Invoke(list, new object[] { null, null }), form =>
            {
                NotificationBrowserForm browser = form as NotificationBrowserForm;
                if (browser != null && !browsers.Contains(browser))
                {
                    browsers.Add(browser);
                }
                // Kept until the page has come.
                return browser != null && !Loaded(browser);
            });

            NotificationBrowserForm shown = browsers.First();
            Assert.Equal("Notice 1", shown.Text);
            Assert.Equal("<html><body><p>Notice 1</p></body></html>", FieldOf<string>(shown, "content"));
            Assert.Equal(1, ((List<NotificationItem>)FieldOf<DevExpress.XtraGrid.GridControl>(list, "gridControl1").DataSource)[0].Read);
            // After the page, navigations are cancelled: a link without a scheme goes nowhere, one
            // for the web goes to the shell (Mono has nothing here to open it with).
            MethodInfo navigating = typeof(NotificationBrowserForm).GetMethod("OnBrowserNavigating", Hidden);
            var relative = new WebBrowserNavigatingEventArgs(new Uri("notice/2", UriKind.Relative), string.Empty);
            navigating.Invoke(shown, new object[] { null, relative });
            Assert.True(relative.Cancel);
            var web = new WebBrowserNavigatingEventArgs(new Uri("http://127.0.0.1:18097/notice"), string.Empty);
            Exception started = Assert.Throws<TargetInvocationException>(() => navigating.Invoke(shown, new object[] { null, web }));
            Assert.IsType<Win32Exception>(started.InnerException);
            Assert.True(web.Cancel);
        }

        // Status bar and tray

        [Fact]
        public void TheClockTickFillsTheClocksAndTheTrafficCaptions()
        {
            MainWindowReach.Tick(main, "ComCheckTimer");

            // The date and time formats are placeholders made of digits, which print as they are.
            Assert.Equal(CallerInspector.amt(-1676015091), Field<BarStaticItem>("barStaticItemDate").Caption);
            Assert.Equal(CallerInspector.amt(-1675986070), Field<BarStaticItem>("barStaticItemTime").Caption);
            Assert.Equal(CallerInspector.amt(-1675986070), Field<BarStaticItem>("barStaticItemServerTime").Caption);
            string unit = CallerInspector.amt(-1675986109) + CallerInspector.amt(-1675987821);
            Assert.EndsWith(unit, Field<BarStaticItem>("barStaticItemUpload").Caption);
            Assert.EndsWith(unit, Field<BarStaticItem>("barStaticItemDownload").Caption);
        }

        [Fact]
        public void MarkedWorkMakesTheIndicatorsBlinkAndTheReportOneStopsWhenClicked()
        {
            MainForm.MarkDataReceived();
            MainForm.MarkDataWritten();
            MainForm.MarkError();
            MainWindowReach.Tick(main, "blinkTimer");
            var report = Field<BlinkIndicator>("blinkIndicatorReport");
            var green = Field<BlinkIndicator>("blinkIndicatorGreen");
            var red = Field<BlinkIndicator>("blinkIndicatorRed");

            Assert.True(green.Blinking && red.Blinking && report.Blinking && report.Toggled);
            // Each mark starts one blink.
            green.Blinking = false;
            MainWindowReach.Tick(main, "blinkTimer");
            Assert.False(green.Blinking);

            // Today's report file does not exist: nothing is opened.
            Raise(report, "OnClick");
            Assert.False(report.Blinking || report.Toggled);
        }

        [Fact]
        public void AnIndicatorPaintedBeforeItsTickBlinksAndItsClickEventRuns()
        {
            var green = Field<BlinkIndicator>("blinkIndicatorGreen");
            Func<int> centre = () =>
            {
                using (var bitmap = new Bitmap(green.Width, green.Height))
                {
                    green.DrawToBitmap(bitmap, new Rectangle(Point.Empty, green.Size));
                    return bitmap.GetPixel(green.Width / 2, green.Height / 2).ToArgb();
                }
            };
            // The light's own timer, too, ticks here only when the test raises it.
            var timer = FieldOf<System.Windows.Forms.Timer>(green, "timerBlink");
            timer.Enabled = false;
            MainForm.MarkDataReceived();
            MainWindowReach.Tick(main, "blinkTimer");

            // A repaint comes before the light's own tick.
            Assert.Equal(green.InactiveColor.ToArgb(), centre());
            typeof(System.Windows.Forms.Timer).GetMethod("OnTick", Hidden).Invoke(timer, new object[] { EventArgs.Empty });
            Assert.Equal(green.ActiveColor.ToArgb(), centre());

            bool clicked = false;
            green.Click += (sender, e) => clicked = true;
            Raise(green, "OnClick");
            Assert.True(clicked);
        }

        [Fact]
        public void TheTrayMenuHidesTheWindowAndItsOwnWindowsAndTheTrayDoubleClickShowsIt()
        {
            View("barButtonItemTools").PerformClick();
            Form tools = main.MdiChildren.Single();
            var other = new Form();
            other.Show();
            Call("notifyIcon1_MouseClick", null, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            ContextMenuStrip menu = FieldOf<ContextMenuStrip>(Field<PopupMenu>("popupMenu1"), "menu");
            object hide = Field<object>("barButtonItem隐藏");
            object show = Field<object>("barButtonItem显示");

            Assert.True(menu.Visible);
            Assert.False(menu.Items.Cast<ToolStripItem>().Single(i => i.Tag == show).Enabled);
            menu.Items.Cast<ToolStripItem>().Single(i => i.Tag == hide).PerformClick();
            Assert.False(main.Visible);
            Assert.False(SettingsStore.GetRememberLogin());
            // Only the program's own windows are closed.
            Assert.True(tools.IsDisposed);
            Assert.True(other.Visible);
            other.Dispose();

            Call("notifyIcon1_DoubleClick", null, EventArgs.Empty);
            Assert.True(main.Visible);
            Assert.True(SettingsStore.GetRememberLogin());
        }

        [Fact]
        public void TheSecondStartsMessageShowsTheWindow()
        {
            main.Hide();
            var message = new object[] { Message.Create(main.Handle, AppInfo.ShowWindowMessage, IntPtr.Zero, IntPtr.Zero) };

            Call("WndProc", message);

            Assert.True(main.Visible);
        }

        [Fact]
        public void AfterTheSignInTheMenusAndTheirTiersAreSetAndTheCaptionFilled()
        {
            Call("EnableMenus", false);

            List<string> seen = ModalGuard.Run(() => Call("InternalRefreshOnLineStatus"));

            Assert.Empty(seen);
            // The caption's template is a placeholder with no place for the values.
            Assert.Equal(CallerInspector.amt(-1675987316), Field<BarStaticItem>("barStaticItem买卖状态").Caption);
            Assert.True(View("barButtonItemLogout").Enabled && View("barSubItemAccount").Enabled);
            Assert.True(View("barButtonItemTools").Enabled);
            Assert.False(View("barButtonItemCacheRebuild").Enabled);
        }

        [Fact]
        public void AnExpiredLicenceIsToldAndThenTheBalanceFlowOpens()
        {
            SettingsStore.SetLicenseKey("account61");
            SettingsStore.SetExpiryDate(DateTime.Today.AddDays(-1));
            var opened = new List<Form>();

            List<string> seen = Guard(() => Call("InternalRefreshOnLineStatus"), form => { opened.Add(form); return false; });

            Assert.Contains(CallerInspector.amt(-1675987699) + "account61" + CallerInspector.amt(-1675987480), seen[0]);
            Assert.IsType<LookupEntryForm>(opened[1]);
        }

        // Session reset

        [Fact]
        public void ANotLoggedInReplyToAnItemResetsTheSessionAndShowsTheLogin()
        {
            View("barButtonItemTools").PerformClick();
            Form tools = main.MdiChildren.Single();
            var other = new Form();
            other.Show();
            var opened = new List<Form>();

            using (new Answering(ResultCode.NotLoggedIn))
            {
                Guard(() => View("barButtonItemBalance").PerformClick(), form => { opened.Add(form); return false; });
            }

            Assert.Equal(AppMode.NotLoggedIn, SettingsStore.GetCurrentMode());
            Assert.False(SettingsStore.GetIsActive());
            Assert.True(tools.IsDisposed);
            Assert.True(other.IsDisposed);
            Assert.IsType<LoginForm>(opened.Single());
            Assert.False(Field<bool>("RefreshFlag"));
        }

        [Fact]
        public void AKickedOutReplyInTheQueueResetsTheSessionOnTheWindowsThread()
        {
            var opened = new List<Form>();

            using (new Answering(ResultCode.KickedOut))
            {
                Guard(() =>
                {
                    TradingApi.CallWithCallback("SYM61", (function, parameter, state, response) => { });
                    Pump(() => opened.Count > 0);
                }, form => { opened.Add(form); return false; });
            }

            Assert.Equal(AppMode.KickedOut, SettingsStore.GetCurrentMode());
            Assert.IsType<LoginForm>(opened.Single());
        }

        [Fact]
        public void OnlyOneSessionResetRunsAtATime()
        {
            var opened = new List<Form>();
            SettingsStore.SetCurrentMode(AppMode.NotLoggedIn);

            Guard(() =>
            {
                // From another thread the first reset waits for the window's thread; the second
                // finds it pending and returns.
                var resets = new Thread(() =>
                {
                    MainForm.ResetSession();
                    SettingsStore.SetIsActive(true);
                    MainForm.ResetSession();
                });
                resets.Start();
                resets.Join();
                Pump(() => !Field<bool>("RefreshFlag"));
            }, form => { opened.Add(form); return false; });

            Assert.IsType<LoginForm>(opened.Single());
            Assert.True(SettingsStore.GetIsActive());
        }

        // Rules

        [Fact]
        public void FormatSizeScalesAtMostTwiceAndOnlyAboveTheFactor()
        {
            Func<double, string> size = value => (string)Call("FormatSize", value, "B", 1024);
            Func<double, string, int, string> expected = (value, prefix, format) =>
                value.ToString(CallerInspector.amt(format)) + CallerInspector.amt(-1675991907) + prefix + "B" + CallerInspector.amt(-1675987821);

            Assert.Equal(expected(1024d, string.Empty, -1675991881), size(1024d));
            Assert.Equal(expected(1500d / 1024, CallerInspector.amt(-1675987837), -1675991880), size(1500d));
            Assert.Equal(expected(150000d / 1024, CallerInspector.amt(-1675987837), -1675991935), size(150000d));
            // After one division a value can still be over a thousand.
            Assert.Equal(expected(1048000d / 1024, CallerInspector.amt(-1675987837), -1675991881), size(1048000d));
            Assert.Equal(expected(3000000d / 1024 / 1024, CallerInspector.amt(-1675987813), -1675991880), size(3000000d));
            Assert.Equal(expected(5e12 / 1024 / 1024, CallerInspector.amt(-1675987813), -1675991881), size(5e12));
        }

        [Fact]
        public void AFailedOrEmptyPollEndsWithoutTouchingTheMessages()
        {
            typeof(MainForm).GetField("pollInFlight", Hidden).SetValue(main, true);
            main.OnNotificationsReceived(null, null, null, new LoginResponse { Status = ResultCode.Exception, Message = "poll61 failed" });

            Assert.False(Field<bool>("pollInFlight"));
            Assert.Contains(CallerInspector.amt(-1675986659) + "poll61 failed", MainWindowReach.LogText());

            typeof(MainForm).GetField("pollInFlight", Hidden).SetValue(main, true);
            main.OnNotificationsReceived(null, null, null, new LoginResponse { Status = ResultCode.Success, Fields = new[] { "[]" } });

            Assert.False(Field<bool>("pollInFlight"));
            Assert.Empty(MessageCaptions());
            Assert.Equal(0, Field<int>("lastNotificationId"));
        }

        [Fact]
        public void TheChangePasswordMismatchIsRefusedBeforeAnyCall()
        {
            var change = new ChangePasswordForm();
            FieldOf<Control>(change, "newPwd").Text = "new61";
            FieldOf<Control>(change, "newPwd2").Text = "other61";

            List<string> seen;
            using (Answering server = new Answering(ResultCode.Exception))
            {
                seen = ModalGuard.Run(() => Raise(FieldOf<SimpleButton>(change, "okButton"), "OnClick"));
                Assert.Equal(0, server.Requests);
            }

            Assert.Contains("输入二次密码不一致。", seen.Single());
            change.Dispose();
        }

        /// <summary>
        /// While it lives, every request the client makes to the stand-in's address goes instead to
        /// a listener of the test's own that answers each call with the given status, as a server
        /// does whose session has ended.
        /// </summary>
        private sealed class Answering : IDisposable, IWebRequestCreate
        {
            private static readonly Answering Creator = Register();
            private static Uri target;
            private readonly HttpListener listener = new HttpListener();
            private int requests;

            public Answering(ResultCode status)
            {
                var free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                int port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                string address = "http://127.0.0.1:" + port + "/";
                listener.Prefixes.Add(address);
                listener.Start();
                string reply = "{\"Status\":" + (int)status + ",\"Message\":\"\",\"Fields\":[]}";
                new Thread(() => Serve(reply)) { IsBackground = true }.Start();
                target = new Uri(address);
            }

            private Answering()
            {
            }

            public int Requests
            {
                get { return requests; }
            }

            private static Answering Register()
            {
                var creator = new Answering();
                WebRequest.RegisterPrefix(CallerInspector.amt(-1676000541), creator);
                return creator;
            }

            public WebRequest Create(Uri uri)
            {
                return WebRequest.CreateHttp(target == null ? uri : new Uri(target, uri.PathAndQuery));
            }

            private void Serve(string reply)
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        Interlocked.Increment(ref requests);
                        // A batch is answered with one reply for its first call.
                        bool batch = context.Request.Url.AbsolutePath == "/" + CallerInspector.amt(-1676000952);
                        byte[] body = Encoding.UTF8.GetBytes(batch ? "[" + reply + "]" : reply);
                        context.Response.ContentLength64 = body.Length;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }

            public void Dispose()
            {
                target = null;
                listener.Close();
                GC.KeepAlive(Creator);
            }
        }
    }
}
