/*
 * Extends the DevExpress tabbed MDI manager to paint a stored image while no tab pages are open.
 * DrawNC reads the image set through SetWatermark and uses the base drawing whenever pages exist
 * or no image is set.
 */
using DevExpress.XtraTabbedMdi;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Utils.Drawing;

/// <summary>
/// XtraTabbedMdiManager vẽ hình nền khi không có trang nào được mở
/// </summary>
public sealed class WatermarkMdiManager : XtraTabbedMdiManager
{
    #region Members
    Image bg = null;
    #endregion Members

    #region Constructor
    public WatermarkMdiManager()
        : base()
    {
    }

    public WatermarkMdiManager(IContainer container)
        : base(container)
    {
    }
    #endregion Constructor

    #region Methods
    public Image GetWatermark()
    {
        return bg;
    }

    public void SetWatermark(Image image)
    {
        bg = image;
    }

    /// <summary>
    /// Vẽ nền cho XtraTabbedMdiManager
    /// </summary>
    /// <param name="e"></param>
    protected override void DrawNC(DXPaintEventArgs e)
    {
        if (Pages.Count == 0 && bg != null)
        {
            double w = Bounds.Width;
            double h = Bounds.Height;
            // Stops before h / w can divide by a zero width.
            if (w <= 0) return;
            Rectangle r = new Rectangle();
            // Scales the image to cover the area with its aspect kept; a 100×50 image (rate 0.5)
            // in a 400×300 area (h/w 0.75) takes the else branch and is drawn 600×300 from the
            // top-left, so the overflow is cut off.
            double rate = (double)bg.Size.Height / bg.Size.Width;
            if (rate > h / w)
            {
                r.Height = (int)(w * rate);
                r.Width = (int)w;
            }
            else
            {
                r.Height = (int)h;
                r.Width = (int)(h / rate);
            }
            e.Graphics.DrawImage(bg, r);
            return;
        }
        base.DrawNC(e);
    }

    #endregion Methods
}
