/*
 * Keeps each symbol's EOD rows current from incoming day records. SaveQuote first gets the
 * symbol's snapshot from the in-memory cache or, failing that, from the database. It then claims
 * the symbol in SymbolsInProgress so only one update per symbol runs at a time. A record for the
 * cached trading day is written straight to its EOD row and copied into the cached snapshot. A
 * record for a later day, or for a symbol with no snapshot, starts an asynchronous daily-bar
 * query; its callback, UpdateEODThreadProc, writes the returned rows in one transaction, caches
 * the last one and releases the claim. Records for an earlier day are dropped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using WelreTro.Data;
using WelreTro.Utils;

/// <summary>
/// Caches the newest EOD snapshot per symbol and tracks which symbols have an update in progress.
/// SymbolsInProgress and SecurityInfos are used only under SyncObject, and only the keys of SymbolsInProgress
/// matter; the stored 1 is never read.
/// </summary>
public static class QuoteStore
{
    /// <summary>
    /// Guards both lists; every access to them in this class takes this lock.
    /// </summary>
    private static object SyncObject = new object();
    private static SortedList<string, int> SymbolsInProgress = new SortedList<string, int>();
    private static SortedList<string, MarketSnapshot> SecurityInfos = new SortedList<string, MarketSnapshot>();

    /// <summary>
    /// Clear security information
    /// </summary>
    public static void ClearCache()
    {
        // This also drops in-progress claims. A callback that arrives afterwards finds nothing to
        // release, and SaveQuote can start another update for the same symbol at once.
        lock (SyncObject)
        {
            SymbolsInProgress.Clear();
            SecurityInfos.Clear();
        }
    }

    /// <summary>
    /// Get security info
    /// </summary>
    /// <param name="securityId">Security ID</param>
    /// <param name="cnn">DB connection</param>
    /// <returns>Security info</returns>
    private static MarketSnapshot GetSecurityInfo(string securityId, SQLiteConnection cnn)
    {
        // The cache is checked under the lock, but the database read below runs outside it. Two
        // callers missing the same symbol may therefore both query, and the later store wins.
        lock (SyncObject)
        {
            int index = SecurityInfos.IndexOfKey(securityId);

            // Find in buffer
            if (index >= 0)
            {
                return SecurityInfos.Values[index];
            }
        }

        List<MarketSnapshot> recs;
        DataSet tableResult;

        // The TradingDay table supplies the snapshot when the cache has none.
        using (SQLiteCommand cmd = new SQLiteCommand("select SecurityId, TypeId, Count from TradingDay"
            + " where EncSecurityId = @EncSecurityId", cnn))
        {
            SymbolInfo b = DatabaseManager.FindSymbol(securityId);
            // Rows are matched by the symbol's encrypted form, taken from the FindSymbol lookup.
            cmd.Parameters.Add("@EncSecurityId", DbType.String).Value = b.EncryptedSymbol;
            SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
            tableResult = new DataSet();
            da.Fill(tableResult);

            // Only the first returned row is used and cached. When there is none, null is returned
            // and nothing is cached, so the next call for that symbol queries again.
            recs = DataReaderHelper.FromDataTable<MarketSnapshot>(tableResult.Tables[0]);
            if (recs.Count > 0)
            {
                lock (SyncObject)
                {
                    SecurityInfos[securityId] = recs[0];
                }
                return recs[0];
            }

            return null;
        }
    }

    /// <summary>
    /// Set security info
    /// </summary>
    /// <param name="securityId">Security ID</param>
    /// <param name="info">Security info</param>
    private static void SetSecurityInfo(string securityId, MarketSnapshot info)
    {
        lock (SyncObject)
        {
            // Replaces an existing entry or adds a new one.
            int index = SecurityInfos.IndexOfKey(securityId);

            if (index >= 0)
            {
                SecurityInfos[securityId] = info;
            }
            else
            {
                SecurityInfos.Add(securityId, info);
            }
        }
    }

    /// <summary>
    /// Update EOD
    /// </summary>
    /// <param name="function">Function called</param>
    /// <param name="parameter">Symbol, time and id sent</param>
    /// <param name="state">Snapshot the query starts from</param>
    /// <param name="response">Server reply</param>
    private static void UpdateEODThreadProc(string function, string parameter, object state, LoginResponse response)
    {
        // Counted as received before any check, so every reply is recorded even if it is then
        // ignored.
        MainForm.MarkDataReceived();

        SQLiteConnection cnn = null;
        SQLiteTransaction tran = null;
        bool isSplit = false;
        string symbol = string.Empty;

        try
        {
            // parameter is a symbol optionally followed by ";" and a number; empty parts are
            // dropped. For a split the second part must be present and parse as a long. The
            // symbol is read first, so every return below releases it.
            string[] splitSecId = parameter.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            symbol = splitSecId[0];

            // On shutdown, or when inactive, the reply is dropped and nothing is written.
            if (ShutdownSignal.NeedToStop || !SettingsStore.GetIsActive())
            {
                return;
            }

            // A discarded reply is ignored silently; any status other than Alter is logged and
            // flagged as an error.
            if (response.Status == ResultCode.Discarded)
            {
                return;
            }

            if (response.Status != ResultCode.Alter)
            {
                SettingsStore.LogMessage("Not alter EOD, direction: " + response.Status.ToString()
                    + ", cause: " + response.Message);
                MainForm.MarkError();
                return;
            }

            // Every statement below matches rows by this encrypted form of the symbol.
            string strSecurityId = DatabaseManager.GetEncryptedSymbol(symbol);
            // The first reply field holds the encoded list of snapshots; an empty list writes
            // nothing.
            List<MarketSnapshot> list = DataParserHelper.DecodeArray<MarketSnapshot>(response.Fields[0].ToString());
            if (list.Count == 0)
            {
                return;
            }

            // state may be null; the history rescale below is skipped then.
            MarketSnapshot firstRec = (MarketSnapshot)state;
            MarketSnapshot first = list[0];

            // If no connection can be opened, the reply is dropped; the finally block still
            // releases the symbol.
            cnn = DatabaseManager.OpenConnectionWithOptions(ConnectionKind.D, 1, false);
            if (cnn == null)
            {
                return;
            }

            MarketSnapshot last = list[list.Count - 1];

            // A split reply starts a follow-up query at once. It uses the number after the
            // semicolon and the last returned record as its starting snapshot, with this method as
            // its callback again. isSplit is set only after that call, so a failure before it
            // still releases the symbol.
            if (response.Fields[1] == "Split")
            {
                long adjAction = long.Parse(splitSecId[1]);
                TradingApi.QueryDailyBars(symbol, adjAction, last, new TradingApi.ResultCallback(UpdateEODThreadProc));
                isSplit = true;
            }

            tran = DatabaseManager.BeginTransaction(cnn);

            using (SQLiteCommand cmd = new SQLiteCommand(cnn))
            {
                // When the first returned day matches the starting snapshot's day but its
                // AdjustRate differs, every older row for the symbol is rescaled by new over old.
                // Example: old rate 2 and new rate 4 give a factor of 4.0 / 2.0 = 2.0. The double
                // casts keep a factor such as 3 / 2 from truncating to 1.
                if (firstRec != null && firstRec.TradingTime == first.TradingTime && firstRec.AdjustRate != first.AdjustRate)
                {
                    MainForm.MarkDataWritten();

                    cmd.CommandText = "update EOD set AdjustRate = AdjustRate * @AdjustRate"
                        + " where EncSecurityId = @EncSecurityId and TradingTime < @TradingTime";
                    cmd.Parameters.Add("@AdjustRate", DbType.Double).Value = (double)first.AdjustRate / (double)firstRec.AdjustRate;
                    cmd.Parameters.Add("@EncSecurityId", DbType.String).Value = strSecurityId;
                    cmd.Parameters.Add("@TradingTime", DbType.Int64).Value = firstRec.TradingTime;
                    cmd.ExecuteNonQuery();
                }

                // Becomes true the first time an update finds no row. From then on, each remaining
                // record is inserted directly without an update attempt.
                bool firstCommand = false;

                foreach (MarketSnapshot rec in list)
                {
                    // Stopping mid-loop returns before the commit, so none of this batch is
                    // committed.
                    if (WelreTro.Utils.ShutdownSignal.NeedToStop || !SettingsStore.GetIsActive())
                    {
                        return;
                    }

                    MainForm.MarkDataWritten();

                    if (!firstCommand)
                    {
                        cmd.CommandText = "update EOD set AdjustRate = @AdjustRate,"
                            + " OpenPx = @OpenPx, ClosePx = @ClosePx, HighPx = @HighPx, LowPx = @LowPx, RefPx = @RefPx,"
                            + " Vol = @Vol, Val = @Val, BuyVol = @BuyVol, SellVol = @SellVol, PtVol = @PtVol,"
                            + " PtVal = @PtVal, ForeignBuy = @ForeignBuy, ForeignSell = @ForeignSell, OpenInterest = @OpenInterest"
                            + " where EncSecurityId = @EncSecurityId and TradingTime = @TradingTime";
                    }

                    // The same command object is reused, so its parameters are rebuilt for each
                    // record. The insert uses the same parameter names, so the values set here
                    // serve both statements.
                    cmd.Parameters.Clear();
                    cmd.Parameters.Add("@AdjustRate", DbType.Int64).Value = rec.AdjustRate;
                    cmd.Parameters.Add("@OpenPx", DbType.Double).Value = rec.OpenPx;
                    cmd.Parameters.Add("@ClosePx", DbType.Double).Value = rec.ClosePx;
                    cmd.Parameters.Add("@HighPx", DbType.Double).Value = rec.HighPx;
                    cmd.Parameters.Add("@LowPx", DbType.Double).Value = rec.LowPx;
                    cmd.Parameters.Add("@RefPx", DbType.Double).Value = rec.RefPx;
                    cmd.Parameters.Add("@Vol", DbType.Int64).Value = rec.Vol;
                    cmd.Parameters.Add("@Val", DbType.Double).Value = rec.Val;
                    cmd.Parameters.Add("@BuyVol", DbType.Int64).Value = rec.BuyVol;
                    cmd.Parameters.Add("@SellVol", DbType.Int64).Value = rec.SellVol;
                    cmd.Parameters.Add("@PtVol", DbType.Int64).Value = rec.PtVol;
                    cmd.Parameters.Add("@PtVal", DbType.Double).Value = rec.PtVal;
                    cmd.Parameters.Add("@ForeignBuy", DbType.Int64).Value = rec.ForeignBuy;
                    cmd.Parameters.Add("@ForeignSell", DbType.Int64).Value = rec.ForeignSell;
                    cmd.Parameters.Add("@OpenInterest", DbType.Int64).Value = rec.OpenInterest;
                    cmd.Parameters.Add("@EncSecurityId", DbType.String).Value = strSecurityId;
                    cmd.Parameters.Add("@TradingTime", DbType.Int64).Value = rec.TradingTime;

                    // Example: for three records where the first updates a row and the second
                    // matches none, the second and third are both inserted.
                    if (firstCommand || cmd.ExecuteNonQuery() == 0)
                    {
                        firstCommand = true;
                        cmd.CommandText = "insert into EOD(EncSecurityId, TradingTime, AdjustRate, OpenPx, ClosePx, HighPx, LowPx, RefPx, Vol,"
                            + " Val, BuyVol, SellVol, PtVol, PtVal, ForeignBuy, ForeignSell, OpenInterest) values(@EncSecurityId"
                            + ", @TradingTime, @AdjustRate, @OpenPx, @ClosePx, @HighPx, @LowPx, @RefPx, @Vol, @Val, @BuyVol, @SellVol"
                            + ", @PtVol, @PtVal, @ForeignBuy, @ForeignSell, @OpenInterest)";
                        cmd.ExecuteNonQuery();
                    }
                }

                DatabaseManager.CommitTransaction(tran);

                // The cache is updated only after the commit, with the last returned record.
                SetSecurityInfo(symbol, last);
            }
        }
        catch (Exception ex)
        {
            // Any failure rolls back the batch, logs the request and the raw reply, flags an error
            // and passes the exception to the busy handler. The symbol is still released below
            // unless a split query was started.
            DatabaseManager.RollbackTransaction(tran);
            SettingsStore.LogExceptionWithDetail("Update EOD", ex, parameter + ", cause: " + response.Fields[0].ToString());
            MainForm.MarkError();
            DatabaseManager.CloseConnection(ref cnn);
            DatabaseManager.HandleBusyException(ex);
        }
        finally
        {
            DatabaseManager.CloseConnection(ref cnn);

            // For a split the symbol stays in SymbolsInProgress, which keeps SaveQuote from starting
            // another update for it while the follow-up query started above is still pending.
            if (!isSplit)
            {
                // Equivalent to a lock statement on SyncObject.
                System.Threading.Monitor.Enter(SyncObject);

                try
                {
                    int index = SymbolsInProgress.IndexOfKey(symbol);

                    if (index >= 0)
                    {
                        SymbolsInProgress.RemoveAt(index);
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(SyncObject);
                }
            }
        }
    }

    /// <summary>
    /// Update EOD
    /// </summary>
    /// <param name="record">EOD record</param>
    /// <param name="cnn">DB connection</param>
    public static void SaveQuote(KDataItem record, SQLiteConnection cnn)
    {
        // Records without a positive daily trading time are ignored, as is any record during
        // shutdown or while inactive.
        if (ShutdownSignal.NeedToStop || !SettingsStore.GetIsActive() || record.DTradingTime <= 0)
        {
            return;
        }

        // The snapshot is read before the claim, so a record for a symbol already in progress
        // still costs a cache or database lookup.
        MarketSnapshot si = GetSecurityInfo(record.Symbol, cnn);
        lock (SyncObject)
        {
            // Only one update per symbol runs at a time: a record for a symbol already in progress
            // is dropped, not queued.
            if (SymbolsInProgress.IndexOfKey(record.Symbol) >= 0)
            {
                return;
            }

            SymbolsInProgress.Add(record.Symbol, 1);
        }

        // Same trading day as the cached snapshot: update the existing row in place and leave
        // AdjustRate untouched.
        if (si != null && record.DTradingTime == si.TradingTime)
        {
            try
            {
                MainForm.MarkDataWritten();

                using (SQLiteCommand cmd = new SQLiteCommand(cnn))
                {
                    cmd.CommandText = "update EOD set OpenPx = @OpenPx, ClosePx = @ClosePx, HighPx = @HighPx, LowPx = @LowPx,"
                            + " RefPx = @RefPx, Vol = @Vol, Val = @Val, BuyVol = @BuyVol, SellVol = @SellVol, PtVol = @PtVol,"
                            + " PtVal = @PtVal, ForeignBuy = @ForeignBuy, ForeignSell = @ForeignSell, OpenInterest = @OpenInterest"
                            + " where EncSecurityId = @EncSecurityId and TradingTime = @TradingTime";
                    cmd.Parameters.Add("@OpenPx", DbType.Double).Value = record.DOpenPx;
                    cmd.Parameters.Add("@ClosePx", DbType.Double).Value = record.DClosePx;
                    cmd.Parameters.Add("@HighPx", DbType.Double).Value = record.DHighPx;
                    cmd.Parameters.Add("@LowPx", DbType.Double).Value = record.DLowPx;
                    cmd.Parameters.Add("@RefPx", DbType.Double).Value = record.DRefPx;
                    cmd.Parameters.Add("@Vol", DbType.Int64).Value = record.DVol;
                    cmd.Parameters.Add("@Val", DbType.Int64).Value = record.DVal;
                    cmd.Parameters.Add("@BuyVol", DbType.Int64).Value = record.DBuyVol;
                    cmd.Parameters.Add("@SellVol", DbType.Int64).Value = record.DSellVol;
                    cmd.Parameters.Add("@PtVol", DbType.Int64).Value = record.DPtVol;
                    cmd.Parameters.Add("@PtVal", DbType.Int64).Value = record.DPtVal;
                    cmd.Parameters.Add("@ForeignBuy", DbType.Int64).Value = record.DForeignBuy;
                    cmd.Parameters.Add("@ForeignSell", DbType.Int64).Value = record.DForeignSell;
                    cmd.Parameters.Add("@OpenInterest", DbType.Int64).Value = record.OpenInterest;
                    cmd.Parameters.Add("@EncSecurityId", DbType.String).Value = DatabaseManager.GetEncryptedSymbol(record.Symbol);
                    cmd.Parameters.Add("@TradingTime", DbType.UInt64).Value = record.DTradingTime;
                    cmd.ExecuteNonQuery();

                    // The cached snapshot object is changed in place, so later calls see the new
                    // values without another query.
                    si.OpenPx = record.DOpenPx;
                    si.ClosePx = record.DClosePx;
                    si.HighPx = record.DHighPx;
                    si.LowPx = record.DLowPx;
                    si.RefPx = record.DRefPx;
                    si.Vol = record.DVol;
                    si.Val = record.DVal;
                    si.BuyVol = record.DBuyVol;
                    si.SellVol = record.DSellVol;
                    si.PtVol = record.DPtVol;
                    si.PtVal = record.DPtVal;
                    si.ForeignBuy = record.DForeignBuy;
                    si.ForeignSell = record.DForeignSell;
                    si.OpenInterest = record.OpenInterest;
                }
            }
            finally
            {
                // Released in finally so a failed update does not leave the symbol blocked; the
                // exception still reaches the caller.
                lock (SyncObject)
                {
                    int index = SymbolsInProgress.IndexOfKey(record.Symbol);

                    if (index >= 0)
                    {
                        SymbolsInProgress.RemoveAt(index);
                    }
                }
            }
        }
        else
        {
            // Newer day or nothing cached: the changes are fetched asynchronously, and the symbol
            // stays in SymbolsInProgress until UpdateEODThreadProc releases it.
            if (si == null || record.DTradingTime > si.TradingTime)
            {
                TradingApi.ResultCallback eventHandler = new TradingApi.ResultCallback(UpdateEODThreadProc);

                // The cached snapshot travels as the query state and reaches UpdateEODThreadProc
                // as firstRec, where it decides whether older rows are rescaled.
                TradingApi.QueryDailyBars(record.Symbol, record.DTradingTime, si,
                    eventHandler);

                return;
            }
            else
            {
                // Record for an earlier day than the cached one: nothing is written and the claim
                // is released.
                lock (SyncObject)
                {
                    int index = SymbolsInProgress.IndexOfKey(record.Symbol);

                    if (index >= 0)
                    {
                        SymbolsInProgress.RemoveAt(index);
                    }
                }
            }
        }
    }
}
