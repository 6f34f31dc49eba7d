using System;
using System.Text;

namespace WelreTro.Metastock.Format
{
    /// <summary>
    /// One fixed-size record of an index file, kept as its raw bytes so that the bytes this code
    /// does not use are written back unchanged. The indexers and Add of the index files return it.
    /// </summary>
    internal abstract class MasterRecord
    {
        private readonly byte[] data;

        protected MasterRecord(int size)
        {
            data = new byte[size];
        }

        internal byte[] Data
        {
            get { return data; }
        }

        /// <summary>
        /// The number of the data file: 5 for F5.DAT.
        /// </summary>
        public abstract int Seq { get; set; }

        public abstract string Symbol { get; set; }

        /// <summary>
        /// Dates of the first and last price record as yyyymmdd, 0 when there is none.
        /// </summary>
        public abstract int FirstDate { get; set; }

        public abstract int LastDate { get; set; }

        // Text fields are ANSI, padded with zero bytes; text that does not fit is cut.
        protected string GetText(int offset, int length)
        {
            int end = Array.IndexOf(data, (byte) 0, offset, length);
            string value = Encoding.Default.GetString(data, offset, (end < 0 ? offset + length : end) - offset);
            return value.TrimEnd(' ');
        }

        protected void SetText(int offset, int length, string value)
        {
            Array.Clear(data, offset, length);
            byte[] bytes = Encoding.Default.GetBytes(value ?? string.Empty);
            Buffer.BlockCopy(bytes, 0, data, offset, Math.Min(bytes.Length, length));
        }

        protected int GetUInt16(int offset)
        {
            return BitConverter.ToUInt16(data, offset);
        }

        protected void SetUInt16(int offset, int value)
        {
            Buffer.BlockCopy(BitConverter.GetBytes((ushort) value), 0, data, offset, 2);
        }

        protected int GetInt32(int offset)
        {
            return BitConverter.ToInt32(data, offset);
        }

        protected void SetInt32(int offset, int value)
        {
            Buffer.BlockCopy(BitConverter.GetBytes(value), 0, data, offset, 4);
        }

        // Dates in MBF floats count years from 1900: 2024-01-02 is 1240102.
        protected int GetMbfDate(int offset)
        {
            int value = (int) Mbf.Read(data, offset);
            return value == 0 ? 0 : value + 19000000;
        }

        protected void SetMbfDate(int offset, int value)
        {
            Mbf.Write(data, offset, value == 0 ? 0 : value - 19000000);
        }
    }
}
