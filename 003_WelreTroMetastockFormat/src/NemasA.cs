namespace WelreTro.Metastock.Format
{
    /// <summary>
    /// The third index, NEMAS: the securities past the EMASTER limit, in XMASTER layout. Its
    /// files are numbered on from the EMASTER range, F256.MWD first.
    /// </summary>
    internal class NemasA : XmasterA
    {
        public NemasA(Group group) : base(group, "NEMAS")
        {
        }

        /// <summary>
        /// The file number of the first record: the EMASTER range must be full before this index
        /// is used.
        /// </summary>
        public int RequiredCount()
        {
            return EmasterA.MaxCount + 1;
        }

        protected override int FirstSeq()
        {
            return RequiredCount();
        }

        protected override MasterRecord NewRecord()
        {
            return new NemasRecord();
        }
    }
}
