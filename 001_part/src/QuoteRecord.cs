/// <summary>
/// One row of the tick (T) database, filled by DataReaderHelper.FromDataTable and
/// DataParserHelper.DecodeArray by property name.
/// </summary>
public sealed class QuoteRecord
{
    private long m_tradingTime;
    private double m_closePx;
    private double m_refPx;
    private long m_adjustRate;
    private long m_vol;
    private long m_side;

    public QuoteRecord() { }

    public long TradingTime
    {
        get { return m_tradingTime; }
        set { m_tradingTime = value; }
    }

    public double ClosePx
    {
        get { return m_closePx; }
        set { m_closePx = value; }
    }

    public double RefPx
    {
        get { return m_refPx; }
        set { m_refPx = value; }
    }

    public long AdjustRate
    {
        get { return m_adjustRate; }
        set { m_adjustRate = value; }
    }

    public long Vol
    {
        get { return m_vol; }
        set { m_vol = value; }
    }

    public long Side
    {
        get { return m_side; }
        set { m_side = value; }
    }
}
