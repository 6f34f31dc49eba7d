// Stand-in for DevExpress.XtraGrid.GridControl: a Control holding a read-only DataGridView in which
// its MainView shows the DataSource rows. ExportToXls/ExportToXlsx write the shown rows as a
// SpreadsheetML (XML Spreadsheet 2003) file under the name given.
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid
{
    public class GridControl : Control, ISupportInitialize
    {
        private object dataSource;
        private BaseView mainView;

        public GridControl()
        {
            Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false
            };
            Controls.Add(Grid);
        }

        internal DataGridView Grid { get; private set; }

        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value != null) value.Attach(this);
            }
        }

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                if (mainView != null) mainView.Fill();
            }
        }

        public void ExportToXls(string path, XlsExportOptions options) { Export(path, options.SheetName); }

        public void ExportToXlsx(string path, XlsxExportOptions options) { Export(path, options.SheetName); }

        private void Export(string path, string sheetName)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
            using (XmlWriter w = XmlWriter.Create(path, settings))
            {
                w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                w.WriteStartElement("Workbook", ss);
                w.WriteAttributeString("xmlns", "ss", null, ss);
                w.WriteStartElement("Worksheet", ss);
                w.WriteAttributeString("Name", ss, sheetName);
                w.WriteStartElement("Table", ss);
                WriteRow(w, ss, GetTexts(-1));
                for (int i = 0; i < Grid.Rows.Count; i++) WriteRow(w, ss, GetTexts(i));
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }
        }

        // The header texts (row -1) or the cell texts of a shown row, in column order.
        private List<string> GetTexts(int row)
        {
            List<string> texts = new List<string>();
            foreach (DataGridViewColumn column in Grid.Columns)
            {
                texts.Add(row < 0 ? column.HeaderText : System.Convert.ToString(Grid.Rows[row].Cells[column.Index].Value));
            }
            return texts;
        }

        private static void WriteRow(XmlWriter w, string ss, List<string> texts)
        {
            w.WriteStartElement("Row", ss);
            foreach (string text in texts)
            {
                w.WriteStartElement("Cell", ss);
                w.WriteStartElement("Data", ss);
                w.WriteAttributeString("Type", ss, "String");
                w.WriteString(text);
                w.WriteEndElement();
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
