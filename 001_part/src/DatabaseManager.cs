/*
 * Manages the program's local SQLite databases as a static class. It builds connection strings
 * only after license and settings checks, and counts open connections so WaitForIdle can block
 * until all of them are closed. It brings each licensed database's tables and version up to the
 * statements the server supplies. It also keeps a lazily loaded, sorted symbol cache read from the
 * default database, maps symbols to encrypted codes, queries changed rows and refreshes symbol
 * names through TradingApi callbacks. Registry cleanup drops entries whose folder is gone and
 * copies an updated file into entries with an older version. Connections must be opened through
 * OpenConnectionWithOptions and released through CloseConnection to keep the counter balanced, and
 * failures whose message marks a busy database become report requests.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Sql;
using System.IO;
using System.Data.SQLite;
using System.Threading;
using System.Security.Cryptography;
using System.Security.Permissions;
using WelreTro.Data;
using WelreTro.Utils;
using Microsoft.Win32;

public static class DatabaseManager
{
    #region Define
    /// <summary>
    /// Number of connections opened by OpenConnectionWithOptions and not yet released by
    /// CloseConnection, changed only under _syncRoot. A connection disposed any other way keeps the
    /// count above zero, and WaitForIdle then never returns.
    /// </summary>
    private static int _openConnectionCount = 0;
    /// <summary>
    /// One lock covers both the counter and the event, so a Reset after an increment and a Set
    /// after the last decrement cannot interleave.
    /// </summary>
    private static object _syncRoot = new object();
    /// <summary>
    /// Signalled when no connection is open
    /// </summary>
    private static ManualResetEvent _noConnectionOpen = new ManualResetEvent(true);

    /// <summary>
    /// IntPtrLength
    /// </summary>
    private static readonly int[] IntPtrLength = new int[] { 32, 64 };

    /// <summary>
    /// Guards the cached symbol list.
    /// </summary>
    private static object _symbolCacheLock = new object();

    /// <summary>
    /// cached symbol list
    /// </summary>
    private static List<SymbolInfo> _symbolCache = null;
    #endregion

    #region Local database functions
    /// <summary>
    /// Thin wrappers around the transaction calls; commit and rollback do nothing when given null,
    /// so callers may pass a transaction that was never started.
    /// </summary>
    public static SQLiteTransaction BeginTransaction(SQLiteConnection conn)
    {
        return conn.BeginTransaction();
    }
    public static void CommitTransaction(SQLiteTransaction t)
    {
        if (t != null)
            t.Commit();
    }
    public static void RollbackTransaction(SQLiteTransaction t)
    {
        if (t != null)
            t.Rollback();
    }
    /// <summary>
    /// Opens kind D with id 1 and includes the optional segment that the last argument controls.
    /// </summary>
    public static SQLiteConnection OpenDefaultConnection()
    {
        return OpenConnectionWithOptions(ConnectionKind.D, 1, true);
    }
    public static SQLiteConnection OpenConnection(ConnectionKind type, long id)
    {
        return OpenConnectionWithOptions(type, id, true);
    }
    /// <summary>
    /// Builds the connection string from fixed segments, the install folder, the kind's name and,
    /// for kinds other than D, the formatted id, then opens it. The counter is raised before Open,
    /// so a connection that is still opening already holds WaitForIdle back.
    /// </summary>
    public static SQLiteConnection OpenConnectionWithOptions(ConnectionKind type, long id, bool param)
    {
        // Returns null without touching the counter when the kind's license is missing, the
        // install folder is empty, or id lies outside 1..GetRetryCount inclusive. With a retry
        // count of 3, ids 1 to 3 pass, and 0 or 4 return null.
        if ((type == ConnectionKind.D && !SettingsStore.HasBasicLicense())
            || (type == ConnectionKind.M && !SettingsStore.HasProLicense())
            || (type == ConnectionKind.T && !SettingsStore.HasEnterpriseLicense())
            || (String.IsNullOrEmpty(SettingsStore.GetInstallFolder())) || id < 1 || id > SettingsStore.GetRetryCount())
        {
            return null;
        }

        // Append(type) writes the enum member's name. Kind M with id 2 yields the prefix, the
        // install folder, "M", 2 through the format string, then the fixed suffix. Kind D gets no
        // id segment, so every valid D id gives the same connection string.
        StringBuilder s = new StringBuilder(CallerInspector.amt(-1676011245)).Append(SettingsStore.GetInstallFolder()).Append(type);

        if (type != ConnectionKind.D)
            s.Append(id.ToString(CallerInspector.amt(-1676012423)));

        s.Append(CallerInspector.amt(-1676011104));

        // The extra segment is added only when param is true; ApplySchema and SaveSymbolNames pass
        // false.
        if (param)
            s.Append(CallerInspector.amt(-1676011075));

        lock (_syncRoot)
        {
            _openConnectionCount++;
            // Reset under the same lock, so WaitForIdle callers block from here until the matching
            // close brings the count back to zero.
            _noConnectionOpen.Reset();
        }
        try
        {
            var connectionString = s.ToString();

            var connection = new SQLiteConnection(connectionString);
            connection.Open();
            return connection;
        }
        catch (Exception e)
        {
            // The increment is undone here because the caller receives null and will never call
            // CloseConnection. MarkConnectionFailure then requests a report for this kind and id
            // only when the error is a busy one.
            MainForm.MarkError();
            SettingsStore.LogException(CallerInspector.amt(-1676011134) + s.ToString(), e);
            lock (_syncRoot)
            {
                _openConnectionCount--;
                if (_openConnectionCount == 0)
                    _noConnectionOpen.Set();
            }
            MarkConnectionFailure(type, id, e);
            return null;
        }
    }
    /// <summary>
    /// Takes the variable by reference and sets it to null after disposing. A second call on the
    /// same variable, as in the catch-then-finally pairs below, sees null and leaves the counter
    /// alone.
    /// </summary>
    public static void CloseConnection(ref SQLiteConnection connection)
    {
        if (connection != null)
        {
            if (connection.State != ConnectionState.Closed)
            {
                connection.Close();
            }
            connection.Dispose();
            connection = null;
            lock (_syncRoot)
            {
                _openConnectionCount--;
                if (_openConnectionCount == 0)
                    _noConnectionOpen.Set();
            }

        }
    }
    /// <summary>
    /// Blocks with no timeout until the count reaches zero; it returns at once when nothing is
    /// open, because the event starts signalled.
    /// </summary>
    public static void WaitForIdle()
    {
        _noConnectionOpen.WaitOne();
    }
    /// <summary>
    /// Returns true when every database passes ApplySchema. Otherwise it returns the result of
    /// ReportService.RequestReports for the ones that failed.
    /// </summary>
    public static bool UpgradeDatabases()
    {
        bool result = true;
        try
        {
            // Collects every database that failed ApplySchema for each licensed kind. Kind D
            // contributes at most one key and the other kinds up to GetRetryCount each.
            List<PeriodKey> dboNeedUpdate = new List<PeriodKey>();

            if (SettingsStore.HasBasicLicense())
                dboNeedUpdate.AddRange(CheckDbStructure(ConnectionKind.D));
            if (SettingsStore.HasProLicense())
                dboNeedUpdate.AddRange(CheckDbStructure(ConnectionKind.M));
            if (SettingsStore.HasEnterpriseLicense())
                dboNeedUpdate.AddRange(CheckDbStructure(ConnectionKind.T));
            // When nothing failed, result stays true and ReportService is not called. Any
            // exception, including one from RequestReports, yields false.
            if (dboNeedUpdate.Count > 0)
            {
                result = ReportService.RequestReports(dboNeedUpdate);
            }
            return result;
        }
        catch (Exception e)
        {
            SettingsStore.LogException(CallerInspector.amt(-1676011406), e);
            MainForm.MarkError();
            return false;
        }
    }

    public static void CleanupRegistryEntries()
    {
        try
        {
            long dataVersion = TradingApi.GetDataVersion();
            // Walks the same subkeys once for each entry of IntPtrLength, 32 then 64. A pass
            // updates only subkeys whose bitness value equals that number, and it extracts and
            // runs the setup at most once, on its first such update.
            foreach (int bitness in IntPtrLength)
            {
                bool setupRun = false;
                // If the parent key is missing, the method returns during the first pass, so both
                // passes are skipped.
                RegistryKey software = Registry.CurrentUser.OpenSubKey(CallerInspector.amt(-1676011438), true);
                if (software == null)
                {
                    return;
                }
                foreach (string rdProKey in software.GetSubKeyNames())
                {
                    RegistryKey rdProKeyGet = software.OpenSubKey(rdProKey, true);
                    if (rdProKeyGet != null)
                    {
                        // Directory.Exists returns false for null or empty paths, so a subkey
                        // without this value is deleted along with one whose folder is gone. This
                        // happens on the first pass whatever the subkey's bitness.
                        string path = (string)rdProKeyGet.GetValue(CallerInspector.amt(-1676011506));
                        if (!Directory.Exists(path))
                        {
                            rdProKeyGet.Close();
                            software.DeleteSubKey(rdProKey);
                            continue;
                        }
                        // Both values are cast to int, so a missing or non-integer value throws
                        // and ends the whole cleanup in the outer catch. Example: bitness 64,
                        // stored 5, data version 7 updates the subkey on the 64 pass and skips it
                        // on the 32 pass.
                        if ((int)rdProKeyGet.GetValue(CallerInspector.amt(-1676011493)) == bitness
                            && (int)rdProKeyGet.GetValue(CallerInspector.amt(-1676011500)) < dataVersion)
                        {
                            if (!setupRun)
                            {
                                // The resource name puts the bitness between two fixed parts, so
                                // each pass extracts its own setup into the install folder before
                                // running it.
                                string text = CallerInspector.amt(-1676011294) + bitness + CallerInspector.amt(-1676011320);
                                string setupPath = SettingsStore.GetInstallFolder() + text;
                                AppInfo.ExtractResource(text, setupPath);
                                AppInfo.RunSetup(setupPath, false);
                                setupRun = true;
                            }
                            // Only a file already present at the destination is replaced, by the
                            // install folder's file of the same relative name. The stored version
                            // is raised only after a successful copy, so a failed copy is
                            // attempted again on a later run.
                            string destination = path + CallerInspector.amt(-1676011322);
                            if (System.IO.File.Exists(destination))
                            {

                                try
                                {
                                    System.IO.File.Copy(SettingsStore.GetInstallFolder() + CallerInspector.amt(-1676011322), destination, true);
                                    rdProKeyGet.SetValue(CallerInspector.amt(-1676011500), dataVersion, RegistryValueKind.DWord);
                                    WelreTro.Utils.Log.Write(string.Concat(CallerInspector.amt(-1676011351), path, CallerInspector.amt(-1676011331), dataVersion));
                                }
                                catch (Exception ex)
                                {
                                    SettingsStore.LogException(CallerInspector.amt(-1676011368), ex);
                                }
                            }
                        }
                        // Closes the subkey whether or not it was updated; deleted subkeys were
                        // closed before deletion.
                        rdProKeyGet.Close();
                    }
                }
                software.Close();

            }
        }
        catch (Exception e)
        {
            SettingsStore.LogException(CallerInspector.amt(-1676009626), e);
            MainForm.MarkError();
        }

    }
    #region private db function
    /// <summary>
    /// Returns false, which puts the key on UpgradeDatabases' list, when the connection fails, the
    /// first scalar is 0, the second is below the server date, or anything throws. Otherwise it
    /// reconciles tables with the server's statements and runs the upgrade statements, returning
    /// true even if some table statements failed.
    /// </summary>
    public static bool ApplySchema(PeriodKey dboUpdate)
    {
        SQLiteConnection connection = null;
        try
        {
            connection = OpenConnectionWithOptions(dboUpdate.GetPeriod(), dboUpdate.GetNumericKey(), false);
            if (connection == null)
                return false;

            long value;
            using (SQLiteCommand command = new SQLiteCommand(connection))
            {
                command.CommandText = CallerInspector.amt(-1676009664);

                // The scalar is parsed through ToString, so a null or non-numeric result throws,
                // is caught below and returns false.
                value = long.Parse(command.ExecuteScalar().ToString());

                // Both early returns put this database on the list that UpgradeDatabases hands to
                // ReportService.RequestReports. The second check fails when the local value is older than the
                // server value for this kind.
                if (value == 0)
                    return false;

                long dbDate = TradingApi.GetDatabaseDate(dboUpdate.GetPeriod().ToString());
                command.CommandText = CallerInspector.amt(-1676009495);
                value = long.Parse(command.ExecuteScalar().ToString());
                if (value < dbDate)
                    return false;
            }
            SortedList<string, string> localTableStatement = new SortedList<string, string>();
            SortedList<string, string> noneUsedStatement = new SortedList<string, string>();
            if (dboUpdate.GetPeriod() == ConnectionKind.D && !SettingsStore.HasBasicLicense())
            {
                using (SQLiteCommand deleteCmd = new SQLiteCommand(CallerInspector.amt(-1676009508), connection))
                {
                    deleteCmd.ExecuteNonQuery();
                }
            }
            // Each server entry is "name;statement", and only the first two parts are used, so a
            // statement with its own ';' is cut there. Names are upper-cased, so matching against
            // local tables ignores case, and a duplicate name makes Add throw and returns false.
            string[] statementCollection = TradingApi.GetTableStatements(dboUpdate.GetPeriod().ToString());
            foreach (string statementInfo in statementCollection)
            {
                string[] statement = statementInfo.Split(';');
                localTableStatement.Add(statement[0].ToUpper(), statement[1]);
            }


            using (SQLiteCommand cmd = new SQLiteCommand(connection))
            {
                cmd.CommandText = CallerInspector.amt(-1676009563);
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                DataSet list = new DataSet();
                da.Fill(list);
                string tableName;
                // The first column of each row is a table name. Names the server lists are
                // recorded as present; for any other name, a fixed command text followed by the
                // name is executed. Example: the server lists A and B and the database has B and
                // C, so C gets that command, B is kept and A's statement runs below.
                foreach (DataRow row in list.Tables[0].Rows)
                {
                    tableName = row[0].ToString().ToUpper();
                    if (localTableStatement.IndexOfKey(tableName) >= 0)
                    {
                        noneUsedStatement.Add(tableName, tableName);
                    }
                    else
                    {
                        cmd.CommandText = CallerInspector.amt(-1676009874) + tableName;
                        cmd.ExecuteNonQuery();
                    }
                }

                // Runs the server statement for each listed table not found locally. A failure is
                // logged and marks an error, but later statements still run and the return value
                // stays true.
                foreach (string key in localTableStatement.Keys)
                {
                    if (noneUsedStatement.IndexOfKey(key) < 0)
                    {
                        try
                        {
                            cmd.CommandText = localTableStatement[key];
                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            SettingsStore.LogException(CallerInspector.amt(-1676009872) + key + CallerInspector.amt(-1676009903), ex);
                            MainForm.MarkError();
                        }
                    }
                }
            }

            using (SQLiteCommand cmd1 = new SQLiteCommand(connection))
            {
                // Reads the stored version and asks the server for the upgrade statements that
                // belong after it.
                cmd1.CommandText = CallerInspector.amt(-1676009943);
                value = long.Parse(cmd1.ExecuteScalar().ToString());
                string[] statmentCollection = TradingApi.GetUpgradeStatements(dboUpdate.GetPeriod().ToString(), value);
                if (statmentCollection != null && statmentCollection.Length > 0)
                {
                    long ver = 0;
                    string[] info;
                    for (int k = 0; k < statmentCollection.Length; k++)
                    {
                        // Each entry is "version;command" and runs in order, while value tracks
                        // the highest version seen and never drops below the stored one. Example:
                        // stored 4 with entries 5 and 6 runs both, then writes 6. With no entries
                        // nothing is written; if one throws, the write is skipped and false is
                        // returned.
                        info = statmentCollection[k].Split(';');
                        ver = long.Parse(info[0]);
                        string commandText = info[1];
                        cmd1.CommandText = commandText;
                        cmd1.ExecuteNonQuery();
                        if (ver > value)
                            value = ver;
                    }
                    cmd1.CommandText = CallerInspector.amt(-1676009968) + value + CallerInspector.amt(-1676009741);
                    cmd1.ExecuteNonQuery();
                }
            }
        }
        catch (Exception e)
        {
            SettingsStore.LogException(CallerInspector.amt(-1676009774), e);
            MainForm.MarkError();
            return false;
        }
        finally
        {
            // Releases the connection on every path, including the early returns above.
            CloseConnection(ref connection);
        }
        return true;
    }

    /// <summary>
    /// Checks ids 1 through GetRetryCount for the kind, stopping after id 1 for kind D, and returns
    /// the keys whose ApplySchema returned false.
    /// </summary>
    private static List<PeriodKey> CheckDbStructure(ConnectionKind type)
    {
        List<PeriodKey> rs = new List<PeriodKey>();
        for (int i = 1; i <= SettingsStore.GetRetryCount(); i++)
        {
            PeriodKey dbo = new PeriodKey(type, i);
            if (ApplySchema(dbo) == false)
            {
                rs.Add(dbo);
            }
            if (type == ConnectionKind.D)
                break;
        }
        return rs;
    }
    #endregion

    /// <summary>
    /// Opens the given kind's database under the symbol's CID and returns the first result table,
    /// filtered by the symbol's encrypted code and a seconds value taken from date; any failure
    /// yields null.
    /// </summary>
    public static DataTable GetChangedRows(string symbol, ConnectionKind area, DateTime date)
    {

        SymbolInfo symbolInfo;
        SQLiteConnection connection = null;
        symbolInfo = null;

        try
        {
            // A symbol not in the cache leaves symbolInfo null; the dereference throws and is caught
            // below without calling MarkConnectionFailure.
            symbolInfo = FindSymbol(symbol);
            connection = OpenConnection(area, symbolInfo.CID);

            if (connection == null)
                return null;

            using (SQLiteCommand cmd = new SQLiteCommand(connection))
            {
                // Kind D uses one localized text pair. M and every other kind share a second pair
                // and differ only in the final fragment.
                if (area == ConnectionKind.D)
                    cmd.CommandText = CallerInspector.amt(-1676009808) + WelreTro.Utils.LocalizeHelper.GetText(CallerInspector.amt(-1676009831), CallerInspector.amt(-1676010136)) + CallerInspector.amt(-1676010117);
                else if (area == ConnectionKind.M)
                    cmd.CommandText = CallerInspector.amt(-1676009808) + WelreTro.Utils.LocalizeHelper.GetText(CallerInspector.amt(-1676010413), CallerInspector.amt(-1676010435)) + CallerInspector.amt(-1676010489);
                else
                    cmd.CommandText = CallerInspector.amt(-1676009808) + WelreTro.Utils.LocalizeHelper.GetText(CallerInspector.amt(-1676010413), CallerInspector.amt(-1676010435)) + CallerInspector.amt(-1675992306);

                // The symbol is bound by its cached encrypted code, not by the text passed in.
                cmd.Parameters.Add(CallerInspector.amt(-1676012214), DbType.String).Value = symbolInfo.EncryptedSymbol;
                // Whole seconds since DataParserHelper.Epoch, truncated by the cast. Example: 90.7 s
                // after Epoch gives 90.
                cmd.Parameters.Add(CallerInspector.amt(-1675992517), DbType.Int64).Value = (long)date.Subtract(DataParserHelper.Epoch).TotalSeconds;

                DataSet ds;
                SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                ds = new DataSet();
                da.Fill(ds);
                return ds.Tables[0];
            }
        }
        catch (Exception e)
        {
            SettingsStore.LogException(CallerInspector.amt(-1675992566), e);
            MainForm.MarkError();
            CloseConnection(ref connection);
            // The failure is reported against the symbol's CID, so nothing is reported when the
            // lookup itself failed.
            if (symbolInfo != null)
                MarkConnectionFailure(area, symbolInfo.CID, e);
            return null;
        }
        finally
        {
            CloseConnection(ref connection);
        }
    }

    /// <summary>
    /// Callback that LoadSymbols passes to TradingApi.CallWithCallback. It marks data as received
    /// on every call, even when it then returns because the program is inactive or the status is
    /// not Success; the second case also logs the server message.
    /// </summary>
    private static void SaveSymbolNames(string function, string parameter, object state, LoginResponse response)
    {
        SQLiteConnection connection = null;

        MainForm.MarkDataReceived();

        if (!SettingsStore.GetIsActive())
            return;

        if (response.Status != ResultCode.Success)
        {
            SettingsStore.LogMessage(CallerInspector.amt(-1675992558) + response.Message);
            MainForm.MarkError();
            return;
        }

        try
        {
            // Splits the first field on '#'. Parts 1 and 0 pass through LocalizeHelper.ToUnsign
            // and are bound with the parameter string. An empty part 0 returns before any
            // connection is opened. A field without '#' makes dataBack[1] throw, which is logged
            // and passed to MarkConnectionFailure for kind D id 1.
            string[] dataBack = response.Fields[0].Split('#');

            if (String.IsNullOrEmpty(dataBack[0]))
                return;

            connection = OpenConnectionWithOptions(ConnectionKind.D, 1, false);
            if (connection == null)
                return;

            using (SQLiteCommand sqlCommand = new SQLiteCommand(connection))
            {
                sqlCommand.CommandText = CallerInspector.amt(-1675992333);

                sqlCommand.Parameters.Add(CallerInspector.amt(-1675992434), DbType.String).Value = WelreTro.Utils.LocalizeHelper.ToUnsign(dataBack[1]);
                sqlCommand.Parameters.Add(CallerInspector.amt(-1675992417), DbType.String).Value = WelreTro.Utils.LocalizeHelper.ToUnsign(dataBack[0]);
                sqlCommand.Parameters.Add(CallerInspector.amt(-1675992725), DbType.String).Value = parameter;

                // The command runs through ExecuteReader and the reader is closed at once;
                // MarkDataWritten is reached only when that succeeds.
                sqlCommand.ExecuteReader().Close();
            }

            MainForm.MarkDataWritten();
        }
        catch (Exception e)
        {
            SettingsStore.LogException(CallerInspector.amt(-1675992711), e);
            MainForm.MarkError();
            CloseConnection(ref connection);
            MarkConnectionFailure(ConnectionKind.D, 1, e);
        }
        finally
        {
            CloseConnection(ref connection);
        }
    }

    /// <summary>
    /// Reads the first column of each row from the default database, appending an extra fragment
    /// when shouldInsert is false, and makes one TradingApi call per row with SaveSymbolNames as
    /// callback. The loop stops once GetIsActive turns false. The reader stays open across the
    /// calls and is closed in finally before the connection.
    /// </summary>
    public static void LoadSymbols(bool shouldInsert)
    {
        SQLiteConnection connection = null;
        SQLiteDataReader reader = null;
        try
        {
            connection = OpenDefaultConnection();
            if (connection == null)
                return;
            using (SQLiteCommand readerCmd = new SQLiteCommand(connection))
            {
                readerCmd.CommandText = CallerInspector.amt(-1675992764) + (shouldInsert ? string.Empty : CallerInspector.amt(-1675992775));
                reader = readerCmd.ExecuteReader();
                while (SettingsStore.GetIsActive() && reader.Read())
                {
                    TradingApi.CallWithCallback(reader.GetString(0), new TradingApi.ResultCallback(SaveSymbolNames));
                }
            }

        }
        catch (Exception e)
        {
            SettingsStore.LogException(CallerInspector.amt(-1675992814), e);
            MainForm.MarkError();
            CloseConnection(ref connection);
            MarkConnectionFailure(ConnectionKind.D, 1, e);
        }
        finally
        {
            if (reader != null)
                reader.Close();
            CloseConnection(ref connection);
        }
    }

    public static SymbolInfo FindSymbol(string symbol)
    {
        SymbolInfo bgs;
        // Searches with SymbolInfo.CompareSymbolToText, loading the cache on first use; a cache
        // loaded by GetSymbolCache is sorted with SymbolInfo.CompareSymbols.
        lock (_symbolCacheLock)
        {
            // GetSymbolCache takes _symbolCacheLock again inside this lock. Monitor locks are
            // re-entrant, so this does not deadlock.
            bgs = QuickSearchHelper.ValueOf<SymbolInfo, string>(GetSymbolCache(), symbol, SymbolInfo.CompareSymbolToText);
        }
        return bgs;
    }

    /// <summary>
    /// Get encrypted code form cache if not computer new
    /// </summary>
    public static string GetEncryptedSymbol(string symbol)
    {
        SymbolInfo symbols;
        string ret;
        // Uses the cached code for a known symbol and falls back to ComputeMd5Hash for an unknown
        // one, so every symbol gets a code.
        lock (_symbolCacheLock)
        {
            symbols = QuickSearchHelper.ValueOf<SymbolInfo, string>(GetSymbolCache(), symbol, SymbolInfo.CompareSymbolToText);
            if (symbols == null)
                ret = ComputeMd5Hash(symbol);
            else
                ret = symbols.EncryptedSymbol;
        }
        return ret;
    }

    /// <summary>
    /// Computes the MD5 hash of the fixed prefix, the symbol and the fixed suffix, encoded with
    /// Encoding.Default. Each of the 16 hash bytes goes through the same format string, so the
    /// output is 16 times that format's width.
    /// </summary>
    public static string ComputeMd5Hash(string symbol)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] s = md5.ComputeHash(Encoding.Default.GetBytes(CallerInspector.amt(-1675992588) + symbol + CallerInspector.amt(-1675992635)));
        StringBuilder str = new StringBuilder();
        for (int i = 0; i < s.Length; i++)
        {
            str.Append(s[i].ToString(CallerInspector.amt(-1675992609)));
        }
        return str.ToString();
    }

    /// <summary>
    /// Replaces the cache under the lock and does no sorting, unlike a load in GetSymbolCache.
    /// Passing null makes the next GetSymbolCache reload from the database.
    /// </summary>
    public static void SetSymbolCache(List<SymbolInfo> value)
    {
        lock (_symbolCacheLock)
        {
            _symbolCache = value;
        }
    }

    /// <summary>
    /// Checks once before and once inside the lock, so only the first caller to find the cache null
    /// runs the query.
    /// </summary>
    public static List<SymbolInfo> GetSymbolCache()
    {
        if (_symbolCache == null)
        {
            lock (_symbolCacheLock)
            {
                if (_symbolCache == null)
                {
                    SQLiteConnection connection = null;
                    SQLiteDataReader reader = null;
                    try
                    {
                        // The empty list is stored before the connection opens. If the open or the
                        // query fails, that list stays, and later calls return it without querying
                        // until SetSymbolCache replaces it; a failed open also returns null to
                        // this caller.
                        _symbolCache = new List<SymbolInfo>();
                        connection = OpenDefaultConnection();
                        if (connection == null)
                            return null;
                        using (SQLiteCommand cmd = new SQLiteCommand(connection))
                        {
                            // LocalizeHelper.Vietnamese chooses the middle fragment.
                            // DataReaderHelper.FromReader maps the rows to SymbolInfo, and they
                            // are then sorted so lookups see a consistent order.
                            cmd.CommandText = CallerInspector.amt(-1675992618) + (LocalizeHelper.Vietnamese ? CallerInspector.amt(-1676005600) : CallerInspector.amt(-1675992691)) + CallerInspector.amt(-1675992677);

                            reader = cmd.ExecuteReader();
                            _symbolCache = DataReaderHelper.FromReader<SymbolInfo>(reader);
                            _symbolCache.Sort(SymbolInfo.CompareSymbols);
                        }
                    }
                    catch (Exception e)
                    {
                        SettingsStore.LogException(CallerInspector.amt(-1675993010), e);
                        MainForm.MarkError();
                        CloseConnection(ref connection);
                        MarkConnectionFailure(ConnectionKind.D, 1, e);
                    }
                    finally
                    {
                        if (reader != null)
                            reader.Close();
                        CloseConnection(ref connection);
                    }
                }
            }
        }
        return _symbolCache;
    }

    public static bool IsBusyException(Exception e)
    {
        // Looks at most one level into InnerException, then tests the message for a fixed text as
        // a case-insensitive substring.
        if (e.InnerException != null)
            e = e.InnerException;
        return e.Message.IndexOf(CallerInspector.amt(-1675993002), StringComparison.OrdinalIgnoreCase) >= 0;
    }

    public static void MarkConnectionFailure(ConnectionKind type, long id, Exception e)
    {
        // Only busy failures lead to a report request, for this one kind and id, and the result of
        // RequestReports is ignored.
        if (IsBusyException(e))
        {
            List<PeriodKey> c = new List<PeriodKey>();
            c.Add(new PeriodKey(type, id));
            ReportService.RequestReports(c);
        }
    }

    public static void HandleBusyException(Exception e)
    {
        // For a busy error, sends a general report rather than requesting one for a specific
        // database.
        if (IsBusyException(e))
            ReportService.SendReport();
    }
    #endregion
}
