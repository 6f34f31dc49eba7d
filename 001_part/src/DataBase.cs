/*
 * Keeps the last stored quote bar of each symbol in a SQLite store up to date from two sources:
 * live trade updates and paged history replies from TradingApi. ApplyTradeUpdate claims the symbol
 * in m_downloadingStockList so one update or download runs per symbol at a time, and drops updates
 * that arrive while the symbol is claimed. A trade with the same trading time as the stored bar
 * updates that row in place. A newer trade, or a symbol with no bar yet, starts a QueryTicks
 * request. SaveHistoryKLine handles each reply page: it chains the next page, upserts the bars in
 * one transaction, caches the last bar, and releases the claim once no further page is pending.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Collections;
using System.Data;

using WelreTro.Utils;
using WelreTro.Data;

/// <summary>
/// Plain holder of one bar's prices, volumes and adjust rate, with no validation.
/// </summary>
public sealed class MinuteBar
{
    private long m_tradingTime;
    private double m_openPx;
    private double m_closePx;
    private double m_highPx;
    private double m_lowPx;
    private double m_refPx;
    private long m_adjustRate;
    private long m_vol;
    private long m_buyVol;
    private long m_sellVol;

    public MinuteBar() { }

    public long TradingTime
    {
        get { return m_tradingTime; }
        set { m_tradingTime = value; }
    }

    public double OpenPx
    {
        get { return m_openPx; }
        set { m_openPx = value; }
    }

    public double ClosePx
    {
        get { return m_closePx; }
        set { m_closePx = value; }
    }

    public double HighPx
    {
        get { return m_highPx; }
        set { m_highPx = value; }
    }

    public double LowPx
    {
        get { return m_lowPx; }
        set { m_lowPx = value; }
    }

    public double RefPx
    {
        get { return m_refPx; }
        set { m_refPx = value; }
    }

    public long AdjustRate
    {
        get { return m_adjustRate; }
        set { m_adjustRate = value; }
    }

    public long Vol
    {
        get { return m_vol; }
        set { m_vol = value; }
    }

    public long BuyVol
    {
        get { return m_buyVol; }
        set { m_buyVol = value; }
    }

    public long SellVol
    {
        get { return m_sellVol; }
        set { m_sellVol = value; }
    }
}

/// <summary>
/// Keeps per-symbol state shared by live trade updates and history downloads. Every access to
/// m_downloadingStockList and m_lastValidKlineList happens inside a lock on m_syncObject.
/// </summary>
public static class QuoteCache
{
    /// <summary>
    /// Private lock object that guards both lists.
    /// </summary>
    private static object m_syncObject = new object();

    /// <summary>
    /// Symbols with an update or history download in progress. Only presence matters; the int value
    /// stored is 1. An entry lives from ApplyTradeUpdate's claim until the request chain for that
    /// symbol ends.
    /// </summary>
    private static SortedList<string, int> m_downloadingStockList = new SortedList<string, int>();

    /// <summary>
    /// Last known bar per symbol. It is loaded from the database on first use and replaced after
    /// each committed page, so trade updates can compare trading times without a query.
    /// </summary>
    private static SortedList<string, QuoteRecord> m_lastValidKlineList = new SortedList<string, QuoteRecord>();

    /// <summary>
    /// Also drops in-progress claims, so a request still running after this call no longer blocks a
    /// new one for the same symbol.
    /// </summary>
    public static void ClearCaches()
    {
        lock (m_syncObject)
        {
            m_downloadingStockList.Clear();
            m_lastValidKlineList.Clear();
        }
    }

    private static void SetLastKline(string splitedSecurityID, QuoteRecord aKline)
    {
        lock (m_syncObject)
        {
            int index = m_lastValidKlineList.IndexOfKey(splitedSecurityID);
            if (index >= 0)
            {
                m_lastValidKlineList[splitedSecurityID] = aKline;
            }
            else
            {
                m_lastValidKlineList.Add(splitedSecurityID, aKline);
            }
        }
    }

    /// <summary>
    /// The cache is checked under the lock, but the database query runs after the lock is released,
    /// so a slow read does not stall other symbols.
    /// </summary>
    private static QuoteRecord GetLastKline(string splitedSecurityID, SQLiteConnection connection)
    {
        lock (m_syncObject)
        {
            int index = m_lastValidKlineList.IndexOfKey(splitedSecurityID);
            if (index >= 0)
            {
                return m_lastValidKlineList.Values[index];
            }
        }
        using (SQLiteCommand command = new SQLiteCommand(Config.RecentKLineLastFormat, connection))
        {
            // Stored rows are keyed by the symbol's EncryptedSymbol, not by the plain symbol.
            command.Parameters.Add(Config.ParamSecurityID, DbType.String).Value = DatabaseManager.FindSymbol(splitedSecurityID).EncryptedSymbol;
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
            DataSet aDataSet = new DataSet();
            adapter.Fill(aDataSet);
            // Only the first row is used; the query text in Config.RecentKLineLastFormat decides
            // which row that is. An empty result returns null and caches nothing, so the next call
            // queries again.
            List<QuoteRecord> list = DataReaderHelper.FromDataTable<QuoteRecord>(aDataSet.Tables[0]);
            if (list.Count > 0)
            {
                lock (m_syncObject)
                {
                    m_lastValidKlineList[splitedSecurityID] = list[0];
                }
                return list[0];
            }
            return null;
        }
    }

    public static void ApplyTradeUpdate(KDataItem data)
    {
        // Returns before claiming anything when a stop is requested or the store is inactive.
        if (ShutdownSignal.NeedToStop || SettingsStore.GetIsActive() == false)
        {
            return;
        }

        lock (m_syncObject)
        {
            // An already-claimed symbol drops this update rather than queuing it.
            if (m_downloadingStockList.IndexOfKey(data.Symbol) >= 0)
            {
                return;
            }
            m_downloadingStockList.Add(data.Symbol, 1);
        }

        // True means finally must release the claim. It turns false only once a history query has
        // been handed off, because SaveHistoryKLine then owns the release.
        bool needToClearFlag = true;
        SQLiteConnection connection = null;
        try
        {
            connection = DatabaseManager.OpenConnectionWithOptions(ConnectionKind.T, data.CID, false);
            if (connection == null)
            {
                // This return still runs finally, which releases the claim.
                return;
            }
            QuoteRecord lastKline = GetLastKline(data.Symbol, connection);
            // Same trading time as the stored bar: the row is rewritten with the trade's close,
            // volume and side, and the cached bar is changed to match.
            if (lastKline != null && lastKline.TradingTime == data.MTradingTime)
            {
                try
                {
                    MainForm.MarkDataWritten();
                    using (SQLiteCommand command = new SQLiteCommand(connection))
                    {
                        command.CommandText = Config.RecentKLineUpdateLastFormat;
                        command.Parameters.Add(Config.ParamClosePx, DbType.Double).Value = data.MClosePx;
                        command.Parameters.Add(Config.ParamVol, DbType.Int64).Value = data.TVol;
                        command.Parameters.Add(Config.ParamSide, DbType.Int64).Value = data.TSide;
                        command.Parameters.Add(Config.ParamSecurityID, DbType.String).Value = DatabaseManager.FindSymbol(data.Symbol).EncryptedSymbol;
                        command.Parameters.Add(Config.ParamTradingTime, DbType.Int64).Value = data.MTradingTime;
                        command.ExecuteNonQuery();
                        // The cached bar changes only after ExecuteNonQuery succeeds.
                        lastKline.ClosePx = data.MClosePx;
                        lastKline.Vol = data.TVol;
                        lastKline.Side = data.TSide;
                        lastKline.TradingTime = data.MTradingTime;
                    }
                }
                finally
                {
                    // Releases the claim here; the later removal in the outer finally then finds
                    // no key and does nothing.
                    lock (m_syncObject)
                    {
                        int index = m_downloadingStockList.IndexOfKey(data.Symbol);
                        if (index >= 0)
                        {
                            m_downloadingStockList.RemoveAt(index);
                        }
                    }
                }
            }

            // After an in-place update the times are equal, so this branch is skipped. Example:
            // stored bar at 1000, trade at 1060: QueryTicks gets the trade's time, and the stored
            // bar is passed as state, which SaveHistoryKLine reads back as latestKline.
            if (lastKline == null || lastKline.TradingTime < data.MTradingTime)
            {
                TradingApi.QueryTicks(data.Symbol, data.MTradingTime, lastKline, new TradingApi.ResultCallback(SaveHistoryKLine));
                // This is cleared only after QueryTicks returns. If the call throws, the claim is
                // released in finally.
                needToClearFlag = false;
            }
        }
        catch (Exception exc)
        {
            // Busy-database exceptions propagate after finally closes the connection and releases
            // the claim. Other exceptions are logged and flagged, and this update is not applied.
            if (DatabaseManager.IsBusyException(exc))
            {
                throw;
            }
            SettingsStore.LogException("CollectRecentKLine:Database connection exception!", exc);
            MainForm.MarkError();
        }
        finally
        {
            DatabaseManager.CloseConnection(ref connection);
            if (needToClearFlag)
            {
                lock (m_syncObject)
                {
                    int index = m_downloadingStockList.IndexOfKey(data.Symbol);
                    if (index >= 0)
                    {
                        m_downloadingStockList.RemoveAt(index);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Callback for each history reply page. parameter is split on ';': field 0 is the symbol and
    /// field 2 the start time reused for the next page. response.Fields[0] holds the encoded bars,
    /// and Fields[1] is compared with Config.TrueStr to decide on chaining.
    /// </summary>
    private static void SaveHistoryKLine(string function, string parameter, object state, LoginResponse response)
    {
        MainForm.MarkDataReceived();

        SQLiteConnection connection = null;
        SQLiteTransaction transaction = null;
        bool useFullFlowFlag = false;
        string stockID = string.Empty;
        SymbolInfo catData = null;
        try
        {
            // The symbol is read first, so every return below releases its claim.
            // RemoveEmptyEntries drops empty segments, so an empty field shifts the later indexes.
            string[] parmList = parameter.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            stockID = parmList[0];
            if (ShutdownSignal.NeedToStop || SettingsStore.GetIsActive() == false)
            {
                return;
            }

            // A discarded reply is ignored silently; any other non-success status is logged and
            // flagged. Both paths release the claim in finally.
            if (response.Status == ResultCode.Discarded)
            {
                return;
            }
            else if (response.Status != ResultCode.Success)
            {
                SettingsStore.LogMessage("SaveHistoryKLine:Server reported " + response.Status.ToString() + " error!" + response.Message);
                MainForm.MarkError();
                return;
            }

            catData = DatabaseManager.FindSymbol(stockID);

            // An empty page writes nothing and releases the claim.
            List<QuoteRecord> klineList = DataParserHelper.DecodeArray<QuoteRecord>(response.Fields[0].ToString());
            if (klineList.Count == 0)
            {
                return;
            }
            QuoteRecord latestKline = (QuoteRecord)state;
            QuoteRecord firstKline = klineList[0];
            connection = DatabaseManager.OpenConnectionWithOptions(ConnectionKind.T, catData.CID, false);
            if (connection == null)
            {
                return;
            }

            // When more pages follow, the next one is requested before this batch is written. The
            // last bar of this batch is passed as its state. Once it is requested, the claim is
            // kept so that the last page of the chain releases it.
            QuoteRecord nextFullFlowKline = klineList[klineList.Count - 1];
            if (response.Fields[1] == Config.TrueStr)
            {
                // The next page reuses field 2 of this page's own parameter as its start time.
                long fullFlowStartTime = long.Parse(parmList[2]);
                TradingApi.QueryTicks(stockID, fullFlowStartTime, nextFullFlowKline, new TradingApi.ResultCallback(SaveHistoryKLine));
                useFullFlowFlag = true;
            }

            transaction = DatabaseManager.BeginTransaction(connection);
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                // When the page's first bar has the same time as the known bar but a different
                // adjust rate, stored rows are rescaled before the page is written;
                // Config.KLineUpdateAdjustRateFormat decides which rows. Example: known rate 4,
                // new rate 5 gives a factor of 1.25.
                if (latestKline != null && latestKline.AdjustRate != firstKline.AdjustRate && latestKline.TradingTime == firstKline.TradingTime)
                {
                    MainForm.MarkDataWritten();
                    command.CommandText = Config.KLineUpdateAdjustRateFormat;
                    command.Parameters.Add(Config.ParamAdjustRate, DbType.Double).Value = (double)firstKline.AdjustRate / (double)latestKline.AdjustRate;
                    command.Parameters.Add(Config.ParamSecurityID, DbType.String).Value = catData.EncryptedSymbol;
                    command.Parameters.Add(Config.ParamTradingTime, DbType.Int64).Value = latestKline.TradingTime;
                    command.ExecuteNonQuery();
                }
                // Each bar is tried as an update until one update changes no row; after that,
                // every remaining bar on the page goes straight to the insert statement.
                bool insertFlag = false;
                foreach (QuoteRecord aKline in klineList)
                {
                    if (ShutdownSignal.NeedToStop || SettingsStore.GetIsActive() == false)
                    {
                        return;
                    }
                    MainForm.MarkDataWritten();

                    if (insertFlag == false)
                    {
                        command.CommandText = Config.KLineUpdateFormat;
                    }
                    // Clearing also drops the adjust-rate command's parameters before the first
                    // bar is bound.
                    command.Parameters.Clear();
                    command.Parameters.Add(Config.ParamAdjustRate, DbType.Double).Value = aKline.AdjustRate;
                    command.Parameters.Add(Config.ParamClosePx, DbType.Double).Value = aKline.ClosePx;
                    command.Parameters.Add(Config.ParamRefPx, DbType.Double).Value = aKline.RefPx;
                    command.Parameters.Add(Config.ParamVol, DbType.Int64).Value = aKline.Vol;
                    command.Parameters.Add(Config.ParamSide, DbType.Int64).Value = aKline.Side;
                    command.Parameters.Add(Config.ParamSecurityID, DbType.String).Value = catData.EncryptedSymbol;
                    command.Parameters.Add(Config.ParamTradingTime, DbType.Int64).Value = aKline.TradingTime;
                    // Short-circuit: while insertFlag is false, the update runs first and the
                    // insert runs only if zero rows changed. The command text then stays on the
                    // insert statement.
                    if (insertFlag || command.ExecuteNonQuery() == 0)
                    {
                        insertFlag = true;
                        command.CommandText = Config.KLineInsertFormat;
                        command.ExecuteNonQuery();
                    }
                }
            }
            DatabaseManager.CommitTransaction(transaction);

            // The page's last bar is cached only after the commit, so a failed write leaves the
            // cache unchanged.
            SetLastKline(stockID, nextFullFlowKline);
        }
        catch (Exception exc)
        {
            // Rolls back, logs the parameter together with the raw reply, then closes the
            // connection before handing the exception to HandleBusyException.
            DatabaseManager.RollbackTransaction(transaction);
            SettingsStore.LogExceptionWithDetail("SaveHistoryKLine:Database exception!", exc, parameter + " error!" + response.Fields[0].ToString());
            MainForm.MarkError();
            DatabaseManager.CloseConnection(ref connection);
            DatabaseManager.HandleBusyException(exc);
        }
        finally
        {
            DatabaseManager.CloseConnection(ref connection);
            // The claim stays once a next page has been requested, even if this page later fails,
            // because that page's callback releases it.
            if (useFullFlowFlag == false)
            {
                lock (m_syncObject)
                {
                    int index = m_downloadingStockList.IndexOfKey(stockID);
                    if (index >= 0)
                    {
                        m_downloadingStockList.RemoveAt(index);
                    }
                }
            }
        }
    }
}
