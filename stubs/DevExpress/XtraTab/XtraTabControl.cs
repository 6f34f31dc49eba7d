// Stand-in for DevExpress.XtraTab: XtraTabControl is a WinForms TabControl and XtraTabPage its page.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private XtraTabPage pending;

        // A page chosen before it is added is selected at EndInit.
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set
            {
                if (TabPages.Contains(value)) SelectedTab = value;
                else pending = value;
            }
        }

        public void BeginInit() { }

        public void EndInit()
        {
            if (pending != null && TabPages.Contains(pending)) SelectedTab = pending;
            pending = null;
        }
    }

    public class XtraTabPage : TabPage { }
}
