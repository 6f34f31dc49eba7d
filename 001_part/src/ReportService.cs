using System.Collections.Generic;

/// <summary>
/// Asks the server to rebuild local databases: one RequestRebuild request per database.
/// </summary>
public static class ReportService
{
    /// <summary>
    /// Sends a request for each listed database. True when the server accepted every one.
    /// </summary>
    public static bool RequestReports(List<PeriodKey> keys)
    {
        bool result = true;
        foreach (PeriodKey key in keys)
        {
            LoginResponse response = TradingApi.RequestRebuild(key.GetPeriod(), key.GetNumericKey());
            if (response.Status != ResultCode.NoException)
            {
                SettingsStore.LogMessage(key.GetPeriod().ToString() + key.GetNumericKey() + ": " + response.Message);
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// Requests every database that the licence tiers open: D, then M and T 1..RetryCount.
    /// </summary>
    public static void SendReport()
    {
        List<PeriodKey> keys = new List<PeriodKey>();
        if (SettingsStore.HasBasicLicense())
            keys.Add(new PeriodKey(ConnectionKind.D, 1L));
        for (int i = 1; i <= SettingsStore.GetRetryCount(); i++)
        {
            if (SettingsStore.HasProLicense())
                keys.Add(new PeriodKey(ConnectionKind.M, i));
            if (SettingsStore.HasEnterpriseLicense())
                keys.Add(new PeriodKey(ConnectionKind.T, i));
        }
        RequestReports(keys);
    }
}
