using System;
using System.Collections.Generic;
using System.IO;

namespace WelreTro.Metastock.Format
{
    /// <summary>
    /// One security of a group and its data file. The data file starts with a header record of
    /// the same size as a price record (offsets 0 and 2: the last record number, that is the
    /// number of price records plus one), then one record per price, each field a 4-byte MBF
    /// float. Files 1 to 255 are F1.DAT to F255.DAT; files 256 on are F256.MWD and so on.
    /// </summary>
    public class Ticker
    {
        // The fields in the order a record stores them, with the FieldBitset bit that marks each:
        // date (yyymmdd, years from 1900), time (hhmmss), open, high, low, close, volume, open
        // interest. 127 is a daily record with all but time, 191 adds time and drops open
        // interest, 135 keeps date, time, close and volume.
        private static readonly int[] Bits = {0x01, 0x80, 0x20, 0x08, 0x10, 0x02, 0x04, 0x40};

        private MasterRecord info;
        private MasterRecord data;

        public string Symbol { get; set; }

        public string Name { get; set; }

        public byte FieldBitset { get; set; }

        public char Flag { get; set; }

        public Periodicity Periodicity { get; set; }

        /// <summary>
        /// Minutes per bar of an intraday security.
        /// </summary>
        public int TimeFrame { get; set; }

        public Group Group { get; set; }

        /// <summary>
        /// The most price records the data file header can count.
        /// </summary>
        public int MaxRecord
        {
            get { return ushort.MaxValue - 1; }
        }

        /// <summary>
        /// The data file number, taken from the index record; 0 before the ticker is added.
        /// </summary>
        public int FileSeq
        {
            get { return info == null ? 0 : info.Seq; }
        }

        public int FirstDate
        {
            get { return info == null ? 0 : info.FirstDate; }
        }

        public int LastDate
        {
            get { return info == null ? 0 : info.LastDate; }
        }

        public string FileName
        {
            get { return Group.Path + "F" + FileSeq + (IsNemas() ? ".MWD" : ".DAT"); }
        }

        public static int CompareWith(Ticker a, Ticker b)
        {
            return string.CompareOrdinal(a.Symbol, b.Symbol);
        }

        public static int CompareWith(Ticker a, string symbol)
        {
            return string.CompareOrdinal(a.Symbol, symbol);
        }

        internal static int FieldCount(int bitset)
        {
            int count = 0;
            for (; bitset != 0; bitset >>= 1)
            {
                count += bitset & 1;
            }

            return count;
        }

        public bool IsNemas()
        {
            return FileSeq > EmasterA.MaxCount;
        }

        internal void SetTickerInfo(MasterRecord info)
        {
            this.info = info;
        }

        /// <summary>
        /// The EMASTER record of the ticker, or null for one listed in the third index.
        /// </summary>
        internal void SetTickerData(MasterRecord data)
        {
            this.data = data;
            if (data != null)
            {
                Flag = ((EmasterRecord) data).Flag;
            }
        }

        public DataRecord CreateRecord()
        {
            return new DataRecord();
        }

        public DataRecord GetLast()
        {
            if (!File.Exists(FileName))
            {
                return null;
            }

            int size = FieldCount(FieldBitset) * 4;
            using (var file = new FileStream(FileName, FileMode.Open, FileAccess.Read))
            {
                long count = file.Length / size - 1;
                return count < 1 ? null : ReadRecord(file, count, size);
            }
        }

        /// <summary>
        /// Appends records in date order. Stored records dated at or after the first new record
        /// are replaced, so a bar sent again with new values overwrites the old one.
        /// </summary>
        public void AddRange(List<DataRecord> records)
        {
            if (records.Count == 0)
            {
                return;
            }

            int size = FieldCount(FieldBitset) * 4;
            using (var file = new FileStream(FileName, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                long count = Math.Max(file.Length / size - 1, 0);
                while (count > 0 && ReadRecord(file, count, size).DateTime >= records[0].DateTime)
                {
                    count--;
                }

                byte[] buffer = new byte[size];
                file.Position = (count + 1) * size;
                foreach (DataRecord record in records)
                {
                    WriteRecord(buffer, record);
                    file.Write(buffer, 0, size);
                }

                count += records.Count;
                file.SetLength((count + 1) * size);

                Array.Clear(buffer, 0, size);
                ushort last = (ushort) Math.Min(count + 1, ushort.MaxValue);
                BitConverter.GetBytes(last).CopyTo(buffer, 0);
                BitConverter.GetBytes(last).CopyTo(buffer, 2);
                file.Position = 0;
                file.Write(buffer, 0, size);

                int first = ToDate(ReadRecord(file, 1, size).DateTime);
                int lastDate = ToDate(records[records.Count - 1].DateTime);
                foreach (MasterRecord record in new[] {info, data})
                {
                    if (record != null)
                    {
                        record.FirstDate = first;
                        record.LastDate = lastDate;
                    }
                }
            }
        }

        private static int ToDate(DateTime value)
        {
            return value.Year * 10000 + value.Month * 100 + value.Day;
        }

        // Record 0 is the header; price records are numbered from 1.
        private DataRecord ReadRecord(FileStream file, long index, int size)
        {
            byte[] buffer = new byte[size];
            file.Position = index * size;
            file.Read(buffer, 0, size);

            float[] values = new float[Bits.Length];
            int offset = 0;
            for (int i = 0; i < Bits.Length; i++)
            {
                if ((FieldBitset & Bits[i]) != 0)
                {
                    values[i] = Mbf.Read(buffer, offset);
                    offset += 4;
                }
            }

            int date = (int) values[0] + 19000000;
            int time = (int) values[1];
            return new DataRecord
            {
                DateTime = new DateTime(date / 10000, date / 100 % 100, date % 100, time / 10000, time / 100 % 100, time % 100),
                Open = values[2],
                High = values[3],
                Low = values[4],
                Close = values[5],
                Volume = values[6],
                OpenInterest = values[7]
            };
        }

        private void WriteRecord(byte[] buffer, DataRecord record)
        {
            DateTime t = record.DateTime;
            float[] values =
            {
                ToDate(t) - 19000000, t.Hour * 10000 + t.Minute * 100 + t.Second,
                record.Open, record.High, record.Low, record.Close, record.Volume, record.OpenInterest
            };
            int offset = 0;
            for (int i = 0; i < Bits.Length; i++)
            {
                if ((FieldBitset & Bits[i]) != 0)
                {
                    Mbf.Write(buffer, offset, values[i]);
                    offset += 4;
                }
            }
        }
    }
}
