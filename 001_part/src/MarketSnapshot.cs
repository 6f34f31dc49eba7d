/// <summary>
/// SPlus 留存数据结构
/// </summary>
public sealed class MarketSnapshot
{
    /// <summary>
    /// Each field backs one property below, which reads and writes it directly with no checks, so
    /// negative or inconsistent values are stored as given.
    /// </summary>
    private long m_lngTradingTime;
    private long m_lngAdjustRate;
    /// <summary>
    /// Prices are double, while times, rates, volumes and values are long, so a fractional value
    /// cannot be assigned to those without an explicit cast.
    /// </summary>
    private double m_dblOpenPx;
    private double m_dblClosePx;
    private double m_dblHighPx;
    private double m_dblLowPx;
    private double m_dblRefPx;
    private long m_lngVol;
    private long m_lngVal;
    private long m_lngBuyVol;
    private long m_lngSellVol;
    private long m_lngPtVol;
    private long m_lngPtVal;
    private long m_lngForeignBuy;
    private long m_lngForeignSell;
    private long m_lngOpenInterest;

    /// <summary>
    /// Sets nothing, so a new snapshot reports zero for every price, volume and time until each
    /// property is assigned.
    /// </summary>
    public MarketSnapshot()
    {
    }

    public long TradingTime
    {
        get { return this.m_lngTradingTime; }
        set { this.m_lngTradingTime = value; }
    }

    public long AdjustRate
    {
        get { return this.m_lngAdjustRate; }
        set { this.m_lngAdjustRate = value; }
    }

    public double OpenPx
    {
        get { return this.m_dblOpenPx; }
        set { this.m_dblOpenPx = value; }
    }

    public double ClosePx
    {
        get { return this.m_dblClosePx; }
        set { this.m_dblClosePx = value; }
    }

    /// <summary>
    /// Nothing keeps HighPx at or above LowPx, OpenPx or ClosePx; that ordering holds only if
    /// callers keep it.
    /// </summary>
    public double HighPx
    {
        get { return this.m_dblHighPx; }
        set { this.m_dblHighPx = value; }
    }

    public double LowPx
    {
        get { return this.m_dblLowPx; }
        set { this.m_dblLowPx = value; }
    }

    public double RefPx
    {
        get { return this.m_dblRefPx; }
        set { this.m_dblRefPx = value; }
    }

    public long Vol
    {
        get { return this.m_lngVol; }
        set { this.m_lngVol = value; }
    }

    public long Val
    {
        get { return this.m_lngVal; }
        set { this.m_lngVal = value; }
    }

    /// <summary>
    /// BuyVol and SellVol are stored apart from Vol, so nothing makes them sum to it.
    /// </summary>
    public long BuyVol
    {
        get { return this.m_lngBuyVol; }
        set { this.m_lngBuyVol = value; }
    }

    public long SellVol
    {
        get { return this.m_lngSellVol; }
        set { this.m_lngSellVol = value; }
    }

    public long PtVol
    {
        get { return this.m_lngPtVol; }
        set { this.m_lngPtVol = value; }
    }

    public long PtVal
    {
        get { return this.m_lngPtVal; }
        set { this.m_lngPtVal = value; }
    }

    public long ForeignBuy
    {
        get { return this.m_lngForeignBuy; }
        set { this.m_lngForeignBuy = value; }
    }

    public long ForeignSell
    {
        get { return this.m_lngForeignSell; }
        set { this.m_lngForeignSell = value; }
    }

    /// <summary>
    /// OpenInterest, like every other property here, is stored independently of the rest and
    /// derived from none of them.
    /// </summary>
    public long OpenInterest
    {
        get { return this.m_lngOpenInterest; }
        set { this.m_lngOpenInterest = value; }
    }
}
