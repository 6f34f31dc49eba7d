using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WelreTro.Data;
using WelreTro.Metastock.Format;
using WelreTro.Utils;

public static class MetastockCache
{
    private static string dailyFolder = string.Empty;
    private static string minuteFolder = string.Empty;
    private static string tickFolder = string.Empty;
    private static bool completed = false;

    private static long lastChangeId = -1;

    private static bool lUpdating = false;
    private static bool lQuiting = false;

    private static Group minuteGroup = null;
    private static Group tickGroup = null;
    private static Group dailyGroup = null;
    private static object lockObj = new object();

    public static void ResetState()
    {
        lastChangeId = -1;
        completed = false;
    }

    public static string GetDailyFolder()
    {
        return dailyFolder;
    }

    public static string GetMinuteFolder()
    {
        return minuteFolder;
    }

    public static string GetTickFolder()
    {
        return tickFolder;
    }

    public static bool IsInitialized()
    {
        return completed;
    }

    public static void Initialize()
    {
        if (!SettingsStore.HasBasicLicense() || !SettingsStore.GetMinimizeToTray())
            return;

        minuteGroup = null;
        dailyGroup = null;
        tickGroup = null;
        lastChangeId = -1;

        if (String.IsNullOrEmpty(SettingsStore.GetBackupFolder()))
        {
            SettingsStore.SetBackupFolder(AppInfo.GetLocalAppDataFolder().Name);
        }

        while (true)
        {
            try
            {
                Directory.CreateDirectory(SettingsStore.GetBackupFolder());
                break;
            }
            catch
            {
                BaseForm.ShowLocalizedMessage(CallerInspector.amt(-1675973831) + SettingsStore.GetBackupFolder() + CallerInspector.amt(-1675983618), CallerInspector.amt(-1675973745) + SettingsStore.GetBackupFolder() + CallerInspector.amt(-1675983727));
                FolderBrowserDialog lDialog = new FolderBrowserDialog();
                lDialog.ShowNewFolderButton = true;
                lDialog.SelectedPath = dailyFolder;

                if (lDialog.ShowDialog() == DialogResult.OK)
                {
                    string lPath = lDialog.SelectedPath;
                    if (!lPath.EndsWith(CallerInspector.amt(-1675999920)))
                    {
                        lPath += CallerInspector.amt(-1675999920);
                    }
                    SettingsStore.SetBackupFolder(lPath);
                }
                else
                {
                    return;
                }

                MainForm.MarkError();
            }
        }

        dailyFolder = SettingsStore.GetBackupFolder() + CallerInspector.amt(-1675998639);
        Directory.CreateDirectory(dailyFolder);

        minuteFolder = SettingsStore.GetBackupFolder() + CallerInspector.amt(-1675982015);
        if (SettingsStore.GetShowProReminder())
        {
            Directory.CreateDirectory(minuteFolder);
        }

        tickFolder = SettingsStore.GetBackupFolder() + CallerInspector.amt(-1675981985);
        if (SettingsStore.GetAllowEnterpriseFeatures())
        {
            Directory.CreateDirectory(tickFolder);
        }

        try
        {
            dailyGroup = new WelreTro.Metastock.Format.Group(dailyFolder);
            if (SettingsStore.GetShowProReminder())
            {
                minuteGroup = new WelreTro.Metastock.Format.Group(minuteFolder);
            }
            else
            {
                minuteGroup = null;
            }
            if (SettingsStore.GetAllowEnterpriseFeatures())
            {
                tickGroup = new WelreTro.Metastock.Format.Group(tickFolder);
            }
            else
            {
                tickGroup = null;
            }
            completed = true;
        }
        catch (Exception exception)
        {
            SettingsStore.SetMinimizeToTray(false);
            string lError = String.Format(LocalizeHelper.GetText(CallerInspector.amt(-1675982037), CallerInspector.amt(-1675982300)), dailyFolder, exception.Message, exception.GetType(), exception.StackTrace);
            BaseForm.ShowMessageSafe(lError);
            Log.Write(lError);
            MainForm.MarkError();
        }
    }

