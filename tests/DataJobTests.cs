using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using WelreTro.Utils;
using Xunit;

namespace WelreTro.Tests
{
    /// <summary>
    /// The data jobs behind the sign-in, each begun behind the licence gates by the test's own
    /// calls and run as the main window joins it, up to where a placeholder stops it: every local
    /// database opens through a connection string made of placeholder text (-1676011245), which
    /// the SQLite library refuses. Then the rules these jobs rest on.
    /// </summary>
    [Collection("Server")]
    public class DataJobTests : IDisposable
    {
        private const int Basic = -1675999878;
        private const int Pro = -1675999927;
        private const int Enterprise = -1675999934;
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        private readonly string folder;
        private readonly string previousLogPath;
        private readonly MainForm main;

        public DataJobTests()
        {
            folder = Path.Combine(Path.GetTempPath(), "datajobs" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            previousLogPath = Log.LogPath;
            // As the start does: the log goes to the install folder, and the jobs' error paths
            // mark the main window.
            SettingsStore.SetInstallFolder(folder + Path.DirectorySeparatorChar);
            Log.LogPath = SettingsStore.GetInstallFolder();
            main = new MainForm();
            // A fresh start has no connection counted; an open that failed after another test's
            // main window was gone may have left one.
            typeof(DatabaseManager).GetField("_openConnectionCount", Hidden).SetValue(null, 0);
            ((ManualResetEvent)Field(typeof(DatabaseManager), "_noConnectionOpen")).Set();
            // Its timers tick here only when a test raises them.
            foreach (FieldInfo field in typeof(MainForm).GetFields(Hidden).Where(f => f.FieldType == typeof(System.Windows.Forms.Timer)))
            {
                ((System.Windows.Forms.Timer)field.GetValue(main)).Enabled = false;
            }
        }

        public void Dispose()
        {
            SettingsStore.SetIsActive(false);
            SettingsStore.SetCurrentMode(AppMode.NotExistedYet);
            SettingsStore.SetLicenseType(string.Empty);
            SettingsStore.SetExpiryDate(DateTime.MinValue);
            SettingsStore.SetRetryCount(10);
            SettingsStore.SetMinimizeToTray(false);
            LicenseHelper.Valid = false;
            main.Dispose();
            MainForm.SetInstance(null);
            Log.LogPath = previousLogPath;
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The state the sign-in would give: a tier, an expiry to come and one database of each kind.
        /// </summary>
        private static void Behind(int tier)
        {
            SettingsStore.SetLicenseType(CallerInspector.amt(tier));
            SettingsStore.SetExpiryDate(DateTime.Today.AddDays(30));
            SettingsStore.SetRetryCount(1);
        }

        /// <summary>
        /// The connection string that a refused open logs, for a kind and its id as the file name
        /// takes them.
        /// </summary>
        private static string Opened(ConnectionKind kind, long id, bool suffix)
        {
            return CallerInspector.amt(-1676011245) + SettingsStore.GetInstallFolder() + kind
                + (kind == ConnectionKind.D ? string.Empty : id.ToString(CallerInspector.amt(-1676012423)))
                + CallerInspector.amt(-1676011104) + (suffix ? CallerInspector.amt(-1676011075) : string.Empty);
        }

        private int OpensTried()
        {
            string marker = CallerInspector.amt(-1676011134) + CallerInspector.amt(-1676011245);
            string text = MainWindowReach.LogText();
            int count = 0;
            for (int at = text.IndexOf(marker, StringComparison.Ordinal); at >= 0; at = text.IndexOf(marker, at + 1, StringComparison.Ordinal))
            {
                count++;
            }
            return count;
        }

        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            return condition();
        }

        private static object Field(Type type, string name, object target = null)
        {
            return type.GetField(name, Hidden).GetValue(target);
        }

        [Fact]
        public void QuoteLoadingTakesTheFeedThroughTheBatchAndStopsAtTheDatabaseOpen()
        {
            Behind(Basic);
            SettingsStore.SetCurrentMode(AppMode.LoggedIn);
            SettingsStore.SetIsActive(true);

            MainWindowReach.Tick(main, "quoteSyncTimer");

            // DoSaveKData took the reply: the cursor the stand-in sent back is where the next load
            // starts. The data connection is then refused, and the load is free to run again.
            Assert.True(WaitFor(() => MainWindowReach.LogText().Contains(Opened(ConnectionKind.D, 1, false))), MainWindowReach.LogText());
            Assert.True(WaitFor(() => !(bool)Field(typeof(KDataStore), "_WorkFlag")));
            Assert.Equal("SYM3", Field(typeof(KDataStore), "_LastBeginEncryptedSymbol"));
            Assert.Equal(-1L, KDataStore.GetCurrentId());
            Assert.DoesNotContain("Failed to load prices", MainWindowReach.LogText());
        }

        [Fact]
        public void TheSchemaUpgradeAfterTheSignInReportsEachDatabaseItCannotOpen()
        {
            Behind(Enterprise);

            // What the sign-in does next: the upgrade decides whether the data jobs run.
            SettingsStore.SetIsActive(DatabaseManager.UpgradeDatabases());

            // D, M and T each stop at the open (made without the optional suffix); the list goes
            // to ReportService, whose requests the stand-in accepts.
            string log = MainWindowReach.LogText();
            Assert.Contains(Opened(ConnectionKind.D, 1, false), log);
            Assert.Contains(Opened(ConnectionKind.M, 1, false), log);
            Assert.Contains(Opened(ConnectionKind.T, 1, false), log);
            Assert.True(SettingsStore.GetIsActive(), log);
        }

        [Fact]
        public void RegistryCleanupDropsVanishedInstallsAndStopsAtTheSetupResourceOfAStaleOne()
        {
            string root = CallerInspector.amt(-1676011438);
            string gone = Path.Combine(folder, "gone");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(root + "\\gone"))
            {
                key.SetValue(CallerInspector.amt(-1676011506), gone);
                key.SetValue(CallerInspector.amt(-1676011493), 32, RegistryValueKind.DWord);
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(root + "\\stale"))
            {
                key.SetValue(CallerInspector.amt(-1676011506), folder);
                key.SetValue(CallerInspector.amt(-1676011493), 64, RegistryValueKind.DWord);
                key.SetValue(CallerInspector.amt(-1676011500), 0, RegistryValueKind.DWord);
            }
            try
            {
                DatabaseManager.CleanupRegistryEntries();

                using (RegistryKey installs = Registry.CurrentUser.OpenSubKey(root))
                {
                    // The 32-bit pass drops the install whose folder is gone. The 64-bit pass finds
                    // the other behind the stand-in's data version and stops at extracting the
                    // setup, whose resource name is a placeholder; its version stays.
                    Assert.Equal(new[] { "stale" }, installs.GetSubKeyNames());
                    Assert.Equal(0, installs.OpenSubKey("stale").GetValue(CallerInspector.amt(-1676011500)));
                }
                Assert.Contains(CallerInspector.amt(-1676009626), MainWindowReach.LogText());
                Assert.Contains(CallerInspector.amt(-1676011294) + 64 + CallerInspector.amt(-1676011320), MainWindowReach.LogText());
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(root);
            }
        }

