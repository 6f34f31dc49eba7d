namespace WelreTro.Metastock.Format
{
    /// <summary>
    /// The EMASTER file: 192-byte header and records for the data files F1.DAT to F255.DAT.
    /// Header offsets: 0 number of files, 2 last file number.
    /// </summary>
    internal class EmasterA : MasterFile
    {
        /// <summary>
        /// The file number is one byte, and file numbers from 256 on are .MWD files.
        /// </summary>
        internal const int MaxCount = 255;

        public EmasterA(Group group) : base(group, "EMASTER", EmasterRecord.Size)
        {
        }

        public int Limit()
        {
            return MaxCount;
        }

        protected override MasterRecord NewRecord()
        {
            return new EmasterRecord();
        }

        protected override void WriteHeader(byte[] header, int count, int lastSeq)
        {
            SetUInt16(header, 0, count);
            SetUInt16(header, 2, lastSeq);
        }
    }
}
