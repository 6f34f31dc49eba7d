namespace WelreTro.Metastock.Format
{
    /// <summary>
    /// The time frame letter that the index files store for a security.
    /// </summary>
    public enum Periodicity : byte
    {
        Intraday = (byte) 'I',
        Daily = (byte) 'D',
        Weekly = (byte) 'W',
        Monthly = (byte) 'M'
    }
}