        [Fact]
        public void RebuildSymbolsFromTheToolsMenuStopsAtTheDatabaseOpenAndSaysItIsDone()
        {
            Behind(Basic);
            SettingsStore.SetCurrentMode(AppMode.LoggedIn);
            SettingsStore.SetIsActive(true);
            // The sign-in enables the menus.
            typeof(MainForm).GetMethod("EnableMenus", Hidden).Invoke(main, new object[] { true });
            object rebuild = Field(typeof(MainForm), "barButtonItemRebuildSymbols", main);
            ToolStripItem item = main.Controls.OfType<MenuStrip>().SelectMany(m => MainWindowReach.Items(m.Items)).Single(i => i.Tag == rebuild);

            List<string> seen = ModalGuard.Run(() => item.PerformClick());

            Assert.Contains(Opened(ConnectionKind.D, 1, true), MainWindowReach.LogText());
            Assert.Single(seen);
            Assert.Contains(CallerInspector.amt(-1675986527), seen[0]);
        }

        [Fact]
        public void TheScheduledCacheRebuildRunsHiddenFromTheClockAndStopsAtTheSymbolList()
        {
            Behind(Pro);
            SettingsStore.SetMonthlyReport(true);
            SettingsStore.SetQuietHours(true);
            SettingsStore.SetWeekStartDay(DateTime.Now.DayOfWeek);
            SettingsStore.SetDateFormat(DateTime.Now.ToString(CallerInspector.amt(-1675986085)));
            try
            {
                List<string> seen = ModalGuard.Run(() => MainWindowReach.Tick(main, "ComCheckTimer"));

                // The worker stops the data jobs, finds no symbol list (its database does not
                // open), and starts the jobs again.
                Assert.True(WaitFor(() => SettingsStore.GetIsActive()), MainWindowReach.LogText());
                Assert.Single(seen);
                Assert.Contains(Opened(ConnectionKind.D, 1, true), MainWindowReach.LogText());
                Assert.Contains("An error has occurred during the optimization process", MainWindowReach.LogText());
            }
            finally
            {
                SettingsStore.SetMonthlyReport(false);
                SettingsStore.SetQuietHours(false);
            }
        }

