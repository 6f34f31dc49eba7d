// Stand-in for DevExpress.Utils.Drawing.DXPaintEventArgs: the Graphics a DevExpress control paints with.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing
{
    public class DXPaintEventArgs
    {
        public DXPaintEventArgs(Graphics graphics) { Graphics = graphics; }
        public DXPaintEventArgs(PaintEventArgs e) : this(e.Graphics) { }

        public Graphics Graphics { get; private set; }
    }
}
