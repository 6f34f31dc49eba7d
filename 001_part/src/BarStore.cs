/*
 * Keeps the minute bars stored through the M connection current from incoming quote items. It
 * either updates the newest stored bar in place or asks the server for missing bars and rewrites
 * them. SaveQuote marks a symbol in _SymbolsInProgress so only one save or fetch per symbol runs
 * at a time. When it starts a fetch, it leaves that mark for _UpdateLatestMarketItemHandler, which
 * clears it once no further page is requested. Both methods share _CachedMarketItems, the last
 * known bar per symbol, and every cache access takes the _CCB lock.
 */
using System;
using System.Collections.Generic;
using WelreTro.Utils;
using System.Data;
using System.Data.SQLite;
using WelreTro.Data;

public static class BarStore
{
    /// <summary>
    /// Guards both sorted lists; database queries run outside it, so only list reads and writes are
    /// serialized.
    /// </summary>
    static Object _CCB = new Object();
    /// <summary>
    /// Symbols with a save or fetch under way; only presence of the key is checked, the stored
    /// value is never read.
    /// </summary>
    static SortedList<string, int> _SymbolsInProgress = new SortedList<string, int>();
    /// <summary>
    /// Last known bar per symbol, compared against each new quote to choose between an in-place
    /// update and a fetch.
    /// </summary>
    static SortedList<string, MinuteBar> _CachedMarketItems = new SortedList<string, MinuteBar>();

    /// <summary>
    /// Also drops the in-progress marks, so a save for a symbol can start again even while an
    /// earlier fetch for it is still pending.
    /// </summary>
    public static void ClearCaches()
    {
        lock (_CCB)
        {
            _SymbolsInProgress.Clear();
            _CachedMarketItems.Clear();
        }
    }

    /// <summary>
    /// Replaces an existing entry for the symbol or adds a new one, so a symbol never appears
    /// twice.
    /// </summary>
    private static void _CacheMarketItem(string encrypted_symbol, MinuteBar item)
    {
        lock (_CCB)
        {
            int _i = _CachedMarketItems.IndexOfKey(encrypted_symbol);
            if (_i >= 0)
            {
                _CachedMarketItems[encrypted_symbol] = item;
                return;
            }
            _CachedMarketItems.Add(encrypted_symbol, item);
        }
    }

    /// <summary>
    /// Returns the cached bar or loads the first matching Symbol row and caches it; no row returns
    /// null and caches nothing, so the next call queries again. The lock is released during the
    /// query, so two callers can both query and the later write wins.
    /// </summary>
    private static MinuteBar _GetMarketItem(string encrypted_symbol, SQLiteConnection cn)
    {
        lock (_CCB)
        {
            int _i = _CachedMarketItems.IndexOfKey(encrypted_symbol);
            if (_i >= 0) return _CachedMarketItems.Values[_i];
        }
        using (SQLiteCommand _cmd = new SQLiteCommand("SELECT * FROM Symbol WHERE EncryptedSymbol=@__es", cn))
        {
            // The cache key is the symbol as passed in, while the column is compared with the
            // value GetEncryptedSymbol derives from it.
            _cmd.Parameters.Add("@__es", DbType.String).Value = DatabaseManager.GetEncryptedSymbol(encrypted_symbol);
            SQLiteDataAdapter _adp = new SQLiteDataAdapter(_cmd);
            DataSet _ds = new DataSet();
            _adp.Fill(_ds);
            List<MinuteBar> _items = DataReaderHelper.FromDataTable<MinuteBar>(_ds.Tables[0]);
            if (_items.Count > 0)
            {
                lock (_CCB)
                    _CachedMarketItems[encrypted_symbol] = _items[0];
                return _items[0];
            }
            return null;
        }
    }

