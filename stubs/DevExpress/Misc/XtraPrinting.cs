// Stand-in for DevExpress.XtraPrinting: the options of the grid's spreadsheet export.
namespace DevExpress.XtraPrinting
{
    public class XlsExportOptions
    {
        public bool ShowGridLines { get; set; }
        public string SheetName { get; set; } = "Sheet";
    }

    public class XlsxExportOptions
    {
        public bool ShowGridLines { get; set; }
        public string SheetName { get; set; } = "Sheet";
    }
}
