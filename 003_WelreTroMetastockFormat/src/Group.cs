/*
 * Opens a directory as a group of tickers by loading three index objects (emasterA, xmasterA and
 * nemasA) bound to this group, and merges their entries into one sorted Ticker list. Entries at
 * the same position in emasterA and xmasterA describe one ticker, while nemasA entries carry only
 * info and no data record. AddTicker and RemoveTicker keep the index objects and the on-disk data
 * files in step, and mark the group as changed. Save writes all three index objects back, and a
 * shared lock serializes saving, adding and removing.
 */
using System;
using System.Collections.Generic;
using System.IO;

using WelreTro.Utils;

namespace WelreTro.Metastock.Format
{
    public class Group
    {
        private EmasterA emasterA;
        private XmasterA xmasterA;
        private NemasA nemasA;
        private int level;
        /// <summary>
        /// Set to false by Open and set to true by every successful add or remove.
        /// </summary>
        private bool changed;
        private string name = string.Empty;
        private string path = string.Empty;
        private List<Ticker> tickers = new List<Ticker>();
        private Object lockObj = new Object();

        /// <summary>
        /// The field path starts empty, so any existing directory differs from it and the Path
        /// setter always runs Open here.
        /// </summary>
        public Group(string path)
        {
            Open(path);
        }

        ~Group()
        {
        }

        /// <summary>
        /// Case-insensitive match against a raw path string, so a caller's casing need not match
        /// the lowercased stored path.
        /// </summary>
        internal static int CompareWith(Group group, string path)
        {
            return string.Compare(group.path, path, true);
        }

        /// <summary>
        /// Ordinal comparison, suitable for ordering groups because stored paths are already
        /// lowercased.
        /// </summary>
        internal static int CompareWith(Group a, Group b)
        {
            return string.CompareOrdinal(a.path, b.path);
        }

        internal EmasterA EmasterA
        {
            get { return emasterA; }
        }

        internal XmasterA XmasterA
        {
            get { return xmasterA; }
        }

