// Stand-in for DevExpress.XtraBars.BarManager and BarDockControl: at EndInit the manager puts its
// bars on its Form: the MainMenu bar as a MenuStrip, other top bars as ToolStrips in DockRow order,
// the StatusBar bar (and other bottom bars) as a StatusStrip at the bottom.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    // A plain container control, as the designer adds it to the form; the strips do not use it.
    public class BarDockControl : Control
    {
    }

    public class BarManager : Component, ISupportInitialize
    {
        private bool laidOut;

        public BarManager() { }

        public BarManager(IContainer container) : this() { container.Add(this); }

        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public List<BarItem> Items { get; } = new List<BarItem>();
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public Control Form { get; set; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public object Images { get; set; }
        public int MaxItemId { get; set; }

        public void BeginInit() { }

        public void EndInit()
        {
            if (laidOut || Form == null) return;
            laidOut = true;
            Form.SuspendLayout();
            // The control added last docks outermost, so top bars are added from the lowest row up.
            foreach (Bar bar in Bars.Where(b => !IsBottom(b)).OrderByDescending(b => b.DockRow).ThenByDescending(b => b.DockCol))
            {
                ToolStrip strip = bar.CreateStrip(bar == MainMenu ? StripKind.Menu : StripKind.Tool, DockStyle.Top);
                Form.Controls.Add(strip);
                if (bar == MainMenu && Form is Form) ((Form)Form).MainMenuStrip = (MenuStrip)strip;
            }
            foreach (Bar bar in Bars.Where(IsBottom))
                Form.Controls.Add(bar.CreateStrip(bar == StatusBar ? StripKind.Status : StripKind.Tool, DockStyle.Bottom));
            Form.ResumeLayout(false);
            Form.PerformLayout();
        }

        private bool IsBottom(Bar bar) { return bar == StatusBar || bar.DockStyle == BarDockStyle.Bottom; }
    }
}