        [Fact]
        public void TheMetastockExportMakesItsGroupAndItsSyncStopsAtTheDatabaseOpen()
        {
            Behind(Basic);
            LicenseHelper.Valid = true;
            SettingsStore.SetBackupFolder(Path.Combine(folder, "backup") + Path.DirectorySeparatorChar);
            SettingsStore.SetMinimizeToTray(true);
            SettingsStore.SetCurrentMode(AppMode.LoggedIn);
            SettingsStore.SetIsActive(true);

            MainWindowReach.Tick(main, "quoteSyncTimer");

            Assert.True(MetastockCache.IsInitialized());
            Assert.True(Directory.Exists(MetastockCache.GetDailyFolder()));
            Assert.Null(MetastockCache.GetMinuteGroup());
            Assert.Null(MetastockCache.GetTickGroup());
            Assert.True(WaitFor(() => !MetastockCache.IsSyncing()));
            Assert.Contains(Opened(ConnectionKind.D, 1, true), MainWindowReach.LogText());
            Assert.Contains(CallerInspector.amt(-1675982562), MainWindowReach.LogText());
        }

        [Fact]
        public void AConnectionIsCountedUntilItsCloseAndAFailedOpenGivesItsCountBack()
        {
            Behind(Basic);
            // Opens refused at the connection string give back the count they took, however many
            // run at once.
            Parallel.For(0, 16, i => Assert.Null(DatabaseManager.OpenConnectionWithOptions(ConnectionKind.D, 1, true)));
            Thread idle = new Thread(DatabaseManager.WaitForIdle);
            idle.Start();
            Assert.True(idle.Join(2000));

            // No open succeeds past the placeholder, so the count is taken here as the open takes
            // it before opening.
            FieldInfo counter = typeof(DatabaseManager).GetField("_openConnectionCount", Hidden);
            counter.SetValue(null, 1);
            ((ManualResetEvent)Field(typeof(DatabaseManager), "_noConnectionOpen")).Reset();
            SQLiteConnection connection = new SQLiteConnection("Data Source=:memory:");
            connection.Open();

            idle = new Thread(DatabaseManager.WaitForIdle);
            idle.Start();
            Assert.False(idle.Join(300));
            DatabaseManager.CloseConnection(ref connection);
            Assert.True(idle.Join(2000));
            // The caller's variable is cleared, so a second close gives nothing back.
            Assert.Null(connection);
            DatabaseManager.CloseConnection(ref connection);
            Assert.Equal(0, counter.GetValue(null));
        }

        [Fact]
        public void ARefusedOpenIsLoggedToTheFileThatTheBlinkingReportIndicatorOpens()
        {
            Behind(Basic);
            Assert.Null(DatabaseManager.OpenConnectionWithOptions(ConnectionKind.D, 1, true));
            MainWindowReach.Tick(main, "blinkTimer");
            BlinkIndicator report = (BlinkIndicator)Field(typeof(MainForm), "blinkIndicatorReport", main);

            Assert.True(report.Blinking);
            Assert.Contains(Opened(ConnectionKind.D, 1, true), MainWindowReach.LogText());
            // The click hands the log to the shell; Mono starts the file itself, which is no program.
            Exception started = Assert.Throws<TargetInvocationException>(() =>
                typeof(BlinkIndicator).GetMethod("OnClick", Hidden).Invoke(report, new object[] { EventArgs.Empty }));
            Assert.IsType<Win32Exception>(started.InnerException);
        }

