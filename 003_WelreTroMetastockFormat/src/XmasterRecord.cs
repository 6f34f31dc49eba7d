namespace WelreTro.Metastock.Format
{
    /// <summary>
    /// A 150-byte XMASTER record. Offsets: 1 symbol (15), 16 name (46), 62 time frame letter,
    /// 63 intraday minutes, 65 file number, 67 id code, 70 field bitset, 104 and 108 first and
    /// last date (yyyymmdd).
    /// </summary>
    internal class XmasterRecord : MasterRecord
    {
        internal const int Size = 150;

        public XmasterRecord() : base(Size)
        {
        }

        public override int Seq
        {
            get { return GetUInt16(65); }
            set { SetUInt16(65, value); }
        }

        public override string Symbol
        {
            get { return GetText(1, 15); }
            set { SetText(1, 15, value); }
        }

        /// <summary>
        /// The record has one symbol field, so the short name is the symbol.
        /// </summary>
        public string ShortName
        {
            get { return Symbol; }
            set { Symbol = value; }
        }

        public string Name
        {
            get { return GetText(16, 46); }
            set { SetText(16, 46, value); }
        }

        public Periodicity Periodicity
        {
            get { return (Periodicity) Data[62]; }
            set { Data[62] = (byte) value; }
        }

        public int TimeFrame
        {
            get { return GetUInt16(63); }
            set { SetUInt16(63, value); }
        }

        public int IdCode
        {
            get { return GetUInt16(67); }
            set { SetUInt16(67, value); }
        }

        public byte FieldBitset
        {
            get { return Data[70]; }
            set { Data[70] = value; }
        }

        public override int FirstDate
        {
            get { return GetInt32(104); }
            set { SetInt32(104, value); }
        }

        public override int LastDate
        {
            get { return GetInt32(108); }
            set { SetInt32(108, value); }
        }
    }
}
