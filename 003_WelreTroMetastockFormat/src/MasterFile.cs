using System;
using System.Collections.Generic;
using System.IO;

namespace WelreTro.Metastock.Format
{
    /// <summary>
    /// An index file of a group folder: a header record followed by one record per data file,
    /// all of the same size. Records are kept in file order; index i holds file FirstSeq() + i.
    /// </summary>
    internal abstract class MasterFile
    {
        private readonly string fileName;
        private readonly byte[] header;
        private readonly List<MasterRecord> records = new List<MasterRecord>();

        protected MasterFile(Group group, string name, int size)
        {
            fileName = group.Path + name;
            header = new byte[size];
            if (File.Exists(fileName))
            {
                byte[] bytes = File.ReadAllBytes(fileName);
                Buffer.BlockCopy(bytes, 0, header, 0, Math.Min(size, bytes.Length));
                for (int offset = size; offset + size <= bytes.Length; offset += size)
                {
                    MasterRecord record = NewRecord();
                    Buffer.BlockCopy(bytes, offset, record.Data, 0, size);
                    records.Add(record);
                }
            }
        }

        protected abstract MasterRecord NewRecord();

        /// <summary>
        /// Writes the record count and file numbers into the header.
        /// </summary>
        protected abstract void WriteHeader(byte[] header, int count, int lastSeq);

        protected virtual int FirstSeq()
        {
            return 1;
        }

        public int Count()
        {
            return records.Count;
        }

        /// <summary>
        /// Appends a record numbered for the next data file.
        /// </summary>
        public MasterRecord Add()
        {
            MasterRecord record = NewRecord();
            record.Seq = FirstSeq() + records.Count;
            records.Add(record);
            return record;
        }

        /// <summary>
        /// Drops the last record.
        /// </summary>
        public void Remove()
        {
            records.RemoveAt(records.Count - 1);
        }

        public MasterRecord this[int i]
        {
            get { return records[i]; }
            set { records[i] = value; }
        }

        public void Save()
        {
            // An empty index that was never written stays unwritten.
            if (records.Count == 0 && !File.Exists(fileName))
            {
                return;
            }

            int size = header.Length;
            int lastSeq = 0;
            byte[] bytes = new byte[size * (records.Count + 1)];
            for (int i = 0; i < records.Count; i++)
            {
                Buffer.BlockCopy(records[i].Data, 0, bytes, size * (i + 1), size);
                lastSeq = Math.Max(lastSeq, records[i].Seq);
            }

            WriteHeader(header, records.Count, lastSeq);
            Buffer.BlockCopy(header, 0, bytes, 0, size);
            File.WriteAllBytes(fileName, bytes);
        }

        protected static void SetUInt16(byte[] bytes, int offset, int value)
        {
            Buffer.BlockCopy(BitConverter.GetBytes((ushort) value), 0, bytes, offset, 2);
        }
    }
}
