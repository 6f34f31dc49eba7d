using System;
using System.Collections.Generic;
using System.IO;
using WelreTro.Metastock.Format;
using WelreTro.Utils;
using Xunit;

namespace WelreTro.Tests
{
    [Collection("LicenseGate")]
    public class MetastockGroupTests : IDisposable
    {
        // EMASTER holds 255 securities; the 256th and later go to the third index (F256.MWD on).
        private const int Count = 258;

        private static readonly DateTime Day1 = new DateTime(2024, 1, 2);

        private readonly List<string> folders = new List<string>();

        public MetastockGroupTests()
        {
            // Each test begins behind the licence gate by its own call.
            LicenseHelper.Valid = true;
        }

        public void Dispose()
        {
            LicenseHelper.Valid = false;
            foreach (string folder in folders)
            {
                Directory.Delete(folder, true);
            }
        }

        private string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "msgroup" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            folders.Add(folder);
            // Group adds a backslash to its path and keeps it lower-cased.
            Assert.True(Directory.Exists(folder + "\\") && folder == folder.ToLower(),
                "Group paths need MONO_IOMAP=all under Mono and a lower-case temp folder: " + folder);
            return folder;
        }

        private static string Symbol(int i)
        {
            return "S" + i.ToString("D3");
        }

        // Three kinds, as the program makes them: daily, one-minute bars, and close/volume ticks.
        private static Ticker NewTicker(int i)
        {
            var tk = new Ticker();
            tk.Symbol = Symbol(i);
            tk.Name = Symbol(i) + " name";
            tk.Flag = '*';
            switch (i % 3)
            {
                case 0:
                    tk.FieldBitset = 127;
                    tk.Periodicity = Periodicity.Daily;
                    break;
                case 1:
                    tk.FieldBitset = 191;
                    tk.Periodicity = Periodicity.Intraday;
                    tk.TimeFrame = 1;
                    break;
                default:
                    tk.FieldBitset = 135;
                    tk.Periodicity = Periodicity.Intraday;
                    tk.TimeFrame = 0;
                    break;
            }

            return tk;
        }

        private static DataRecord NewRecord(Ticker tk, DateTime time, float close)
        {
            DataRecord r = tk.CreateRecord();
            r.DateTime = time;
            r.Open = close - 1;
            r.High = close + 2;
            r.Low = close - 3;
            r.Close = close;
            r.Volume = 1234500;
            r.OpenInterest = 77;
            return r;
        }

        private static Group NewGroup(string folder, int count)
        {
            var group = new Group(folder);
            var list = new List<Ticker>();
            for (int i = 0; i < count; i++)
            {
                list.Add(NewTicker(i));
            }

            group.AddTickers(list);
            return group;
        }

        // Gives the ticker one record whose close tells its data file apart.
        private static void Mark(Group group, int i)
        {
            Ticker tk = group[Symbol(i)];
            tk.AddRange(new List<DataRecord> {NewRecord(tk, Day1.AddMinutes(i), i)});
        }

        private static void AssertMarked(Group group, int i, int fileSeq)
        {
            Ticker tk = group[Symbol(i)];
            Assert.Equal(fileSeq, tk.FileSeq);
            Assert.Equal(i, tk.GetLast().Close);
            Assert.Equal(Day1.AddMinutes(i), tk.GetLast().DateTime);
        }

        private static long Length(string folder, string file)
        {
            return new FileInfo(Path.Combine(folder, file)).Length;
        }

        [Fact]
        public void RoundTrip_TickersPastTheLimitGoToTheThirdIndex()
        {
            string folder = NewFolder();
            Group group = NewGroup(folder, Count);

            Assert.Equal(Count, group.TickerList.Count);
            Assert.Equal(255, group[Symbol(254)].FileSeq);
            Assert.False(group[Symbol(254)].IsNemas());
            Assert.Equal(256, group[Symbol(255)].FileSeq);
            Assert.True(group[Symbol(255)].IsNemas());
            Assert.EndsWith("F256.MWD", group[Symbol(255)].FileName);

            // A daily, a one-minute and (in the third index) a tick ticker get records.
            var records = new Dictionary<int, List<DataRecord>>();
            foreach (int i in new[] {0, 1, 257})
            {
                Ticker tk = group[Symbol(i)];
                records[i] = new List<DataRecord>
                {
                    NewRecord(tk, Day1.AddHours(9).AddMinutes(30), 10.5f),
                    NewRecord(tk, Day1.AddDays(1).AddHours(14).AddMinutes(59), 11.25f)
                };
                tk.AddRange(records[i]);
            }

            group.Save();

            Assert.Equal(192 * 256, Length(folder, "EMASTER"));
            Assert.Equal(150 * 256, Length(folder, "XMASTER"));
            Assert.Equal(150 * 4, Length(folder, "NEMAS"));
            Assert.Equal(28 * 3, Length(folder, "F1.DAT"));
            Assert.Equal(28 * 3, Length(folder, "F2.DAT"));
            Assert.Equal(16 * 3, Length(folder, "F258.MWD"));

            var again = new Group(folder);

            Assert.Equal(Count, again.TickerList.Count);
            for (int i = 0; i < Count; i++)
            {
                Ticker expected = NewTicker(i);
                Ticker tk = again[Symbol(i)];
                Assert.Equal(expected.Name, tk.Name);
                Assert.Equal(expected.FieldBitset, tk.FieldBitset);
                Assert.Equal(expected.Periodicity, tk.Periodicity);
                Assert.Equal(expected.TimeFrame, tk.TimeFrame);
                Assert.Equal(i + 1, tk.FileSeq);
                Assert.Equal(i < 255 ? '*' : '\0', tk.Flag);
            }

            Assert.Equal(20240103, again[Symbol(0)].LastDate);
            Assert.Equal(20240102, again[Symbol(257)].FirstDate);

            DataRecord daily = again[Symbol(0)].GetLast();
            Assert.Equal(Day1.AddDays(1), daily.DateTime);
            Assert.Equal(new[] {10.25f, 13.25f, 8.25f, 11.25f, 1234500f, 77f},
                new[] {daily.Open, daily.High, daily.Low, daily.Close, daily.Volume, daily.OpenInterest});

            DataRecord minute = again[Symbol(1)].GetLast();
            Assert.Equal(Day1.AddDays(1).AddHours(14).AddMinutes(59), minute.DateTime);
            Assert.Equal(new[] {10.25f, 13.25f, 8.25f, 11.25f, 1234500f, 0f},
                new[] {minute.Open, minute.High, minute.Low, minute.Close, minute.Volume, minute.OpenInterest});

            DataRecord tick = again[Symbol(257)].GetLast();
            Assert.Equal(Day1.AddDays(1).AddHours(14).AddMinutes(59), tick.DateTime);
            Assert.Equal(new[] {0f, 0f, 0f, 11.25f, 1234500f, 0f},
                new[] {tick.Open, tick.High, tick.Low, tick.Close, tick.Volume, tick.OpenInterest});

            Assert.Null(again[Symbol(2)].GetLast());
        }