    /// <summary>
    /// Skips when stopping, inactive, or when the symbol is already in progress. Bars are bucketed
    /// by TradingTime/60: a cached bar in the item's bucket is updated in place, a missing or older
    /// one starts a fetch, and a cached bar in a later bucket leaves everything unchanged.
    /// </summary>
    public static void SaveQuote(KDataItem k_item)
    {
        // 有退出请求的时候不执行
        if (ShutdownSignal.NeedToStop || !SettingsStore.GetIsActive()) return;
        // True means the finally releases the in-progress mark; set false once a fetch is handed
        // to the handler, which then owns the release.
        bool _x;
        SQLiteConnection _k_cn;
        MinuteBar _chache_item;
        lock (_CCB)
        {
            // A second quote for a symbol already in progress is dropped, not queued.
            if (_SymbolsInProgress.IndexOfKey(k_item.Symbol) >= 0) return;
            _SymbolsInProgress.Add(k_item.Symbol, 1);
        }
        _x = true;
        _k_cn = null;
        try
        {
            _k_cn = DatabaseManager.OpenConnectionWithOptions(ConnectionKind.M, k_item.CID, false);
            // Returning here still runs the finally, so the mark is released.
            if (_k_cn == null) return;
            _chache_item = _GetMarketItem(k_item.Symbol, _k_cn);
            // Example: cached TradingTime 3605 and item 3659 both give bucket 60, so the row is
            // updated; an item at 3660 gives 61 and takes the fetch branch.
            if (_chache_item != null && _chache_item.TradingTime / 60L == k_item.MTradingTime / 60L)
            {
                MainForm.MarkDataWritten();
                using (SQLiteCommand _cmd = new SQLiteCommand(_k_cn))
                {
                    _cmd.CommandText = "UPDATE KReptItems SET ClosePx=@__cp, HighPx=@__hp, LowPx=@__lp, Vol=@__v, " +
                        "BuyVol=@__bv, SellVol=@__sv, TradingTime=@__t WHERE EncryptedSymbol=@__es AND (TradingTime/60) = @__tt";
                    _cmd.Parameters.Add("@__cp", DbType.Double).Value = k_item.MClosePx;
                    _cmd.Parameters.Add("@__hp", DbType.Double).Value = k_item.MHighPx;
                    _cmd.Parameters.Add("@__lp", DbType.Double).Value = k_item.MLowPx;
                    _cmd.Parameters.Add("@__v", DbType.Int64).Value = k_item.MVol;
                    _cmd.Parameters.Add("@__bv", DbType.Int64).Value = k_item.MBuyVol;
                    _cmd.Parameters.Add("@__sv", DbType.Int64).Value = k_item.MSellVol;
                    _cmd.Parameters.Add("@__t", DbType.Int64).Value = k_item.MTradingTime;
                    _cmd.Parameters.Add("@__es", DbType.String).Value = DatabaseManager.GetEncryptedSymbol(k_item.Symbol);
                    _cmd.Parameters.Add("@__tt", DbType.Int64).Value = (k_item.MTradingTime / 60L);
                    _cmd.ExecuteNonQuery();
                    // The cached object is changed only after the update succeeds, so the next
                    // quote compares against the new time without rereading the table.
                    _chache_item.ClosePx = k_item.MClosePx;
                    _chache_item.HighPx = k_item.MHighPx;
                    _chache_item.LowPx = k_item.MLowPx;
                    _chache_item.Vol = k_item.MVol;
                    _chache_item.BuyVol = k_item.MBuyVol;
                    _chache_item.SellVol = k_item.MSellVol;
                    _chache_item.TradingTime = k_item.MTradingTime;
                }
            }
            else if (_chache_item == null || _chache_item.TradingTime / 60L < k_item.MTradingTime / 60L)
            {
                // The cached bar, possibly null, travels as state so the handler can detect an
                // AdjustRate change on the overlapping bar.
                TradingApi.QueryMinuteBars(k_item.Symbol, k_item.MTradingTime, _chache_item, _UpdateLatestMarketItemHandler);
                _x = false;
            }
        }
        catch (Exception exp)
        {
            // Busy errors propagate after the finally has run; all other errors are logged and
            // swallowed.
            if (DatabaseManager.IsBusyException(exp)) throw;
            SettingsStore.LogException("Save KReporter items error", exp);
            MainForm.MarkError();
        }
        finally
        {
            DatabaseManager.CloseConnection(ref _k_cn);
            if (_x)
                lock (_CCB)
                {
                    int _i = _SymbolsInProgress.IndexOfKey(k_item.Symbol);
                    if (_i >= 0)
                        _SymbolsInProgress.RemoveAt(_i);
                }
        }
    }

