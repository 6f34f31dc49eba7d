/*
 * Carries one price bar's prices, volume counters and trading time. The time is stored twice, as a
 * seconds count and as a DateTime, and only the ITradingTime setter writes both, so the two stay
 * in step.
 */
using System;

using WelreTro.Data;

public sealed class PriceBar
{
    // Fields
    private long tradingTimeSeconds;
    /// <summary>
    /// A derived copy of tradingTimeSeconds with no setter of its own; it stays at
    /// default(DateTime) until ITradingTime is assigned.
    /// </summary>
    private DateTime tradingTime;
    private float closePx;
    private float openPx;
    private float highPx;
    private float lowPx;
    private long volume;
    private long openInterest;
    private long adjustRate;

    // Properties
    public long ITradingTime
    {
        get
        {
            return this.tradingTimeSeconds;
        }
        set
        {
            this.tradingTimeSeconds = value;
            // Seconds are added to DataParserHelper.Epoch, so a value of 60 gives the epoch plus
            // one minute and a negative value lands before the epoch.
            this.tradingTime = DataParserHelper.Epoch.AddSeconds(this.tradingTimeSeconds);
        }
    }
    public DateTime TradingTime
    {
        get
        {
            return this.tradingTime;
        }
    }
    public float ClosePx
    {
        get
        {
            return this.closePx;
        }
        set
        {
            this.closePx = value;
        }
    }
    public float OpenPx
    {
        get
        {
            return this.openPx;
        }
        set
        {
            this.openPx = value;
        }
    }
    public float HighPx
    {
        get
        {
            return this.highPx;
        }
        set
        {
            this.highPx = value;
        }
    }
    public float LowPx
    {
        get
        {
            return this.lowPx;
        }
        set
        {
            this.lowPx = value;
        }
    }
    public long Volume
    {
        get
        {
            return this.volume;
        }
        set
        {
            this.volume = value;
        }
    }
    public long OpenInterest
    {
        get
        {
            return this.openInterest;
        }
        set
        {
            this.openInterest = value;
        }
    }
    public long AdjustRate
    {
        get
        {
            return this.adjustRate;
        }
        set
        {
            this.adjustRate = value;
        }
    }
}
