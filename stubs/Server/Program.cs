// Stand-in for the subscription and data server (the sign-in service and data feed that the client
// reaches through TradingApi and SettingsStore.FetchLatestVersionInfo), which is not rebuilt.
// Run as `mono Server.exe <port> [version]`; it listens on http://127.0.0.1:<port>/ and answers the
// single-call route, the batch route (answered by position), the keep-alive route (a JSON long) and
// the version info at "/" (reporting [version], default 99.0.0.0). It knows the client's routes,
// function ids, JSON keys and separators only through CallerInspector, the same placeholders the
// client sends. Every reply is computed from the request; nothing is stored. Being a licence
// server, it always refuses the sign-in (and activation codes). CheckSession hands out the public
// half of an RSA key made at start, with which Login and ChangePassword parameters are decrypted.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal static class StandInServer
{
    private static readonly string S = CallerInspector.amt(-1676013281);
    private static readonly RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024);
    private static readonly Dictionary<string, Func<string, LoginResponse>> functions = new Dictionary<string, Func<string, LoginResponse>>();
    private const int SchemaVersion = 1;
    // The account's areas: their ids are the licence types a sign-in gives (the client selects
    // the stored licence type in its area lookup).
    private static readonly string[] Areas = { CallerInspector.amt(-1675999878), CallerInspector.amt(-1675999927), CallerInspector.amt(-1675999934) };
    private static string baseUrl;
    private static string version;

    private static int Main(string[] args)
    {
        int port;
        if (args.Length < 1 || !int.TryParse(args[0], out port))
        {
            Console.Error.WriteLine("usage: mono Server.exe <port> [version]");
            return 2;
        }

        version = args.Length > 1 ? args[1] : "99.0.0.0";
        baseUrl = "http://127.0.0.1:" + port + "/";
        Register();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(baseUrl);
        listener.Start();
        Console.WriteLine("listening on " + baseUrl);
        while (true)
        {
            Handle(listener.GetContext());
        }
    }

    private static void Register()
    {
        RSAParameters key = rsa.ExportParameters(false);
        functions[CallerInspector.amt(-1676000817)] = p => Ok(Convert.ToBase64String(key.Modulus), Convert.ToBase64String(key.Exponent));
        functions[CallerInspector.amt(-1676000833)] = Login;
        // No account exists here, so no password is changed (Fields[0] "1" would mean changed).
        functions[CallerInspector.amt(-1676000842)] = p => { Split(Decrypt(p)); return Ok("0"); };
        functions[CallerInspector.amt(-1676000896)] = p => Ok();
        functions[CallerInspector.amt(-1676000880)] = p => Ok(Schema(p));
        functions[CallerInspector.amt(-1676001173)] = Upgrades;
        functions[CallerInspector.amt(-1676001181)] = p => Ok(SchemaVersion.ToString());
        functions[CallerInspector.amt(-1676001158)] = p => Ok("1");
        // ReportService asks for a database ("kind S id") to be rebuilt: accepted.
        functions[CallerInspector.amt(-1676000872)] = p => Ok();
        functions[CallerInspector.amt(-1676001204)] = p => Reply(ResultCode.Exception, "Activation code refused: no licence is issued for it.");
        functions[CallerInspector.amt(-1676001185)] = p => Ok(Photo());
        // Fields[0]: 1 = no permission, anything else = account not found; none exists here.
        functions[CallerInspector.amt(-1676001194)] = p => Ok("0");
        functions[CallerInspector.amt(-1676001053)] = p => Ok();
        functions[CallerInspector.amt(-1676001108)] = Feed;
        functions[CallerInspector.amt(-1676001116)] = p => Ok(p + " Corporation#" + p);
        functions[CallerInspector.amt(-1676001089)] = p => Reply(ResultCode.Alter, string.Empty, JsonConvert.SerializeObject(Rows(p, 86400L, DailyRow)), string.Empty);
        functions[CallerInspector.amt(-1676001098)] = p => Reply(ResultCode.OK, string.Empty, JsonConvert.SerializeObject(Rows(p, 60L, MinuteRow)), "0");
        functions[CallerInspector.amt(-1676001151)] = p => Reply(ResultCode.Success, string.Empty, JsonConvert.SerializeObject(Rows(p, 1L, TickRow)), string.Empty);
        functions[CallerInspector.amt(-1676001128)] = p => Ok(DateTime.Now.ToString(CallerInspector.amt(-1676001136)));
        // Whole seconds between the server clock and the clock above: the same machine, so 0.
        functions[CallerInspector.amt(-1675999385)] = p => Ok("0");
        // GetProjects sends "lang S area" (projects of an area), GetProducts "lang" (products).
        functions[CallerInspector.amt(-1675999361)] = p => p.Contains(S) ? Ok(Projects(Split(p)[1])) : Ok(Products());
        functions[CallerInspector.amt(-1675999410)] = p => Ok(Regions());
        functions[CallerInspector.amt(-1675999399)] = p => Ok(Record(p.Replace(CallerInspector.amt(-1676016758), string.Empty).Replace(CallerInspector.amt(-1676016751), string.Empty)));
        functions[CallerInspector.amt(-1675999405)] = p => Ok(Split(p)[0]);
        functions[CallerInspector.amt(-1675999443)] = p => Ok();
        functions[CallerInspector.amt(-1675999449)] = p => Ok();
        functions[CallerInspector.amt(-1675999480)] = p => Ok(baseUrl + Uri.EscapeDataString(p));
        functions[CallerInspector.amt(-1675999486)] = p => Ok(Page("Record " + p));
        // An empty record id makes the client open its area/project lookup.
        functions[CallerInspector.amt(-1675999457)] = p => Ok(string.Empty);
        functions[CallerInspector.amt(-1675999256)] = Notices;
        functions[CallerInspector.amt(-1675999262)] = NoticePage;
        functions[CallerInspector.amt(-1675999236)] = p => Ok();
        functions[CallerInspector.amt(-1675999242)] = p => Ok(Page("Notice " + p));
        functions[CallerInspector.amt(-1675999316)] = p => Ok(JsonConvert.SerializeObject(Types()));
    }

    private static void Handle(HttpListenerContext context)
    {
        string reply;
        string contentType = "application/json; charset=utf-8";
        try
        {
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string path = context.Request.Url.AbsolutePath.Substring(1);
            if (path == CallerInspector.amt(-1676000630))
            {
                JObject request = JObject.Parse(body);
                reply = JsonConvert.SerializeObject(Call((string)request[CallerInspector.amt(-1676000635)], (string)request[CallerInspector.amt(-1676000624)]));
            }
            else if (path == CallerInspector.amt(-1676000952))
            {
                List<LoginResponse> replies = new List<LoginResponse>();
                foreach (JToken item in (JArray)JObject.Parse(body)[CallerInspector.amt(-1676000958)])
                {
                    string text = (string)item;
                    int at = text.IndexOf(CallerInspector.amt(-1676001017), StringComparison.Ordinal);
                    replies.Add(at < 0 ? Call(text, string.Empty) : Call(text.Substring(0, at), text.Substring(at + CallerInspector.amt(-1676001017).Length)));
                }

                reply = JsonConvert.SerializeObject(replies);
            }
            else if (path == CallerInspector.amt(-1676000991))
            {
                reply = JsonConvert.SerializeObject(DateTime.Now.Ticks);
            }
            else if (path == string.Empty)
            {
                JObject info = new JObject();
                info[CallerInspector.amt(-1675998484)] = version;
                info[CallerInspector.amt(-1675998490)] = baseUrl;
                info[CallerInspector.amt(-1675998475)] = baseUrl;
                reply = info.ToString();
            }
            else
            {
                // The page that GetOrders points at.
                reply = Page("Record " + Uri.UnescapeDataString(path));
                contentType = "text/html; charset=utf-8";
            }
        }
        catch (Exception ex)
        {
            context.Response.StatusCode = 400;
            reply = ex.Message;
            contentType = "text/plain; charset=utf-8";
        }

        byte[] bytes = new UTF8Encoding(false).GetBytes(reply);
        context.Response.ContentType = contentType;
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    private static LoginResponse Call(string function, string parameter)
    {
        Func<string, LoginResponse> handler;
        LoginResponse response;
        if (function == null || !functions.TryGetValue(function, out handler))
        {
            response = Reply(ResultCode.Exception, "Unknown function " + function);
        }
        else
        {
            try
            {
                response = handler(parameter ?? string.Empty);
            }
            catch (Exception ex)
            {
                response = Reply(ResultCode.Exception, ex.Message);
            }
        }

        Console.WriteLine(function + " -> " + (int)response.Status);
        return response;
    }

    private static LoginResponse Reply(ResultCode status, string message, params string[] fields)
    {
        LoginResponse response = new LoginResponse();
        response.Status = status;
        response.Message = message;
        response.Fields = fields;
        return response;
    }

    private static LoginResponse Ok(params string[] fields)
    {
        return Reply(ResultCode.NoException, string.Empty, fields);
    }

    private static string[] Split(string parameter)
    {
        return parameter.Split(new string[] { S }, StringSplitOptions.None);
    }

    /// <summary>
    /// Reverses the client's RSAEncryptionHelper.Encrypt: Base64 of RSA PKCS#1 v1.5 blocks, each
    /// the size of the key, holding consecutive pieces of the UTF-8 text.
    /// </summary>
    private static string Decrypt(string parameter)
    {
        byte[] data = Convert.FromBase64String(parameter);
        int size = rsa.KeySize / 8;
        if (data.Length == 0 || data.Length % size != 0)
        {
            throw new CryptographicException("not a whole number of blocks");
        }

        MemoryStream plain = new MemoryStream();
        for (int i = 0; i < data.Length; i += size)
        {
            byte[] block = new byte[Math.Min(size, data.Length - i)];
            Array.Copy(data, i, block, 0, block.Length);
            byte[] piece = rsa.Decrypt(block, false);
            plain.Write(piece, 0, piece.Length);
        }

        return Encoding.UTF8.GetString(plain.ToArray());
    }

    /// <summary>
    /// Always refuses. The message never contains the word the client retries on.
    /// </summary>
    private static LoginResponse Login(string parameter)
    {
        string[] values;
        try
        {
            values = Split(Decrypt(parameter));
        }
        catch (Exception ex)
        {
            Console.WriteLine("login: unreadable parameter (" + ex.Message + ")");
            return Reply(ResultCode.Exception, "Licence refused: the sign-in data could not be read.");
        }

        Console.WriteLine("login: account '" + values[0] + "', " + values.Length + " values; refused");
        return Reply(ResultCode.Exception, "Licence refused: no licence is held for this account.");
    }

    /// <summary>
    /// Tables (TABLE;CREATE statement, '#'-separated) of the client's own SQL for a database kind.
    /// </summary>
    private static string Schema(string kind)
    {
        string bars = "EncryptedSymbol TEXT, TradingTime INTEGER, AdjustRate, OpenPx, ClosePx, HighPx, LowPx, RefPx, Vol, BuyVol, SellVol";
        if (kind == "D")
        {
            return string.Join("#",
                Create("KDataItems", "EncryptedSymbol TEXT PRIMARY KEY, Name1 TEXT, Name2 TEXT, ExchangeCode TEXT, ChangeId INTEGER, TY, O, C, H, L, V, AM, IX, CA, PC, MAA0, MAV0, MAA1, MAV1, DIF, DEA, MACD, K, D, J, MTM, MMT, RSI1, RSI2, RSI3, LWS, LWR, WAD, MAR, VMA1, END, ANN TEXT, IR TEXT, PHDY, EXR"),
                Create("KDatas", "ChangeId INTEGER"),
                Create("Changes", "ChangeId INTEGER, K INTEGER"),
                Create("TradingDay", "EncSecurityId TEXT, SecurityId TEXT, TypeId INTEGER, Count INTEGER"),
                Create("EOD", "EncSecurityId TEXT, TradingTime INTEGER, AdjustRate, OpenPx, ClosePx, HighPx, LowPx, RefPx, Vol, Val, BuyVol, SellVol, PtVol, PtVal, ForeignBuy, ForeignSell, OpenInterest"));
        }

        if (kind == "M")
        {
            return string.Join("#", Create("KReptItems", bars), Create("Symbol", bars));
        }

        if (kind == "T")
        {
            return Create("KLine", "SecurityID TEXT, TradingTime INTEGER, ClosePx, RefPx, Vol, Side, AdjustRate");
        }

        return string.Empty;
    }

    private static string Create(string table, string columns)
    {
        return table + ";CREATE TABLE " + table + " (" + columns + ")";
    }

    /// <summary>
    /// Statements ("version;SQL") newer than the client's version for a kind.
    /// </summary>
    private static LoginResponse Upgrades(string parameter)
    {
        string[] values = Split(parameter);
        if (long.Parse(values[1]) >= SchemaVersion)
        {
            return Ok();
        }

        if (values[0] == "D")
        {
            return Ok(SchemaVersion + ";CREATE INDEX IF NOT EXISTS EOD_Time ON EOD (EncSecurityId, TradingTime)");
        }

        if (values[0] == "M")
        {
            return Ok(SchemaVersion + ";CREATE INDEX IF NOT EXISTS KReptItems_Time ON KReptItems (EncryptedSymbol, TradingTime)");
        }

        return Ok();
    }

    /// <summary>
    /// Quote feed: from an empty cursor, one record per symbol ("symbol|TY|O|C|H|L|V") and the
    /// last symbol as the next cursor; from any other cursor, nothing new.
    /// </summary>
    private static LoginResponse Feed(string cursor)
    {
        if (cursor != string.Empty)
        {
            return Reply(ResultCode.OK, string.Empty, cursor, string.Empty);
        }

        long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        List<string> records = new List<string>();
        string symbol = string.Empty;
        for (int i = 1; i <= 3; i++)
        {
            symbol = "SYM" + i;
            long cents = Cents(symbol, now, 60L);
            records.Add(string.Join("|", symbol, "1", Number(cents / 100.0), (cents / 100).ToString(), Number((cents + 20) / 100.0), ((cents - 10) / 100).ToString(), "1000"));
        }

        return Reply(ResultCode.OK, string.Empty, symbol, string.Join("#", records.ToArray()));
    }

    /// <summary>
    /// Row times for "symbol S base S time": one per step after the base (or a few before the time
    /// when the base is the client's no-base placeholder), ending at the time, at most 30.
    /// </summary>
    private static List<object> Rows(string parameter, long step, Func<string, long, long, object> row)
    {
        string[] values = Split(parameter);
        long end = long.Parse(values[2]);
        long start = values[1] == CallerInspector.amt(-1676016770) ? end - 4 * step : long.Parse(values[1]) + step;
        start = Math.Min(Math.Max(start, end - 29 * step), end);
        List<object> rows = new List<object>();
        for (long t = start; t <= end; t += step)
        {
            rows.Add(row(values[0], t, step));
        }

        return rows;
    }

    private static object DailyRow(string symbol, long t, long step)
    {
        long cents = Cents(symbol, t, step);
        return new { TradingTime = t, AdjustRate = 1L, OpenPx = cents / 100.0, ClosePx = (cents + 10) / 100.0, HighPx = (cents + 20) / 100.0, LowPx = (cents - 10) / 100.0, RefPx = cents / 100.0, Vol = 10000L, Val = cents * 100, BuyVol = 6000L, SellVol = 4000L, PtVol = 0L, PtVal = 0L, ForeignBuy = 0L, ForeignSell = 0L, OpenInterest = 0L };
    }

    private static object MinuteRow(string symbol, long t, long step)
    {
        long cents = Cents(symbol, t, step);
        return new { TradingTime = t, OpenPx = cents / 100.0, ClosePx = (cents + 10) / 100.0, HighPx = (cents + 20) / 100.0, LowPx = (cents - 10) / 100.0, RefPx = cents / 100.0, AdjustRate = 1L, Vol = 500L, BuyVol = 300L, SellVol = 200L };
    }

    private static object TickRow(string symbol, long t, long step)
    {
        return new { TradingTime = t, AdjustRate = 1L, ClosePx = Cents(symbol, t, step) / 100.0, RefPx = Cents(symbol, t - step, step) / 100.0, Vol = 100L, Side = t % 2 };
    }

    /// <summary>
    /// A price in cents that depends on the symbol and moves with each step of time.
    /// </summary>
    private static long Cents(string symbol, long t, long step)
    {
        int hash = 0;
        foreach (char c in symbol)
        {
            hash = (hash * 31 + c) % 90;
        }

        return 1000 + hash * 100 + t / step % 20 * 10;
    }

    private static string Number(double value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Poll for "pageSize S count", count being the last notice id the client has: from 0, the
    /// newest notices (two); after that, the one notice that came since. Newest first.
    /// </summary>
    private static LoginResponse Notices(string parameter)
    {
        int pageSize = int.Parse(Split(parameter)[0]);
        int count = int.Parse(Split(parameter)[1]);
        List<object> items = new List<object>();
        for (int id = Math.Min(count == 0 ? 2 : count + 1, count + pageSize); id > count; id--)
        {
            items.Add(Notice(id, 1));
        }

        return Reply(ResultCode.Success, string.Empty, JsonConvert.SerializeObject(items));
    }

    /// <summary>
    /// "type S page": five notices of the type (type 1 when empty), three to a page, and the page
    /// count.
    /// </summary>
    private static LoginResponse NoticePage(string parameter)
    {
        string[] values = Split(parameter);
        int type = values[0] == string.Empty ? 1 : int.Parse(values[0]);
        int page = int.Parse(values[1]);
        List<object> items = new List<object>();
        for (int id = (page - 1) * 3 + 1; id <= Math.Min(page * 3, 5); id++)
        {
            items.Add(Notice(id, type));
        }

        return Ok(JsonConvert.SerializeObject(items), "2");
    }

    private static object Notice(int id, int type)
    {
        return new { NotificationId = id, Title = "Notice " + id, TypeCode = type.ToString(), CreatedDate = DateTime.Now.Date.AddHours(-id), Read = 0, IsPinToTop = 0 };
    }

    private static List<object> Types()
    {
        List<object> items = new List<object>();
        for (int i = 1; i <= 3; i++)
        {
            items.Add(new { RT = i.ToString(), TypeId = i.ToString(), TypeName = "Type " + i });
        }

        return items;
    }

    /// <summary>
    /// A data table as the client's ParseDataTable reads it: the rows under one key.
    /// </summary>
    private static string Table(List<JObject> rows)
    {
        JObject table = new JObject();
        table[CallerInspector.amt(-1676000764)] = new JArray(rows.ToArray());
        return table.ToString(Formatting.None);
    }

    private static string Regions()
    {
        List<JObject> rows = new List<JObject>();
        for (int i = 1; i <= 3; i++)
        {
            JObject row = new JObject();
            row[CallerInspector.amt(-1676005680)] = Areas[i - 1];
            row[CallerInspector.amt(-1676005600)] = "Area " + i;
            row[CallerInspector.amt(-1676008265)] = "Area " + i + " remark";
            rows.Add(row);
        }

        return Table(rows);
    }

    private static string Products()
    {
        List<JObject> rows = new List<JObject>();
        for (int i = 1; i <= 3; i++)
        {
            JObject row = new JObject();
            row[CallerInspector.amt(-1676005612)] = "P" + i;
            row[CallerInspector.amt(-1676005600)] = "Product " + i;
            row[CallerInspector.amt(-1676005680)] = Areas[i - 1];
            row[CallerInspector.amt(-1676003791)] = Areas[i - 1];
            row[CallerInspector.amt(-1676008238)] = 10 * i;
            row[CallerInspector.amt(-1676008283)] = i;
            row[CallerInspector.amt(-1676015750)] = 100 * i;
            row[CallerInspector.amt(-1676015789)] = 10 * i;
            rows.Add(row);
        }

        return Table(rows);
    }

    private static string Projects(string area)
    {
        List<JObject> rows = new List<JObject>();
        for (int i = 1; i <= 3; i++)
        {
            JObject row = new JObject();
            row[CallerInspector.amt(-1676005612)] = area + "-" + i;
            row[CallerInspector.amt(-1676005600)] = "Project " + area + "-" + i;
            row[CallerInspector.amt(-1676008204)] = "P" + i;
            row[CallerInspector.amt(-1676008231)] = DateTime.Today;
            row[CallerInspector.amt(-1676008238)] = 10 * i;
            row[CallerInspector.amt(-1676008283)] = i;
            rows.Add(row);
        }

        return Table(rows);
    }

    private static string Record(string id)
    {
        JObject row = new JObject();
        row[CallerInspector.amt(-1676008204)] = "P1";
        row[CallerInspector.amt(-1676017047)] = id;
        row[CallerInspector.amt(-1676008283)] = 1;
        row[CallerInspector.amt(-1676008238)] = 10;
        row[CallerInspector.amt(-1676017028)] = CallerInspector.amt(-1676017074);
        return Table(new List<JObject> { row });
    }

    private static string Page(string text)
    {
        return "<html><body><p>" + WebUtility.HtmlEncode(text) + "</p></body></html>";
    }

    /// <summary>
    /// A small PNG, Base64, for the registration form's photo.
    /// </summary>
    private static string Photo()
    {
        using (Bitmap bitmap = new Bitmap(48, 48))
        using (MemoryStream stream = new MemoryStream())
        {
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.SteelBlue);
            }

            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            return Convert.ToBase64String(stream.ToArray());
        }
    }
}
