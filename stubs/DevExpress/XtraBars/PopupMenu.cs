// Stand-in for DevExpress.XtraBars.PopupMenu: ShowPopup shows its links as a ContextMenuStrip.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class PopupMenu : Component, ISupportInitialize
    {
        private ContextMenuStrip menu;

        public PopupMenu() { LinksPersistInfo = new LinksInfo(() => { }); }

        public PopupMenu(IContainer container) : this() { container.Add(this); }

        public LinksInfo LinksPersistInfo { get; private set; }
        public BarManager Manager { get; set; }
        public string Name { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        // Shows the menu at a screen point; it is built from the links as they are now.
        public void ShowPopup(Point point)
        {
            if (menu == null) menu = new ContextMenuStrip();
            BarItem.Fill(menu.Items, LinksPersistInfo, StripKind.Menu);
            menu.Show(point);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && menu != null)
            {
                BarItem.Release(menu.Items);
                menu.Dispose();
                menu = null;
            }
            base.Dispose(disposing);
        }
    }
}
