namespace WelreTro.Metastock.Format
{
    /// <summary>
    /// The XMASTER file: 150-byte header and records. Its records pair with the EMASTER records
    /// by index and hold the longer symbol, the name and the field bitset. Header offsets: 0 the
    /// bytes 5D FE 'X' 'M', 10 and 14 number of records, 18 next file number.
    /// </summary>
    internal class XmasterA : MasterFile
    {
        public XmasterA(Group group) : this(group, "XMASTER")
        {
        }

        protected XmasterA(Group group, string name) : base(group, name, XmasterRecord.Size)
        {
        }

        protected override MasterRecord NewRecord()
        {
            return new XmasterRecord();
        }

        protected override void WriteHeader(byte[] header, int count, int lastSeq)
        {
            header[0] = 0x5D;
            header[1] = 0xFE;
            header[2] = (byte) 'X';
            header[3] = (byte) 'M';
            SetUInt16(header, 10, count);
            SetUInt16(header, 14, count);
            SetUInt16(header, 18, lastSeq + 1);
        }
    }
}