    public static bool IsSyncing()
    {
        return lUpdating;
    }

    public static bool IsStopped()
    {
        return lQuiting;
    }

    public static void SetStopped(bool pValue)
    {
        lQuiting = pValue;
    }

    public static Group GetMinuteGroup()
    {
        return minuteGroup;
    }

    public static Group GetTickGroup()
    {
        return tickGroup;
    }

    public static Group GetDailyGroup()
    {
        return dailyGroup;
    }

    private static Ticker CreateDailyTicker(string pCode)
    {
        Ticker lTicker = new Ticker();
        lTicker.Symbol = pCode;
        lTicker.Name = pCode;
        lTicker.FieldBitset = 127;
        lTicker.Flag = '*';
        lTicker.Periodicity = Periodicity.Daily;

        return lTicker;
    }

    private static Ticker CreateMinuteTicker(string pCode)
    {
        Ticker lTicker = new Ticker();
        lTicker.Symbol = pCode;
        lTicker.Name = pCode;
        lTicker.FieldBitset = 191;
        lTicker.Flag = '*';
        lTicker.Periodicity = Periodicity.Intraday;
        lTicker.TimeFrame = 1;

        return lTicker;
    }

    private static Ticker CreateTickTicker(string pCode)
    {
        Ticker lTicker = new Ticker();
        lTicker.Symbol = pCode;
        lTicker.Name = pCode;
        lTicker.FieldBitset = 135;
        lTicker.Flag = '*';
        lTicker.Periodicity = Periodicity.Intraday;
        lTicker.TimeFrame = 0;

        return lTicker;
    }

    private static List<QuoteUpdate> GetChangedQuotes(long pMaxID)
    {
        List<QuoteUpdate> lResult = new List<QuoteUpdate>();

        if (!SettingsStore.GetIsActive() ||
            ShutdownSignal.NeedToStop ||
            lQuiting ||
            dailyGroup == null)
        {
            return lResult;
        }

        SQLiteConnection lConnection = null;
        try
        {
            lConnection = DatabaseManager.OpenDefaultConnection();

            SQLiteCommand lSQLiteCommand = new SQLiteCommand(lConnection);
            try
            {
                lSQLiteCommand.CommandText = CallerInspector.amt(-1675982207);
                lSQLiteCommand.Parameters.Add(CallerInspector.amt(-1675972055), DbType.Int64).Value = pMaxID;

                SQLiteDataAdapter ldataAdapter = new SQLiteDataAdapter(lSQLiteCommand);

                DataSet ldataSet = new DataSet();
                ldataAdapter.Fill(ldataSet);

                return DataReaderHelper.FromDataTable<QuoteUpdate>(ldataSet.Tables[0]);
            }
            finally
            {
                lSQLiteCommand.Dispose();
            }
        }
        finally
        {
            if (lConnection != null)
            {
                DatabaseManager.CloseConnection(ref lConnection);
            }
        }
    }