        [Fact]
        public void RemoveTicker_MovesTheLastFileOfTheThirdIndexIntoTheGap()
        {
            string folder = NewFolder();
            Group group = NewGroup(folder, Count);
            foreach (int i in new[] {10, 255, 256, 257})
            {
                Mark(group, i);
            }

            // An EMASTER ticker goes: the last ticker of the third index takes its file number.
            group.RemoveTicker(Symbol(10));

            Assert.Null(group[Symbol(10)]);
            Assert.False(File.Exists(Path.Combine(folder, "F258.MWD")));
            AssertMarked(group, 257, 11);
            Assert.False(group[Symbol(257)].IsNemas());

            // A ticker of the third index goes: the last one there takes its file number.
            group.RemoveTicker(Symbol(255));

            Assert.Null(group[Symbol(255)]);
            Assert.False(File.Exists(Path.Combine(folder, "F257.MWD")));
            AssertMarked(group, 256, 256);

            group.Save();
            var again = new Group(folder);

            Assert.Equal(Count - 2, again.TickerList.Count);
            Assert.Null(again[Symbol(10)]);
            Assert.Null(again[Symbol(255)]);
            AssertMarked(again, 257, 11);
            Assert.Equal(135, again[Symbol(257)].FieldBitset);
            AssertMarked(again, 256, 256);
            Assert.Equal(150 * 2, Length(folder, "NEMAS"));
            Assert.Equal(192 * 256, Length(folder, "EMASTER"));
        }

        [Fact]
        public void RemoveTicker_WithoutThirdIndexTheLastFileFillsTheGap()
        {
            string folder = NewFolder();
            Group group = NewGroup(folder, 3);
            for (int i = 0; i < 3; i++)
            {
                Mark(group, i);
            }

            group.RemoveTicker(Symbol(0));

            Assert.False(File.Exists(Path.Combine(folder, "F3.DAT")));
            AssertMarked(group, 2, 1);

            // The last ticker goes: nothing moves.
            group.RemoveTicker(Symbol(1));

            Assert.False(File.Exists(Path.Combine(folder, "F2.DAT")));
            AssertMarked(group, 2, 1);

            group.Save();
            var again = new Group(folder);

            Assert.Equal(Symbol(2), Assert.Single(again.TickerList).Symbol);
            AssertMarked(again, 2, 1);
        }

        [Fact]
        public void AddRange_ReplacesFromTheFirstNewDateAndWritesMbfFloats()
        {
            string folder = NewFolder();
            Group group = NewGroup(folder, 1);
            Ticker tk = group[Symbol(0)];

            tk.AddRange(new List<DataRecord> {NewRecord(tk, Day1, 1), NewRecord(tk, Day1.AddDays(1), 2)});
            DataRecord last = NewRecord(tk, Day1.AddDays(2), 0.5f);
            last.Open = -1;
            tk.AddRange(new List<DataRecord> {NewRecord(tk, Day1.AddDays(1), 10), last});

            Assert.Equal(Day1.AddDays(2), tk.GetLast().DateTime);
            byte[] bytes = File.ReadAllBytes(Path.Combine(folder, "F1.DAT"));
            // Header and three 28-byte records (date, open, high, low, close, volume, interest).
            Assert.Equal(28 * 4, bytes.Length);
            Assert.Equal(4, BitConverter.ToUInt16(bytes, 2));
            Assert.Equal(new byte[] {0, 0, 0, 0x81}, Field(bytes, 1, 4));
            Assert.Equal(new byte[] {0, 0, 0x20, 0x84}, Field(bytes, 2, 4));
            Assert.Equal(new byte[] {0, 0, 0, 0x80}, Field(bytes, 3, 4));
            Assert.Equal(new byte[] {0, 0, 0x80, 0x81}, Field(bytes, 3, 1));
        }

        private static byte[] Field(byte[] bytes, int record, int field)
        {
            byte[] value = new byte[4];
            Array.Copy(bytes, record * 28 + field * 4, value, 0, 4);
            return value;
        }

        [Fact]
        public void ClosedGate_OpenLoadsNothing()
        {
            string folder = NewFolder();
            NewGroup(folder, 2).Save();

            LicenseHelper.Valid = false;
            var closed = new Group(folder);
            closed.Save();

            Assert.Empty(closed.TickerList);
            LicenseHelper.Valid = true;
            Assert.Equal(2, new Group(folder).TickerList.Count);
        }
    }
}
