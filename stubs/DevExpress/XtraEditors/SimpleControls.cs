// Stand-in for DevExpress.XtraEditors.SimpleButton, DropDownButton, LabelControl and PanelControl:
// a WinForms Button (so an IButtonControl whose DialogResult closes a dialog), a split button that
// opens its PopupMenu from the arrow part, a Label and a Panel, with their Appearance applied.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    public class SimpleButton : Button
    {
        private ImageLocation imageLocation;

        public SimpleButton()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }

        public AppearanceObject Appearance { get; private set; }

        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                imageLocation = value;
                if (value == ImageLocation.MiddleLeft)
                {
                    ImageAlign = ContentAlignment.MiddleLeft;
                    TextImageRelation = TextImageRelation.ImageBeforeText;
                }
            }
        }
    }

    // Clicking the arrow part opens DropDownControl under the button; the rest raises Click.
    public class DropDownButton : SimpleButton
    {
        private const int ArrowWidth = 16;

        public DropDownButton() { Padding = new Padding(0, 0, ArrowWidth, 0); }

        public DevExpress.XtraBars.PopupMenu DropDownControl { get; set; }

        public object MenuManager { get; set; }

        protected override void OnClick(EventArgs e)
        {
            Point mouse = PointToClient(Control.MousePosition);
            if (DropDownControl != null && ClientRectangle.Contains(mouse) && mouse.X >= Width - ArrowWidth)
            {
                DropDownControl.ShowPopup(PointToScreen(new Point(0, Height)));
                return;
            }
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = Width - ArrowWidth;
            int y = Height / 2;
            using (Pen pen = new Pen(SystemColors.ControlDark))
            {
                e.Graphics.DrawLine(pen, x, 4, x, Height - 5);
            }
            Brush brush = Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText;
            e.Graphics.FillPolygon(brush, new[] { new Point(x + 4, y - 2), new Point(x + 12, y - 2), new Point(x + 8, y + 2) });
        }
    }

    public class LabelControl : Label
    {
        private LabelAutoSizeMode autoSizeMode;

        public LabelControl()
        {
            AutoSize = true;
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) =>
            {
                Appearance.ApplyTo(this);
                if (Appearance.Options.UseTextOptions) TextAlign = Appearance.TextOptions.ToContentAlignment();
            };
        }

        public AppearanceObject Appearance { get; private set; }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set { autoSizeMode = value; AutoSize = value != LabelAutoSizeMode.None; }
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle;

        public PanelControl() { base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
