public sealed class PeriodKey
{
    private ConnectionKind kind;
    private long id;

    public PeriodKey(ConnectionKind pC, long pID)
    {
        kind = pC;
        id = pID;
    }

    public ConnectionKind GetPeriod()
    {
        return kind;
    }

    public long GetNumericKey()
    {
        return id;
    }

}
