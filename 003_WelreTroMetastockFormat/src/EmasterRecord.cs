namespace WelreTro.Metastock.Format
{
    /// <summary>
    /// A 192-byte EMASTER record. Offsets: 2 file number, 6 field count, 9 flag ('*' or ' '),
    /// 11 symbol (14), 32 name (16), 60 time frame letter, 64 and 72 first and last date (MBF).
    /// </summary>
    internal class EmasterRecord : MasterRecord
    {
        internal const int Size = 192;

        public EmasterRecord() : base(Size)
        {
        }

        public override int Seq
        {
            get { return Data[2]; }
            set { Data[2] = (byte) value; }
        }

        public override string Symbol
        {
            get { return GetText(11, 14); }
            set { SetText(11, 14, value); }
        }

        public string Name
        {
            get { return GetText(32, 16); }
            set { SetText(32, 16, value); }
        }

        /// <summary>
        /// EMASTER keeps only the number of fields; read back, n fields give the n lowest bits.
        /// </summary>
        public byte FieldBitset
        {
            get { return (byte) ((1 << Data[6]) - 1); }
            set { Data[6] = (byte) Ticker.FieldCount(value); }
        }

        public char Flag
        {
            get { return (char) Data[9]; }
            set { Data[9] = (byte) value; }
        }

        public Periodicity Periodicity
        {
            get { return (Periodicity) Data[60]; }
            set { Data[60] = (byte) value; }
        }

        public override int FirstDate
        {
            get { return GetMbfDate(64); }
            set { SetMbfDate(64, value); }
        }

        public override int LastDate
        {
            get { return GetMbfDate(72); }
            set { SetMbfDate(72, value); }
        }
    }
}