    private static void SyncChanges()
    {
        if (!SettingsStore.GetIsActive() ||
            ShutdownSignal.NeedToStop ||
            lQuiting ||
            dailyGroup == null)
        {
            return;
        }

        try
        {
            try
            {
                List<QuoteUpdate> stockDataInfoList = GetChangedQuotes(lastChangeId).ToList();
                foreach (QuoteUpdate stockDataInfo in stockDataInfoList)
                {
                    if (!SettingsStore.GetIsActive() ||
                        ShutdownSignal.NeedToStop ||
                        lQuiting)
                    {
                        break;
                    }

                    SymbolInfo abstractStock = DatabaseManager.FindSymbol(stockDataInfo.Symbol);
                    ApplySymbolChange(stockDataInfo, abstractStock);
                    if (stockDataInfo.ChangeId > lastChangeId)
                        lastChangeId = stockDataInfo.ChangeId;
                }
            }
            catch (Exception exception)
            {
                SettingsStore.LogException(CallerInspector.amt(-1675982562), exception);
                MainForm.MarkError();
                DatabaseManager.HandleBusyException(exception);
            }
        }
        finally
        {
            try
            {
                dailyGroup.Save();
                if (SettingsStore.GetShowProReminder() && SettingsStore.HasProLicense() && minuteGroup != null)
                {
                    minuteGroup.Save();
                }
                if (SettingsStore.GetAllowEnterpriseFeatures() && SettingsStore.HasEnterpriseLicense() && tickGroup != null)
                {
                    tickGroup.Save();
                }
            }
            catch (Exception exception2)
            {
                SettingsStore.LogException(CallerInspector.amt(-1675982361), exception2);
                MainForm.MarkError();
            }

            lock (lockObj)
            {
                lUpdating = false;
            }
        }
    }

    public static void StartSync()
    {
        if (ShutdownSignal.NeedToStop ||
            !completed ||
            lQuiting)
        {
            return;
        }

        lock (lockObj)
        {
            if (lUpdating)
            {
                return;
            }
            lUpdating = true;
        }

        new Thread(SyncChanges).Start();
    }

    private static void ApplySymbolChange(QuoteUpdate pStockDataInfo, SymbolInfo pAccessorMetastock)
    {
        ApplySymbolChangeWithRetry(pStockDataInfo, pAccessorMetastock, false);
    }

