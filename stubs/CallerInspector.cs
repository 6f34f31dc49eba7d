// Stand-in for the obfuscator's string table (CallerInspector.amt / GetString / GetText), which the
// sources do not carry. It decodes nothing: an id that the program's config file names in
// <appSettings> (key = the id in decimal) gets that value; every other id reads as its own number.
using System.Configuration;
using System.Globalization;

internal static class CallerInspector
{
    public static string amt(int id)
    {
        string key = id.ToString(CultureInfo.InvariantCulture);
        return ConfigurationManager.AppSettings[key] ?? key;
    }

    public static string GetString(int id)
    {
        return amt(id);
    }

    public static string GetText(int id)
    {
        return amt(id);
    }
}