        internal NemasA NemasA
        {
            get { return nemasA; }
        }

        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// The setter normalizes and validates before reloading. For example, "C:\Data\Group1"
        /// becomes "c:\data\group1\" if the directory exists. If the value only differs in case
        /// from the current path, nothing is reloaded.
        /// </summary>
        public string Path
        {
            get { return path; }
            set
            {
                if (!value.EndsWith(@"\"))
                {
                    value += @"\";
                }

                if (!Directory.Exists(value))
                {
                    throw new Exception(@"Caminho inválido: """ + value + @"""");
                }

                if (string.Compare(value, path, true) != 0)
                {
                    path = value.ToLower();
                    Open();
                }
            }
        }

        public List<Ticker> TickerList
        {
            get { return tickers; }
        }

        public void Open(string path)
        {
            Path = path;
        }

        /// <summary>
        /// When LicenseHelper.Valid is false, this returns before any index object is created or
        /// the name and level are set. For path "c:\data\group1\", splitting gives
        /// ["c:","data","group1"], so level is 3 and name is "group1".
        /// </summary>
        public void Open()
        {
            if (!LicenseHelper.Valid)
            {
                return;
            }

            string[] parts = path.Split(new char[] {'\\'}, StringSplitOptions.RemoveEmptyEntries);
            level = parts.Length;
            name = parts[parts.Length - 1];
            emasterA = new EmasterA(this);
            xmasterA = new XmasterA(this);
            nemasA = new NemasA(this);
            changed = false;
            // Must come after the three index objects are created, because the list is built from
            // them.
            ResetTickerList();
        }

        public void Save()
        {
            lock (lockObj)
            {
                if (emasterA != null)
                {
                    emasterA.Save();
                }

                if (xmasterA != null)
                {
                    xmasterA.Save();
                }

                if (nemasA != null)
                {
                    nemasA.Save();
                }
            }
        }

        public bool Changed
        {
            get { return changed; }
        }

        /// <summary>
        /// Builds a new list instead of clearing the old one. Ticker i from xmasterA takes its data
        /// from emasterA[i], so the two files must have matching counts and order. The list is
        /// sorted at the end so that symbol lookups through QuickSearchHelper see it in
        /// Ticker.CompareWith order.
        /// </summary>
        private void ResetTickerList()
        {
            tickers = new List<Ticker>();
            Ticker tk;
            for (int i = 0; i < xmasterA.Count(); i++)
            {
                var xt = xmasterA[i];
                tk = ConvertHelper.Convert<Ticker>(xt);
                tk.SetTickerInfo(xt);
                tk.SetTickerData(emasterA[i]);
                tk.Group = this;
                tickers.Add(tk);
            }

            for (int i = 0; i < nemasA.Count(); i++)
            {
                var nt = nemasA[i];
                tk = ConvertHelper.Convert<Ticker>(nt);
                tk.SetTickerInfo(nt);
                tk.Group = this;
                tickers.Add(tk);
            }

            tickers.Sort(Ticker.CompareWith);
        }

        /// <summary>
        /// A ticker whose symbol is already present is ignored without error.
        /// </summary>
        public void AddTicker(Ticker tk)
        {
            lock (lockObj)
            {
                if (QuickSearchHelper.ValueOf<Ticker, string>(tickers, tk.Symbol, Ticker.CompareWith) != null)
                {
                    return;
                }

                tk.Group = this;
                EmasterRecord te;
                XmasterRecord tx;
                NemasRecord tn;

                // Tickers go into the paired emasterA/xmasterA slots until emasterA reaches its
                // Limit(), and into nemasA after that.
                if (emasterA.Count() < emasterA.Limit())
                {
                    te = (EmasterRecord) emasterA.Add();
                    ConvertHelper.Convert<EmasterRecord>(tk, te);

                    tx = (XmasterRecord) xmasterA.Add();
                    ConvertHelper.Convert<XmasterRecord>(tk, tx);
                    tx.IdCode = 13878;
                    // The short name is taken from the symbol just copied in.
                    tx.ShortName = tx.Symbol;

                    tk.SetTickerInfo(tx);
                    tk.SetTickerData(te);
                }
                else
                {
                    tn = (NemasRecord) nemasA.Add();
                    ConvertHelper.Convert<NemasRecord>(tk, tn);

                    tk.SetTickerInfo(tn);
                    tk.SetTickerData(null);
                }

                // Any file already at the ticker's FileName is deleted, so the new entry does not
                // inherit data left there.
                if (File.Exists(tk.FileName))
                {
                    File.Delete(tk.FileName);
                }

                tickers.Add(tk);
                tickers.Sort(Ticker.CompareWith);
                changed = true;
            }
        }

        /// <summary>
        /// The parameter shadows the field, so the loop walks the caller's list. The nested lock
        /// inside AddTicker is re-entered by the same thread, so this does not deadlock.
        /// </summary>
        public void AddTickers(List<Ticker> tickers)
        {
            lock (lockObj)
            {
                foreach (Ticker tk in tickers)
                {
                    AddTicker(tk);
                }
            }
        }

        public void RemoveTicker(string symbol)
        {
            lock (lockObj)
            {
                var tk = QuickSearchHelper.ValueOf<Ticker, string>(tickers, symbol, Ticker.CompareWith);
                if (tk != null)
                {
                    RemoveTicker(tk);
                }
            }
        }

        /// <summary>
        /// A ticker owned by another group is forwarded to that group before this group's lock is
        /// taken.
        /// </summary>
        public void RemoveTicker(Ticker ticker)
        {
            if (ticker.Group != this)
            {
                ticker.Group.RemoveTicker(ticker);
                return;
            }

            lock (lockObj)
            {
                if (File.Exists(ticker.FileName))
                {
                    File.Delete(ticker.FileName);
                }

                // FileSeq is one-based, so seq is a zero-based position.
                int seq = ticker.FileSeq - 1;
                Ticker tk;
                if (!ticker.IsNemas())
                {
                    var te = (EmasterRecord) emasterA[seq];
                    var tx = (XmasterRecord) xmasterA[seq];

                    // The removed slot in emasterA/xmasterA is refilled with the last nemasA
                    // ticker. That ticker's file is renamed to the freed file name, and its info
                    // and data records are rebuilt in the freed slot with the removed FileSeq. The
                    // paired files keep their size, and nemasA shrinks by one.
                    if (nemasA.Count() > 0)
                    {
                        var lastPos = nemasA.Count() - 1;
                        tk = QuickSearchHelper.ValueOf<Ticker, string>(tickers, nemasA[lastPos].Symbol, Ticker.CompareWith);

                        if (File.Exists(tk.FileName))
                        {
                            File.Move(tk.FileName, ticker.FileName);
                        }

                        nemasA.Remove();

                        ConvertHelper.Convert<EmasterRecord>(tk, te);
                        te.Seq = ticker.FileSeq;
                        ConvertHelper.Convert<XmasterRecord>(tk, tx);
                        tx.Seq = ticker.FileSeq;
                        tx.ShortName = tx.Symbol;

                        tk.SetTickerInfo(tx);
                        tk.SetTickerData(te);
                    }
                    else
                    {
                        // When there are no nemasA entries, the last paired entry is copied into
                        // the hole (unless the hole is the last entry), its file is renamed, and
                        // then Remove is called on both files so their counts stay equal.
                        var lastPos = emasterA.Count() - 1;
                        if (seq != lastPos)
                        {
                            tk = QuickSearchHelper.ValueOf<Ticker, string>(tickers, emasterA[lastPos].Symbol, Ticker.CompareWith);
                            if (File.Exists(tk.FileName))
                            {
                                File.Move(tk.FileName, ticker.FileName);
                            }

                            emasterA[seq] = emasterA[lastPos];
                            emasterA[seq].Seq = ticker.FileSeq;
                            xmasterA[seq] = xmasterA[lastPos];
                            xmasterA[seq].Seq = ticker.FileSeq;
                            tk.SetTickerInfo(xmasterA[seq]);
                            tk.SetTickerData(emasterA[seq]);
                        }

                        emasterA.Remove();
                        xmasterA.Remove();
                    }
                }
                else
                {
                    // Converts the file sequence into a position inside nemasA. For example, with
                    // FileSeq 105, seq is 104, and if RequiredCount() returns 100, the position is
                    // 104 - 100 + 1 = 5.
                    seq = seq - nemasA.RequiredCount() + 1;
                    var lastPos = nemasA.Count() - 1;
                    // As in the paired case, the last nemasA ticker fills the hole so the entries
                    // stay contiguous, and it has no data record.
                    if (seq != lastPos)
                    {
                        tk = QuickSearchHelper.ValueOf<Ticker, string>(tickers, nemasA[lastPos].Symbol, Ticker.CompareWith);
                        if (File.Exists(tk.FileName))
                        {
                            File.Move(tk.FileName, ticker.FileName);
                        }

                        nemasA[seq] = nemasA[lastPos];
                        nemasA[seq].Seq = ticker.FileSeq;

                        tk.SetTickerInfo(nemasA[seq]);
                        tk.SetTickerData(null);
                    }

                    nemasA.Remove();
                }

                tickers.Remove(ticker);
                changed = true;
            }
        }

        /// <summary>
        /// Positional access to the list sorted by Ticker.CompareWith, not to file order.
        /// </summary>
        public Ticker this[int i]
        {
            get { return tickers[i]; }
        }

        /// <summary>
        /// Returns null when no ticker has this symbol.
        /// </summary>
        public Ticker this[string symbol]
        {
            get { return QuickSearchHelper.ValueOf<Ticker, string>(tickers, symbol, Ticker.CompareWith); }
        }
    }
}