    /// <summary>
    /// Handles each page from QueryMinuteBars. It decodes the bars in Fields[0] and requests the
    /// next page first if one is flagged. Then, in one transaction, it may rescale older rows'
    /// AdjustRate, deletes stored rows from the first bar's bucket onward, inserts every bar,
    /// commits, and caches the page's last bar.
    /// </summary>
    private static void _UpdateLatestMarketItemHandler(string function, string parameter, object state, LoginResponse response)
    {
        MainForm.MarkDataReceived();
        System.Data.SQLite.SQLiteCommand _cmd;
        string _symbol = string.Empty;
        SymbolInfo _cache_item = null;
        MinuteBar _kdata_item;
        List<MinuteBar> _items;
        MinuteBar _item;
        bool _x = false;
        SQLiteConnection _k_cn = null;
        System.Data.SQLite.SQLiteTransaction _tran = null;
        _symbol = string.Empty;
        _cache_item = null;
        MinuteBar _k_latest_item;
        try
        {
            // parameter is ';'-separated: args[0] is the symbol and args[2] is the time to ask for
            // when more pages follow. The symbol is read first, so every return releases it.
            string[] args = parameter.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            _symbol = args[0];
            if (ShutdownSignal.NeedToStop || !SettingsStore.GetIsActive()) return;
            // A discarded request returns silently; the finally still releases the mark.
            if (response.Status == ResultCode.Discarded) return;
            if (response.Status != ResultCode.OK)
            {
                SettingsStore.LogMessage("Failed to load prices from server. Status=" + response.Status.ToString() + ", Message=" + response.Message);
                MainForm.MarkError();
                return;
            }
            // The symbol's record supplies the CID for the connection and the EncryptedSymbol used
            // in every statement below.
            _cache_item = DatabaseManager.FindSymbol(_symbol);
            _items = DataParserHelper.DecodeArray<MinuteBar>(response.Fields[0].ToString());
            // An empty page ends the chain and frees the symbol.
            if (_items.Count == 0) return;
            // On the first page this is the bar SaveQuote passed in; on follow-up pages it is the
            // last bar of the previous page.
            _kdata_item = (MinuteBar)state;
            _item = _items[0];
            _k_cn = DatabaseManager.OpenConnectionWithOptions(ConnectionKind.M, _cache_item.CID, false);
            if (_k_cn == null) return;
            // A Fields[1] of "1" means more bars remain. The next page is requested from the last
            // bar of this one, and once it is, the symbol stays in progress.
            _k_latest_item = _items[_items.Count - 1];
            if (response.Fields[1] == Config.TrueStr)
            {
                // When more pages follow, args[2] must parse as a long; otherwise the error goes
                // to the catch before any transaction exists.
                long _next_time = long.Parse(args[2]);
                TradingApi.QueryMinuteBars(_symbol, _next_time, _k_latest_item, _UpdateLatestMarketItemHandler);
                _x = true;
            }
            _tran = DatabaseManager.BeginTransaction(_k_cn);
            using (_cmd = new System.Data.SQLite.SQLiteCommand(_k_cn))
            {
                // The rescale only applies when the previous bar and the first new bar share a
                // bucket but disagree on AdjustRate.
                if (_kdata_item != null && _kdata_item.AdjustRate != _item.AdjustRate &&
                    _kdata_item.TradingTime / 60L == _item.TradingTime / 60L)
                {
                    MainForm.MarkDataWritten();
                    // Example: previous rate 2.0 and new rate 3.0 give a factor of 1.5, so a
                    // stored earlier row at 4.0 becomes 6.0; rows in the shared bucket are
                    // excluded here and replaced below.
                    _cmd.CommandText = "UPDATE KReptItems SET AdjustRate=AdjustRate*@__ar WHERE EncryptedSymbol=@__es AND (TradingTime/60)<@__tt";
                    _cmd.Parameters.Add("@__ar", DbType.Double).Value = ((double)_item.AdjustRate / (double)_kdata_item.AdjustRate);
                    _cmd.Parameters.Add("@__es", DbType.String).Value = _cache_item.EncryptedSymbol;
                    _cmd.Parameters.Add("@__tt", DbType.Int64).Value = (_kdata_item.TradingTime / 60L);
                    _cmd.ExecuteNonQuery();
                }

                bool _clear = false;
                // 有退出请求的时候不执行，历史数据很多记录
                foreach (MinuteBar _subitem in _items)
                {
                    // Returning mid-page skips the commit; the finally still closes the connection
                    // and handles the mark.
                    if (ShutdownSignal.NeedToStop || !SettingsStore.GetIsActive()) return;
                    MainForm.MarkDataWritten();
                    // The delete of rows at or after the first bar's bucket runs once, so stored
                    // rows that the page overlaps are replaced. Every bar is then inserted.
                    if (!_clear)
                        _cmd.CommandText = "DELETE FROM KReptItems WHERE EncryptedSymbol=@__es AND (TradingTime/60)>=@__tt";
                    // Parameters are rebuilt for each bar so the delete on the first pass and the
                    // insert share one set; the delete uses only @__es and @__tt.
                    _cmd.Parameters.Clear();
                    _cmd.Parameters.Add("@__ar", DbType.Double).Value = _subitem.AdjustRate;
                    _cmd.Parameters.Add("@__op", DbType.Double).Value = _subitem.OpenPx;
                    _cmd.Parameters.Add("@__cp", DbType.Double).Value = _subitem.ClosePx;
                    _cmd.Parameters.Add("@__hp", DbType.Double).Value = _subitem.HighPx;
                    _cmd.Parameters.Add("@__lp", DbType.Double).Value = _subitem.LowPx;
                    _cmd.Parameters.Add("@__rp", DbType.Double).Value = _subitem.RefPx;
                    _cmd.Parameters.Add("@__v", DbType.Int64).Value = _subitem.Vol;
                    _cmd.Parameters.Add("@__bv", DbType.Int64).Value = _subitem.BuyVol;
                    _cmd.Parameters.Add("@__sv", DbType.Int64).Value = _subitem.SellVol;
                    _cmd.Parameters.Add("@__t", DbType.Int64).Value = _subitem.TradingTime;
                    _cmd.Parameters.Add("@__es", DbType.String).Value = _cache_item.EncryptedSymbol;
                    _cmd.Parameters.Add("@__tt", DbType.Int64).Value = (_subitem.TradingTime / 60L);
                    // The delete runs once, cut off at the first bar's bucket, before that bar's
                    // insert replaces the command text.
                    if (!_clear)
                        _cmd.ExecuteNonQuery();
                    _clear = true;
                    _cmd.CommandText = "INSERT INTO KReptItems(AdjustRate, OpenPx, ClosePx, HighPx, LowPx, RefPx, Vol, BuyVol, SellVol, TradingTime, EncryptedSymbol)" +
                        "VALUES (@__ar, @__op, @__cp, @__hp, @__lp, @__rp, @__v, @__bv, @__sv, @__t, @__es)";
                    _cmd.ExecuteNonQuery();
                }
            }
            DatabaseManager.CommitTransaction(_tran);
            // Caching the page's last bar makes the next SaveQuote compare against the newest
            // stored bar rather than the older one.
            _CacheMarketItem(_symbol, _k_latest_item);
        }
        catch (Exception exp)
        {
            // Rolls back the page, logs the request parameter with the raw payload, and then
            // leaves it to HandleBusyException.
            DatabaseManager.RollbackTransaction(_tran);
            SettingsStore.LogExceptionWithDetail("保存复权数据发生错误。", exp, parameter + ", Message=" + response.Fields[0].ToString());
            MainForm.MarkError();
            DatabaseManager.CloseConnection(ref _k_cn);
            DatabaseManager.HandleBusyException(exp);
        }
        finally
        {
            DatabaseManager.CloseConnection(ref _k_cn);
            // The mark stays set only when a next page was requested, so that page's handler
            // releases it.
            if (!_x)
                lock (_CCB)
                {
                    int _i = _SymbolsInProgress.IndexOfKey(_symbol);
                    if (_i >= 0) 
                        _SymbolsInProgress.RemoveAt(_i);
                }
        }
    }
}
