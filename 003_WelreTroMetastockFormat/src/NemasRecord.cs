namespace WelreTro.Metastock.Format
{
    /// <summary>
    /// A record of the third index, which lists the files past the EMASTER range (F256.MWD on).
    /// It has the XMASTER record layout.
    /// </summary>
    internal class NemasRecord : XmasterRecord
    {
    }
}
