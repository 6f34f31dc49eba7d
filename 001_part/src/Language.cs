/// <summary>
/// The program's texts looked up by key.
/// </summary>
public static class Language
{
    /// <summary>
    /// The text of a key: FILE_FILTER_EXCEL is the file filter of the two workbook types that
    /// the grid export writes. Any other key reads as itself.
    /// </summary>
    public static string getLanguageString(string key)
    {
        if (key == "FILE_FILTER_EXCEL")
        {
            return "Excel (*.xlsx)|*.xlsx|Excel (*.xls)|*.xls";
        }
        return key;
    }
}
