// Stand-in for DevExpress.Utils (appearance objects and enums of the DevExpress WinForms controls):
// plain stored settings; the owning control applies Font/ForeColor/BackColor when they change.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum FormatType { None, Numeric, DateTime, Custom }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        private HorzAlignment hAlignment;
        private VertAlignment vAlignment;
        private WordWrap wordWrap;

        internal event EventHandler Changed;

        public HorzAlignment HAlignment
        {
            get { return hAlignment; }
            set { hAlignment = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public VertAlignment VAlignment
        {
            get { return vAlignment; }
            set { vAlignment = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public WordWrap WordWrap
        {
            get { return wordWrap; }
            set { wordWrap = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        // The WinForms alignment for these options.
        internal ContentAlignment ToContentAlignment()
        {
            int col = hAlignment == HorzAlignment.Far ? 2 : hAlignment == HorzAlignment.Center ? 1 : 0;
            int row = vAlignment == VertAlignment.Top ? 0 : vAlignment == VertAlignment.Bottom ? 2 : 1;
            return (ContentAlignment)(1 << (row * 4 + col));
        }
    }

    public class AppearanceObject
    {
        private Font font;
        private Color foreColor = Color.Empty;
        private Color backColor = Color.Empty;
        // Which of the three the code has set (also to empty), so that only those reach a control.
        private bool fontSet, foreColorSet, backColorSet;

        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
            TextOptions.Changed += (s, e) => Changed?.Invoke(this, EventArgs.Empty);
        }

        internal event EventHandler Changed;

        public Font Font
        {
            get { return font ?? Control.DefaultFont; }
            set { font = value; fontSet = true; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; foreColorSet = true; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; backColorSet = true; Changed?.Invoke(this, EventArgs.Empty); }
        }

        internal bool HasFont { get { return font != null; } }

        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }

        // Copies the font and colours the code has set onto a control (empty ones restore its default).
        internal void ApplyTo(Control c)
        {
            if (fontSet) c.Font = font;
            if (foreColorSet) c.ForeColor = foreColor;
            if (backColorSet) c.BackColor = backColor;
        }
    }

    public class FormatInfo
    {
        public string FormatString { get; set; } = "";
        public FormatType FormatType { get; set; }

        internal string Format(object value)
        {
            if (value == null || value == DBNull.Value) return "";
            if (FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString) && value is IFormattable f)
                return f.ToString(FormatString, null);
            return value.ToString();
        }
    }
}