        [Fact]
        public void EachDatabaseKindOpensOnlyWithItsTierAndAnIdFromOneToTheCount()
        {
            Behind(Basic);
            SettingsStore.SetRetryCount(2);
            Assert.Null(DatabaseManager.OpenConnectionWithOptions(ConnectionKind.D, 2, true));
            Assert.Equal(1, OpensTried());
            // Refused before the open: a tier not held, an id out of 1..count.
            Assert.Null(DatabaseManager.OpenConnectionWithOptions(ConnectionKind.M, 1, true));
            Assert.Null(DatabaseManager.OpenConnectionWithOptions(ConnectionKind.T, 1, true));
            Assert.Null(DatabaseManager.OpenConnectionWithOptions(ConnectionKind.D, 0, true));
            Assert.Null(DatabaseManager.OpenConnectionWithOptions(ConnectionKind.D, 3, true));
            Assert.Equal(1, OpensTried());

            SettingsStore.SetLicenseType(CallerInspector.amt(Pro));
            Assert.Null(DatabaseManager.OpenConnectionWithOptions(ConnectionKind.M, 2, true));
            Assert.Null(DatabaseManager.OpenConnectionWithOptions(ConnectionKind.T, 2, true));
            Assert.Equal(2, OpensTried());
            SettingsStore.SetLicenseType(CallerInspector.amt(Enterprise));
            Assert.Null(DatabaseManager.OpenConnectionWithOptions(ConnectionKind.T, 2, true));
            Assert.Equal(3, OpensTried());
            // An expired licence holds no tier.
            SettingsStore.SetExpiryDate(DateTime.Today.AddDays(-1));
            Assert.Null(DatabaseManager.OpenConnectionWithOptions(ConnectionKind.D, 1, true));
            Assert.Equal(3, OpensTried());

            // D has one file whatever the id; M and T have one per id.
            string log = MainWindowReach.LogText();
            Assert.Contains(Opened(ConnectionKind.D, 2, true), log);
            Assert.Contains(Opened(ConnectionKind.M, 2, true), log);
            Assert.Contains(Opened(ConnectionKind.T, 2, true), log);
        }

        [Fact]
        public void TheEncryptedSymbolIsTheSaltedSymbolsMd5RenderedBytePerByte()
        {
            byte[] md5 = MD5.Create().ComputeHash(Encoding.Default.GetBytes(CallerInspector.amt(-1675992588) + "VNM" + CallerInspector.amt(-1675992635)));

            Assert.Equal(string.Concat(md5.Select(b => b.ToString(CallerInspector.amt(-1675992609)))), DatabaseManager.ComputeMd5Hash("VNM"));
            Assert.Equal(DatabaseManager.ComputeMd5Hash("VNM"), DatabaseManager.ComputeMd5Hash("VNM"));
            Assert.NotEqual(DatabaseManager.ComputeMd5Hash("VNM"), DatabaseManager.ComputeMd5Hash("VNM "));
        }

        [Fact]
        public void SymbolsAreOrderedOrdinallyAndFoundByTheirTrimmedText()
        {
            List<SymbolInfo> list = new[] { " b ", "a", "B", "AA", "Ab" }.Select(s => new SymbolInfo { Symbol = s }).ToList();
            list.Sort(SymbolInfo.CompareSymbols);
            Assert.Equal(new[] { "AA", "Ab", "B", "a", "b" }, list.Select(s => s.Symbol));

            DatabaseManager.SetSymbolCache(list);
            try
            {
                foreach (SymbolInfo symbol in list)
                {
                    Assert.Same(symbol, DatabaseManager.FindSymbol(symbol.Symbol));
                }
                Assert.Null(DatabaseManager.FindSymbol("A"));
                Assert.Null(DatabaseManager.FindSymbol(" b "));
                // A listed symbol gives its own encrypted form; any other text the hash of itself.
                Assert.Same(list[4].EncryptedSymbol, DatabaseManager.GetEncryptedSymbol("b"));
                Assert.Equal(DatabaseManager.ComputeMd5Hash("b"), list[4].EncryptedSymbol);
                Assert.Equal(DatabaseManager.ComputeMd5Hash(" b "), DatabaseManager.GetEncryptedSymbol(" b "));
            }
            finally
            {
                DatabaseManager.SetSymbolCache(null);
            }
        }