    public static void ApplySymbolChangeWithRetry(QuoteUpdate pStockDataInfo, SymbolInfo pAccessorMetastock, bool pMayDuplicated)
    {
        if (ShutdownSignal.NeedToStop ||
            !SettingsStore.GetIsActive() ||
            lQuiting)
        {
            return;
        }

        DataRecord last = null;
        try
        {
            Ticker lTicker = dailyGroup[pStockDataInfo.Symbol];
            if (lTicker == null)
            {
                lTicker = CreateDailyTicker(pStockDataInfo.Symbol);
                lTicker.Name = pStockDataInfo.Symbol;

                if (!SettingsStore.GetVerboseLog())
                    lTicker.Name = lTicker.Name + CallerInspector.amt(-1675982393) + pAccessorMetastock.Name;

                dailyGroup.AddTicker(lTicker);
            }
            if (ShutdownSignal.NeedToStop ||
                !SettingsStore.GetIsActive() ||
                lQuiting)
            {
                return;
            }

            if (!pMayDuplicated)
                last = lTicker.GetLast();

            List<DataRecord> lRecord = LoadRecords(lTicker, pAccessorMetastock, last);

            if (lRecord.Count > 0)
            {
                DataRecord record = lRecord[0];
                if (last == null || lRecord.Count > 1 ||
                    record.DateTime != last.DateTime ||
                    record.Close != last.Close ||
                    record.Volume != last.Volume ||
                    record.OpenInterest != last.OpenInterest)
                {
                    MainForm.MarkDataWritten();
                    lTicker.AddRange(lRecord);
                }
            }

            if (pStockDataInfo.MClosePx > 0 && minuteGroup != null && SettingsStore.GetShowProReminder())
            {
                lTicker = minuteGroup[pStockDataInfo.Symbol];
                if (lTicker == null)
                {
                    lTicker = CreateMinuteTicker(pStockDataInfo.Symbol);
                    lTicker.Name = pStockDataInfo.Symbol;

                    if (!SettingsStore.GetVerboseLog())
                        lTicker.Name = lTicker.Name + CallerInspector.amt(-1675982393) + pAccessorMetastock.Name;

                    minuteGroup.AddTicker(lTicker);
                }
                if (ShutdownSignal.NeedToStop ||
                    !SettingsStore.GetIsActive() ||
                    lQuiting)
                {
                    return;
                }
                if (!pMayDuplicated)
                    last = lTicker.GetLast();

                lRecord = LoadRecords(lTicker, pAccessorMetastock, last);

                if (lRecord.Count > 0)
                {
                    DataRecord record = lRecord[0];
                    if (last == null || lRecord.Count > 1 ||
                        record.DateTime != last.DateTime ||
                        record.Volume != last.Volume ||
                        record.Close != last.Close)
                    {
                        MainForm.MarkDataWritten();
                        lTicker.AddRange(lRecord);
                    }
                }
            }

            if (pStockDataInfo.TotalVolume > 0 &&
                (pAccessorMetastock.BitFlag & 0x01) > 0 &&
                tickGroup != null &&
                SettingsStore.GetAllowEnterpriseFeatures())
            {
                lTicker = tickGroup[pStockDataInfo.Symbol];
                if (lTicker == null)
                {
                    lTicker = CreateTickTicker(pStockDataInfo.Symbol);
                    lTicker.Name = pStockDataInfo.Symbol;

                    if (!SettingsStore.GetVerboseLog())
                        lTicker.Name = lTicker.Name + CallerInspector.amt(-1675982393) + pAccessorMetastock.Name;

                    tickGroup.AddTicker(lTicker);
                }
                if (ShutdownSignal.NeedToStop ||
                    !SettingsStore.GetIsActive() ||
                    lQuiting)
                {
                    return;
                }
                if (!pMayDuplicated)
                    last = lTicker.GetLast();
                lRecord = LoadRecords(lTicker, pAccessorMetastock, last);

                if (lRecord.Count > 0)
                {
                    DataRecord record = lRecord[0];
                    if (last == null || lRecord.Count > 1 ||
                        record.DateTime != last.DateTime ||
                        record.Volume != last.Volume ||
                        record.Close != last.Close)
                    {
                        MainForm.MarkDataWritten();
                        lTicker.AddRange(lRecord);
                    }
                }
            }
        }
        catch (Exception exception)
        {
            if (DatabaseManager.IsBusyException(exception))
            {
                throw;
            }

            if (!pMayDuplicated)
            {
                Log.Write(CallerInspector.amt(-1675982369) + pStockDataInfo.Symbol + CallerInspector.amt(-1676008932) + exception.Message +
                    CallerInspector.amt(-1676008932) + exception.StackTrace);

                ApplySymbolChangeWithRetry(pStockDataInfo, pAccessorMetastock, true);
            }
            else
            {
                MainForm.MarkError();
                Log.Write(CallerInspector.amt(-1675982435) + exception.Message);
            }
        }
    }

