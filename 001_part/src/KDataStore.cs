/*
 * Fetches one page of K-data records from the server and writes them into KDataItems. Each saved
 * row is then forwarded to the quote, bar and trade-update stores. StartLoad sends the request
 * from _LastBeginEncryptedSymbol, and _WorkFlag keeps a second request from starting while one
 * runs. DoSaveKData, the callback, stores the next start symbol from Fields[0], writes every
 * record under one change id, and clears _WorkFlag at the end. _KDataItems is a symbol-sorted
 * cache of rows, shared under _Lock with Reset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Text;
using WelreTro.Utils;
using WelreTro.Data;

public static class KDataStore
{
    #region Save kdata to database

    /// <summary>
    /// Maps a field index in the wire format to a column, database type and parser. A field without
    /// an explicit index takes the index after the previous one, starting at 1, so entry 0 is
    /// reached only by an explicit 0.
    /// </summary>
    static ColumnDefinition[] FieldTypeInfo = new ColumnDefinition[]
    {
        new ColumnDefinition("EncryptedSymbol", DbType.String),
        new ColumnDefinition("TY", DbType.Int64, ParseUInt32),
        new ColumnDefinition("O", DbType.Double, ParseDouble),
        new ColumnDefinition("C", DbType.Int64, ParseInt64),
        new ColumnDefinition("H", DbType.Double, ParseDouble),
        new ColumnDefinition("L", DbType.Int64, ParseInt64),
        new ColumnDefinition("V", DbType.Double, ParseDouble),
        new ColumnDefinition("AM", DbType.Double, ParseDouble),
        new ColumnDefinition("IX", DbType.Int64, ParseInt64),
        new ColumnDefinition("CA", DbType.Int64, ParseInt64),
        new ColumnDefinition("PC", DbType.Int64, ParseInt64),
        new ColumnDefinition("MAA0", DbType.Int64, ParseInt64),
        new ColumnDefinition("MAV0", DbType.Int64, ParseInt64),
        new ColumnDefinition("MAA1", DbType.Int64, ParseInt64),
        new ColumnDefinition("MAV1", DbType.Int64, ParseInt64),
        new ColumnDefinition("DIF", DbType.Int64, ParseInt64),
        new ColumnDefinition("DEA", DbType.Int64, ParseInt64),
        new ColumnDefinition("MACD", DbType.Int64, ParseInt64),
        new ColumnDefinition("K", DbType.Int64, ParseInt64),
        new ColumnDefinition("D", DbType.Double, ParseDouble),
        new ColumnDefinition("J", DbType.Double, ParseDouble),
        new ColumnDefinition("MTM", DbType.Double, ParseDouble),
        new ColumnDefinition("MMT", DbType.Double, ParseDouble),
        new ColumnDefinition("RSI1", DbType.Double, ParseDouble),
        new ColumnDefinition("RSI2", DbType.Double, ParseDouble),
        new ColumnDefinition("RSI3", DbType.Int64, ParseInt64),
        new ColumnDefinition("LWS", DbType.Int64, ParseInt64),
        new ColumnDefinition("LWR", DbType.Double, ParseDouble),
        new ColumnDefinition("WAD", DbType.Double, ParseDouble),
        new ColumnDefinition("MAR", DbType.Double, ParseDouble),
        new ColumnDefinition("VMA1", DbType.Int64, ParseInt64),

        new ColumnDefinition("END", DbType.Int64, ParseUInt32),
        new ColumnDefinition("ANN", DbType.String),
        new ColumnDefinition("IR", DbType.String),
        new ColumnDefinition("PHDY", DbType.Int64, ParseInt64),
        new ColumnDefinition("EXR", DbType.Int64, ParseInt64),
    };

    /// <summary>
    /// -1 means not loaded yet; _CreateChangeId seeds it from KDatas and then counts up in memory.
    /// </summary>
    private static long _ChangeId = -1;

    static object _Lock = new object();

    /// <summary>
    /// Set by StartLoad and cleared by DoSaveKData's finally or by Reset, so at most one request is
    /// in flight.
    /// </summary>
    static bool _WorkFlag = false;
    /// <summary>
    /// Null after Reset makes DoSaveKData drop any late response; StartLoad turns null into empty,
    /// which asks for the list from its start.
    /// </summary>
    static string _LastBeginEncryptedSymbol = string.Empty; // 记录上一次保存中最后保存的证券
    static List<KDataItem> _KDataItems = new List<KDataItem>();
    static Random _RandomGenerator = new Random(DateTime.Now.Millisecond);

    /// <summary>
    /// Read without the lock, so it can return -1 before the first id is created.
    /// </summary>
    public static long GetCurrentId()
    {
        return _ChangeId;
    }

    /// <summary>
    /// 重置更新状态
    /// </summary>
    public static void Reset()
    {
        lock (_Lock)
        {
            _ChangeId = -1;
            _LastBeginEncryptedSymbol = null;
            _KDataItems.Clear();
            _WorkFlag = false;
        }
    }

    /// <summary>
    /// Returns the shared list itself, not a copy, which _GetKDataItem changes under _Lock.
    /// </summary>
    public static List<KDataItem> GetEntries()
    {
        return _KDataItems;
    }

    static KDataItem _GetKDataItem(string encrypted_symbol, SQLiteConnection cn)
    {
        return _GetKDataItem(encrypted_symbol, cn, false);
    }

    /// <summary>
    /// Cached items are reused unless refresh is set. A miss or a refresh reads the row from
    /// KDataItems. A symbol with no row returns null and is not cached. The cache is read and
    /// changed under _Lock, the lock that Reset clears it under.
    /// </summary>
    static KDataItem _GetKDataItem(string encrypted_symbol, SQLiteConnection cn, bool refresh)
    {
        lock (_Lock)
        {
            // The list is re-sorted after every add with CompareBySymbol, the same comparer given
            // to the search; the query below also runs while _Lock is held.
            int _index = QuickSearchHelper.IndexOf<KDataItem, string>(_KDataItems, encrypted_symbol, new SearchByDelegated<KDataItem, string>(KDataItem.CompareBySymbol));
            if (!refresh && _index >= 0) return _KDataItems[_index];
            using (SQLiteCommand cmd = new SQLiteCommand(cn))
            {
                cmd.CommandText = "SELECT * FROM KDataItems WHERE EncryptedSymbol = @__es";
                cmd.Parameters.Add("@__es", DbType.String).Value = encrypted_symbol;
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataSet ds = new DataSet();
                da.Fill(ds);
                List<KDataItem> items = DataReaderHelper.FromDataTable<KDataItem>(ds.Tables[0]);
                if (items.Count > 0)
                {
                    if (_index >= 0)
                        _KDataItems[_index] = items[0];
                    else
                    {
                        _KDataItems.Add(items[0]);
                        _KDataItems.Sort(new Comparison<KDataItem>(KDataItem.CompareBySymbol));
                    }
                    return items[0];
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Returns -1 when inactive or when no connection opens, without advancing the counter.
    /// Otherwise the first call reads Max(ChangeId) from KDatas; with max 41 it returns 42, then 43
    /// on the next call. An empty table leaves -1, so the first id is 0.
    /// </summary>
    private static long _CreateChangeId()
    {
        if (!SettingsStore.GetIsActive()) return -1;
        if (_ChangeId == -1)
        {
            SQLiteConnection cn = null;
            try
            {
                cn = DatabaseManager.OpenDefaultConnection();
                if (cn == null)
                    return -1;
                using (SQLiteCommand _cmd = new SQLiteCommand(cn))
                {
                    _cmd.CommandText = "SELECT Max(ChangeId) FROM KDatas";
                    object v = _cmd.ExecuteScalar();
                    if (v != DBNull.Value)
                        _ChangeId = long.Parse(v.ToString());
                }
            }
            finally
            {
                DatabaseManager.CloseConnection(ref cn);
            }
        }
        // The new id is kept only in memory here and is written through the records that use it.
        return ++_ChangeId;
    }

    /// <summary>
    /// Fields[1] holds '#'-separated records, each '|'-separated with the symbol first and then
    /// values as "index^value" or a bare value. Each record updates its row or inserts one, new
    /// symbols get their names, and the refreshed row is forwarded according to settings and
    /// licenses. The page shares one transaction, which is also committed after each insert.
    /// </summary>
    static void DoSaveKData(string function, string parameter, object state, LoginResponse response)
    {
        KDataItem item = null;
        string[] kdatas;
        int _ex, _i;
        string encrypted_symbol, field_value, v;
        string[] entries;
        long change_id;
        SQLiteConnection data_cn = null;
        SQLiteTransaction sum_tran = null;
        try
        {
            if (ShutdownSignal.NeedToStop || !SettingsStore.GetIsActive()) return;
            if (response.Status == ResultCode.Discarded) return;
            if (response.Status != ResultCode.OK)
            {
                SettingsStore.LogMessage("Failed to load prices from server. Status=" + response.Status.ToString() + ", Message=" + response.Message);
                MainForm.MarkError();
                return;
            }
            if (response.Fields == null || response.Fields.Length < 2) return;
            MainForm.MarkDataReceived();
            string _beginSymbol;
            // Swaps atomically: _beginSymbol keeps the start this request used and Fields[0]
            // becomes the next start. Returning here still clears _WorkFlag in the finally.
            lock (_Lock)
            {
                if (_LastBeginEncryptedSymbol == null || !SettingsStore.GetIsActive())
                    return;
                _beginSymbol = _LastBeginEncryptedSymbol;
                _LastBeginEncryptedSymbol = response.Fields[0].ToString();
            }
            v = response.Fields[1];
            if (v == null || v.Length == 0)
                return;
            // Every record in this page is stamped with the same change id.
            change_id = _CreateChangeId();
            if (v == string.Empty || !SettingsStore.GetIsActive())
                return;
            char[] split_char = { '#' };
            kdatas = v.Split(split_char);
            data_cn = DatabaseManager.OpenConnectionWithOptions(ConnectionKind.D, 1, false);
            if (data_cn == null)
                return;
            sum_tran = DatabaseManager.BeginTransaction(data_cn);
            // KData数据保存            
            using (SQLiteCommand data_cmd = new SQLiteCommand(data_cn))
            {
                // Fisher–Yates shuffle, so records are written in random order. Example with 3
                // records: at _i=2 slot 2 swaps with a random slot 0–2, then at _i=1 slot 1 swaps
                // with slot 0 or 1.
                if (kdatas.Length > 1)
                {
                    _i = kdatas.Length;
                    while (_i > 1)
                    {
                        _i--;
                        int _j = _RandomGenerator.Next(_i + 1);
                        string _item = kdatas[_j];
                        kdatas[_j] = kdatas[_i];
                        kdatas[_i] = _item;
                    }
                }
                // 对所有K线数据集合进行循环
                foreach (string kdata in kdatas)
                {
                    // Returning here leaves the open transaction uncommitted; the finally closes
                    // the connection and clears _WorkFlag.
                    if (ShutdownSignal.NeedToStop || !SettingsStore.GetIsActive()) return;
                    MainForm.MarkDataWritten();
                    string[] _Items = kdata.Split('|');
                    encrypted_symbol = _Items[0];
                    item = _GetKDataItem(encrypted_symbol, data_cn);

                    if (item == null) // 如果之前未曾保存过相关数据
                    {
                        item = new KDataItem();
                        item.Symbol = encrypted_symbol;
                    }
                    // This sets the change id on the cached or new in-memory object; the row gets
                    // it through @c_id.
                    item.ChangeId = change_id;
                    data_cmd.Parameters.Clear();
                    StringBuilder sql_sb = new StringBuilder("UPDATE KDataItems SET ");
                    int _next_type_info = 0;
                    field_value = string.Empty;
                    bool use_pure_digital = false;
                    // 对各个数据项进行循环
                    for (_ex = 1; _ex < _Items.Length; _ex++)
                    {
                        string _item = _Items[_ex];
                        entries = _item.Split('^');
                        if (entries.Length == 2)
                        {
                            // 放置了下一个字段索引字符
                            _next_type_info = int.Parse(entries[0].ToString());
                            field_value = entries[1];
                        }
                        else
                        {
                            _next_type_info++;
                            field_value = entries[0];
                        }
                        string field_name = FieldTypeInfo[_next_type_info].GetColumnName();
                        // 组装替换 SQL 脚本
                        sql_sb.Append(field_name).Append("=@").Append(_ex).Append(',');
                        // In FieldTypeInfo only PHDY starts with "PH"; the flag gates the bar and
                        // trade updates further down.
                        if (!use_pure_digital)
                            use_pure_digital = field_name.StartsWith("PH");
                        //  添加对应的 SQL 参数
                        data_cmd.Parameters.Add("@" + _ex.ToString(), FieldTypeInfo[_next_type_info].GetDbType()).Value = FieldTypeInfo[_next_type_info].ConvertValue(field_value);
                    }
                    // This follows the trailing comma from the loop, so the SET list stays valid;
                    // ExchangeCode is written as 0.
                    sql_sb.Append(" ChangeId=@c_id, ExchangeCode=0 WHERE EncryptedSymbol=@__es");
                    //  添加其他 SQL 参数
                    data_cmd.Parameters.Add("@c_id", DbType.Int64).Value = change_id;
                    data_cmd.Parameters.Add("@__es", FieldTypeInfo[0].GetDbType()).Value = encrypted_symbol;
                    data_cmd.CommandText = sql_sb.ToString();
                    // Zero rows updated means the symbol has no row yet.
                    if (data_cmd.ExecuteNonQuery() == 0)
                    {
                        // 当替换数据记录时遇到无法更新就是没有记录，那么补充记录
                        StringBuilder _append_sb = new StringBuilder("INSERT INTO KDataItems (EncryptedSymbol, ChangeId, ");
                        StringBuilder _append_values = new StringBuilder("VALUES (@__es, @c_id, ");
                        // The fields are reparsed in the same order, so the column list lines up
                        // with the @n parameters still held from the update.
                        _next_type_info = 0;
                        field_value = string.Empty;
                        for (_ex = 1; _ex < _Items.Length; _ex++)
                        {
                            string _item = _Items[_ex];
                            entries = _item.Split('^');
                            if (entries.Length == 2)
                            {
                                // 放置了下一个字段索引字符
                                _next_type_info = int.Parse(entries[0].ToString());
                                field_value = entries[1];
                            }
                            else
                            {
                                _next_type_info++;
                                field_value = entries[0];
                            }
                            _append_sb.Append(FieldTypeInfo[_next_type_info].GetColumnName()).Append(',');
                            _append_values.Append('@').Append(_ex).Append(',');
                        }
                        _append_sb.Append("ExchangeCode) ");
                        _append_values.Append("0)");
                        _append_sb.Append(_append_values);
                        data_cmd.CommandText = _append_sb.ToString();
                        if (ShutdownSignal.NeedToStop || !SettingsStore.GetIsActive()) return;
                        data_cmd.ExecuteNonQuery();

                        // A synchronous lookup for the new symbol; the part after '#' goes to
                        // Name1 and the part before to Name2.
                        LoginResponse item_security = TradingApi.CallSync(encrypted_symbol);
                        if (item_security.Status == ResultCode.OK)
                        {
                            string[] _is = item_security.Fields[0].Split('#');
                            data_cmd.Parameters.Clear();
                            data_cmd.CommandText = "UPDATE KDataItems SET Name1=@__n1, Name2=@__n2 WHERE EncryptedSymbol=@__es";
                            data_cmd.Parameters.Add("@__n1", DbType.String).Value = ToUnsign(_is[1]);
                            data_cmd.Parameters.Add("@__n2", DbType.String).Value = ToUnsign(_is[0]);
                            data_cmd.Parameters.Add("@__es", DbType.String).Value = encrypted_symbol;
                            data_cmd.ExecuteNonQuery();
                        }
                        // Each insert is committed at once, and the remaining records continue in
                        // a fresh transaction.
                        DatabaseManager.CommitTransaction(sum_tran); // 提交事务
                        sum_tran = DatabaseManager.BeginTransaction(data_cn);
                        DatabaseManager.SetSymbolCache(null);
                    }
                    // Re-read with refresh, so the cache and the stores below see the row as just
                    // written.
                    item = _GetKDataItem(encrypted_symbol, data_cn, true);
                    // Rows with ExchangeCode "SZ" are forwarded only with GetDailyReport, "SH"
                    // only with GetWeeklyReport, and any other code always.
                    if (item != null && (!(item.ExchangeCode == "SZ") || SettingsStore.GetDailyReport()))
                    {
                        if (!(item.ExchangeCode == "SH") || SettingsStore.GetWeeklyReport())
                        {
                            if (item != null)
                            {
                                if (SettingsStore.HasBasicLicense())
                                    QuoteStore.SaveQuote(item, data_cn);
                                // Bar and trade updates run only for records that carried a PH
                                // field and a positive close price.
                                if (use_pure_digital && item.MClosePx > 0.0)
                                {
                                    if (SettingsStore.HasProLicense())
                                        BarStore.SaveQuote(item);
                                    // Only rows with bit 0 of BitFlag set reach the trade update.
                                    if (SettingsStore.HasEnterpriseLicense() && (item.BitFlag & 0x1) > 0)
                                        QuoteCache.ApplyTradeUpdate(item);
                                }
                            }
                        }
                    }
                }
            }
            // 更新变更记录
            if (_beginSymbol == string.Empty && !ShutdownSignal.NeedToStop && data_cn != null)
            {
                using (SQLiteCommand _commit = new SQLiteCommand(data_cn))
                {
                    _commit.CommandText = "UPDATE Changes SET K=-1 WHERE ChangeId=@c_id";
                    _commit.Parameters.Add("@c_id", DbType.Int64).Value = change_id;
                    if (_commit.ExecuteNonQuery() > 0)
                    {
                        DatabaseManager.CommitTransaction(sum_tran);
                        sum_tran = null;
                        DatabaseManager.SetSymbolCache(null);
                    }
                }
            }
            DatabaseManager.CommitTransaction(sum_tran);
        }
        catch (Exception _exp)
        {
            // Any failure rolls back the uncommitted part of the page; rows already committed
            // after earlier inserts stay.
            MainForm.MarkError();
            SettingsStore.LogException("保存交易数据发生错误。", _exp);
            DatabaseManager.RollbackTransaction(sum_tran);
            DatabaseManager.CloseConnection(ref data_cn);
            DatabaseManager.HandleBusyException(_exp);
        }
        finally
        {
            DatabaseManager.CloseConnection(ref data_cn);
            // Cleared on every outcome, so the next StartLoad can send a request.
            lock (_Lock)
                _WorkFlag = false;
        }
    }

    /// <summary>
    /// Does nothing while a request runs; after Reset it starts from the empty symbol, otherwise
    /// from the one the last response returned.
    /// </summary>
    public static void StartLoad()
    {
        if (!SettingsStore.GetIsActive()) return;
        lock (_Lock)
        {
            if (_WorkFlag) return;
            _WorkFlag = true;
            if (_LastBeginEncryptedSymbol == null)
                _LastBeginEncryptedSymbol = string.Empty;
        }
        TradingApi.CallAsync(_LastBeginEncryptedSymbol, null, DoSaveKData);
    }

    private static object ParseDouble(string v)
    {
        // Parses with the helper's en-US number format, so the decimal separator does not depend
        // on the machine's culture.
        return double.Parse(v, LocalizeHelper.EnUSNumberFormatInfo);
    }

    private static object ParseInt64(string v)
    {
        return long.Parse(v);
    }

    private static object ToUnsign(string v)
    {
        return LocalizeHelper.ToUnsign(v);
    }

    private static object ParseUInt32(string v)
    {
        // Returns a long, matching the Int64 type declared for TY and END.
        return long.Parse(v);
    }

    #endregion
}