        [Fact]
        public void TheMetastockSyncPutsEachChangeInTheGroupsTheSettingsAndTheChangeCallFor()
        {
            Behind(Enterprise);
            LicenseHelper.Valid = true;
            SettingsStore.SetBackupFolder(Path.Combine(folder, "backup") + Path.DirectorySeparatorChar);
            SettingsStore.SetMinimizeToTray(true);
            SettingsStore.SetShowProReminder(true);
            SettingsStore.SetAllowEnterpriseFeatures(true);
            SettingsStore.SetIsActive(true);
            try
            {
                MetastockCache.Initialize();
                // Daily always; one-minute with the reminder setting; ticks with the enterprise one.
                var groups = new[] { MetastockCache.GetDailyGroup(), MetastockCache.GetMinuteGroup(), MetastockCache.GetTickGroup() };
                Assert.DoesNotContain(null, groups);

                // A minute close puts a change in the one-minute group; a volume of a symbol with
                // bit 0 set in the tick group.
                Apply("AAA", 10, 100, 1);
                Apply("BBB", 0, 100, 1);
                Apply("CCC", 10, 100, 0);
                Assert.Equal(new[] { "AAA|AAA|AAA", "BBB||BBB", "CCC|CCC|" },
                    new[] { "AAA", "BBB", "CCC" }.Select(s => string.Join("|", groups.Select(g => g[s] == null ? "" : g[s].Symbol))));

                // Each group reads its records from its own kind of database: D, M and T.
                string log = MainWindowReach.LogText();
                Assert.Contains(Opened(ConnectionKind.D, 1, true), log);
                Assert.Contains(Opened(ConnectionKind.M, 1, true), log);
                Assert.Contains(Opened(ConnectionKind.T, 1, true), log);
            }
            finally
            {
                SettingsStore.SetShowProReminder(false);
            }
        }

        private static void Apply(string symbol, double close, long volume, long bitFlag)
        {
            MetastockCache.ApplySymbolChangeWithRetry(new QuoteUpdate { Symbol = symbol, MClosePx = close, TotalVolume = volume },
                new SymbolInfo { Symbol = symbol, Name = symbol + " name", BitFlag = bitFlag, CID = 1 }, false);
        }

        [Fact]
        public void AFailedReplyToAHistoryRequestGivesItsSymbolBack()
        {
            Behind(Enterprise);
            SettingsStore.SetIsActive(true);
            LoginResponse failed = new LoginResponse { Status = ResultCode.Exception };
            List<string> kept = new List<string>();
            // A quote that asks for history leaves its symbol claimed for the reply's handler; a
            // reply that failed (as a batch that cannot reach the server does) must give it back.
            // Each store's claim list and that handler:
            foreach (Tuple<Type, string, string> store in new[]
            {
                Tuple.Create(typeof(BarStore), "_SymbolsInProgress", "_UpdateLatestMarketItemHandler"),
                Tuple.Create(typeof(QuoteCache), "m_downloadingStockList", "SaveHistoryKLine"),
                Tuple.Create(typeof(QuoteStore), "SymbolsInProgress", "UpdateEODThreadProc"),
            })
            {
                SortedList<string, int> claimed = (SortedList<string, int>)Field(store.Item1, store.Item2);
                claimed.Add("VNM", 1);
                // The request's parameter in the layout the handler reads (its separator is a
                // placeholder in the request): symbol, time of the base record, start time.
                store.Item1.GetMethod(store.Item3, Hidden).Invoke(null, new object[] { string.Empty, "VNM;100;160", null, failed });
                if (claimed.Remove("VNM"))
                {
                    kept.Add(store.Item3);
                }
            }
            Assert.Empty(kept);
        }

        [Fact]
        public void TheQueueSendsWhatWaitsInBatchesOfTheBatchSize()
        {
            // With 0 or less, each call goes alone.
            Assert.Equal(new[] { 2, 2, 1 }, Batches(2, 5));
            Assert.Equal(new[] { 1, 1, 1 }, Batches(0, 3));
        }

        /// <summary>
        /// Queues the calls while the poll thread is busy with a first one, and groups their
        /// replies by the deadline that the request of their batch set.
        /// </summary>
        private static int[] Batches(int size, int calls)
        {
            var deadlines = new List<DateTime>();
            var done = new CountdownEvent(calls);
            TradingApi.ResultCallback record = (function, parameter, state, response) =>
            {
                Assert.Equal(ResultCode.OK, response.Status);
                deadlines.Add(TradingApi.GetDeadline());
                done.Signal();
            };
            TradingApi.SetBatchSize(size);
            TradingApi.SetRunning(true);
            try
            {
                TradingApi.CallWithCallback("FIRST", (function, parameter, state, response) =>
                {
                    for (int i = 0; i < calls; i++)
                    {
                        TradingApi.CallWithCallback("S" + i, record);
                    }
                });
                Assert.True(done.Wait(10000));
            }
            finally
            {
                TradingApi.SetRunning(false);
                TradingApi.SetBatchSize(200);
            }
            return deadlines.GroupBy(d => d).Select(g => g.Count()).ToArray();
        }
    }
}
