/// <summary>
/// Holds one quote change for a symbol as a plain mutable data object: a change ID, two trading
/// times, a close price and a total volume. Each value sits in a private field behind a get/set
/// property that stores and returns it with no checks or conversion. The parameterless constructor
/// leaves the symbol null and every number zero, so callers fill the properties after construction.
/// </summary>
public sealed class QuoteUpdate
{
    private string symbol;
    private long changeId;
    private long dTradingTime;
    private long mTradingTime;
    private double mClosePx;
    private long totalVolume;

    /// <summary>
    /// Constructor
    /// </summary>
    public QuoteUpdate()
    {
    }

    /// <summary>
    /// Symbol
    /// </summary>
    public string Symbol
    {
        get
        {
            return this.symbol;
        }
        set
        {
            this.symbol = value;
        }
    }

    /// <summary>
    /// Change ID
    /// </summary>
    public long ChangeId
    {
        get
        {
            return this.changeId;
        }
        set
        {
            this.changeId = value;
        }
    }

    /// <summary>
    /// Daily trading time
    /// </summary>
    public long DTradingTime
    {
        get
        {
            return this.dTradingTime;
        }
        set
        {
            this.dTradingTime = value;
        }
    }

    /// <summary>
    /// Minute trading time
    /// </summary>
    public long MTradingTime
    {
        get
        {
            return this.mTradingTime;
        }
        set
        {
            this.mTradingTime = value;
        }
    }

    /// <summary>
    /// Minute close price
    /// </summary>
    public double MClosePx
    {
        get
        {
            return this.mClosePx;
        }
        set
        {
            this.mClosePx = value;
        }
    }

    /// <summary>
    /// Total volume
    /// </summary>
    public long TotalVolume
    {
        get
        {
            return this.totalVolume;
        }
        set
        {
            this.totalVolume = value;
        }
    }
}
