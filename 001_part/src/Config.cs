/// <summary>
/// Statements and parameter names of the tick (T) database that QuoteCache (DataBase.cs) runs.
/// One row per symbol and trading time in table KLine; values always go in as parameters.
/// </summary>
public static class Config
{
    public const string ParamSecurityID = "@SecurityID";
    public const string ParamTradingTime = "@TradingTime";
    public const string ParamClosePx = "@ClosePx";
    public const string ParamRefPx = "@RefPx";
    public const string ParamVol = "@Vol";
    public const string ParamSide = "@Side";
    public const string ParamAdjustRate = "@AdjustRate";

    /// <summary>
    /// Fields[1] of a QueryMinuteBars or QueryTicks reply when another page follows.
    /// </summary>
    public const string TrueStr = "1";

    /// <summary>
    /// The newest row of a symbol, with the columns QuoteRecord maps by name.
    /// </summary>
    public const string RecentKLineLastFormat =
        "SELECT TradingTime, ClosePx, RefPx, AdjustRate, Vol, Side FROM KLine WHERE SecurityID = @SecurityID ORDER BY TradingTime DESC LIMIT 1";

    /// <summary>
    /// Applies one trade to the row of the same trading time.
    /// </summary>
    public const string RecentKLineUpdateLastFormat =
        "UPDATE KLine SET ClosePx = @ClosePx, Vol = @Vol, Side = @Side WHERE SecurityID = @SecurityID AND TradingTime = @TradingTime";

    /// <summary>
    /// Rescales the adjust rate of the stored rows before the given time by the ratio in
    /// @AdjustRate, as the daily and minute stores do.
    /// </summary>
    public const string KLineUpdateAdjustRateFormat =
        "UPDATE KLine SET AdjustRate = AdjustRate * @AdjustRate WHERE SecurityID = @SecurityID AND TradingTime < @TradingTime";

    public const string KLineUpdateFormat =
        "UPDATE KLine SET ClosePx = @ClosePx, RefPx = @RefPx, Vol = @Vol, Side = @Side, AdjustRate = @AdjustRate WHERE SecurityID = @SecurityID AND TradingTime = @TradingTime";

    public const string KLineInsertFormat =
        "INSERT INTO KLine (SecurityID, TradingTime, ClosePx, RefPx, Vol, Side, AdjustRate) VALUES (@SecurityID, @TradingTime, @ClosePx, @RefPx, @Vol, @Side, @AdjustRate)";
}