    public static List<DataRecord> LoadRecords(Ticker pTicker,
        SymbolInfo pAccessorMetastock, DataRecord pDataRecord)
    {
        List<DataRecord> records = new List<DataRecord>();
        if (ShutdownSignal.NeedToStop)
        {
            return records;
        }

        String sql = String.Empty;
        String sqlIndex = String.Empty;
        long baseDateTime = (long)(pDataRecord == null ? 0 : pDataRecord.DateTime.Subtract(DataParserHelper.Epoch).TotalSeconds);

        ConnectionKind lEnumTickerType;
        if (pTicker.Group == dailyGroup)
        {
            lEnumTickerType = ConnectionKind.D;
            sql = CallerInspector.amt(-1675982727);
            if (SettingsStore.GetStartMinimized())
            {
                sql += CallerInspector.amt(-1675982603);
            }
            else
            {
                sql += CallerInspector.amt(-1675982625);
            }
        }
        else if (pTicker.Group == minuteGroup)
        {
            lEnumTickerType = ConnectionKind.M;
            sql = CallerInspector.amt(-1675982674);
            baseDateTime /= 60;
        }
        else
        {
            lEnumTickerType = ConnectionKind.T;
            sql = CallerInspector.amt(-1675981047);
        }

        sqlIndex = CallerInspector.amt(-1675980898);
        if (SettingsStore.GetConfirmExit() && pAccessorMetastock.ExchangeCode != CallerInspector.amt(-1675971898))
        {
            sqlIndex += CallerInspector.amt(-1675981215);
        }

        String lSql = CallerInspector.amt(-1675981200) + sql + CallerInspector.amt(-1675981234) + (pTicker.Group == minuteGroup ? CallerInspector.amt(-1675981275) : CallerInspector.amt(-1675969735)) +
            CallerInspector.amt(-1675981257) + sqlIndex + CallerInspector.amt(-1675981293) + (pTicker.Group == minuteGroup ? CallerInspector.amt(-1675981275) : CallerInspector.amt(-1675969735)) + CallerInspector.amt(-1675981083);

        SQLiteConnection connection = null;
        try
        {
            connection = DatabaseManager.OpenConnection(lEnumTickerType, pAccessorMetastock.CID);

            SQLiteCommand cmd = new SQLiteCommand(lSql, connection);
            try
            {
                cmd.Parameters.Add(CallerInspector.amt(-1676012214), DbType.String).Value = pAccessorMetastock.EncryptedSymbol;

                cmd.Parameters.Add(CallerInspector.amt(-1675981105), DbType.UInt64).Value = baseDateTime;
                cmd.Parameters.Add(CallerInspector.amt(-1675981101), DbType.UInt64).Value = pTicker.MaxRecord;

                SQLiteDataAdapter dataAdapter = new SQLiteDataAdapter(cmd);
                DataSet dataSet = new DataSet();
                dataAdapter.Fill(dataSet);

                List<PriceBar> stockDataDaliyInfoList = DataReaderHelper.FromDataTable<PriceBar>(dataSet.Tables[0]);
                if (pDataRecord != null && stockDataDaliyInfoList.Count > 0)
                {
                    PriceBar stockDataDailyInfo = stockDataDaliyInfoList[stockDataDaliyInfoList.Count - 1];
                    if (pDataRecord.DateTime == stockDataDailyInfo.TradingTime &&
                        stockDataDailyInfo.AdjustRate < 1000000 && pDataRecord.Close > stockDataDailyInfo.ClosePx)
                    {
                        return LoadRecords(pTicker, pAccessorMetastock, null);
                    }
                }

                foreach (PriceBar stockDataDailyInfo in stockDataDaliyInfoList)
                {
                    DataRecord lNewRecord = pTicker.CreateRecord();

                    lNewRecord.DateTime = stockDataDailyInfo.TradingTime;
                    lNewRecord.Close = stockDataDailyInfo.ClosePx;
                    lNewRecord.OpenInterest = stockDataDailyInfo.OpenInterest;
                    lNewRecord.Volume = stockDataDailyInfo.Volume;
                    if (pTicker.Group != tickGroup)
                    {
                        lNewRecord.Open = stockDataDailyInfo.OpenPx;
                        lNewRecord.High = stockDataDailyInfo.HighPx;
                        lNewRecord.Low = stockDataDailyInfo.LowPx;
                    }

                    records.Insert(0, lNewRecord);
                }
            }
            catch (Exception exception)
            {
                if (DatabaseManager.IsBusyException(exception))
                {
                    throw;
                }

                MainForm.MarkError();
                Log.Write(CallerInspector.amt(-1675981151) + pTicker.Symbol + CallerInspector.amt(-1676008932) + exception.Message +
                    CallerInspector.amt(-1676008932) + exception.StackTrace);
            }
            finally
            {
                cmd.Dispose();
            }
        }
        catch (Exception exception)
        {
            if (DatabaseManager.IsBusyException(exception))
            {
                throw;
            }

            MainForm.MarkError();
            Log.Write(CallerInspector.amt(-1675981181) + exception.Message +
                CallerInspector.amt(-1676008932) + exception.StackTrace);
        }
        finally
        {
            DatabaseManager.CloseConnection(ref connection);
        }

        return records;
    }
}
