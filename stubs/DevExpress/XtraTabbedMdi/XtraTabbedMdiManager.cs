// Stand-in for DevExpress.XtraTabbedMdi.XtraTabbedMdiManager: the MDI children stay plain MDI
// windows (no tabs); when the MDI client area paints, the overridable DrawNC is called with its
// Graphics, so a subclass can draw on the empty area.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraTabbedMdi
{
    public class XtraTabbedMdiManager : Component, ISupportInitialize
    {
        private Form mdiParent;
        private MdiClient client;

        public XtraTabbedMdiManager() { }

        public XtraTabbedMdiManager(IContainer container) : this() { container.Add(this); }

        public Form MdiParent
        {
            get { return mdiParent; }
            set
            {
                mdiParent = value;
                Attach(value == null ? null : value.Controls.OfType<MdiClient>().FirstOrDefault());
            }
        }

        // One page per MDI child.
        public IList<Form> Pages { get { return mdiParent == null ? new Form[0] : mdiParent.MdiChildren; } }

        // The MDI client area, in its own coordinates.
        public Rectangle Bounds { get { return client == null ? Rectangle.Empty : client.ClientRectangle; } }

        public void BeginInit() { }
        public void EndInit() { }

        protected virtual void DrawNC(DXPaintEventArgs e) { }

        private void Attach(MdiClient newClient)
        {
            if (client != null)
            {
                client.Paint -= ClientPaint;
                client.Resize -= Repaint;
                client.ControlAdded -= Repaint;
                client.ControlRemoved -= Repaint;
            }
            client = newClient;
            if (client != null)
            {
                client.Paint += ClientPaint;
                client.Resize += Repaint;
                client.ControlAdded += Repaint;
                client.ControlRemoved += Repaint;
                client.Invalidate();
            }
        }

        private void ClientPaint(object sender, PaintEventArgs e) { DrawNC(new DXPaintEventArgs(e)); }

        private void Repaint(object sender, System.EventArgs e) { client.Invalidate(); }
    }
}
