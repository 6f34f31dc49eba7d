// Stand-in for DevExpress.XtraBars bar items (BarItem, BarButtonItem, BarSubItem, BarStaticItem,
// BarCheckItem) and ItemClick: each place an item is linked gets its own ToolStripItem, and the
// item keeps them all showing one Caption/Enabled/Glyph/Appearance state.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarItemPaintStyle { Standard, CaptionGlyph }
    public enum BarItemLinkAlignment { Default, Right }
    public enum BarStaticItemSize { Content, None, Spring }

    internal enum StripKind { Menu, Tool, Status }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : System.EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }

    public abstract class BarItem : Component
    {
        private string caption = "";
        private bool enabled = true;
        private Image glyph;
        // The ToolStripItems that show this item, one per link.
        private readonly List<ToolStripItem> views = new List<ToolStripItem>();

        protected BarItem()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => { foreach (ToolStripItem v in views) ApplyAppearance(v); };
        }

        public string Caption
        {
            get { return caption; }
            set { caption = value ?? ""; foreach (ToolStripItem v in views) v.Text = caption; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; foreach (ToolStripItem v in views) v.Enabled = value; }
        }

        public Image Glyph
        {
            get { return glyph; }
            set { glyph = value; foreach (ToolStripItem v in views) v.Image = value; }
        }

        public BarItemPaintStyle PaintStyle { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public int Id { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public string Name { get; set; }
        public object Tag { get; set; }
        public AppearanceObject Appearance { get; private set; }
        public Font Font { get { return Appearance.Font; } }

        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemDoubleClick;

        internal virtual ToolStripItem NewView(StripKind kind)
        {
            if (kind == StripKind.Menu) return new ToolStripMenuItem();
            if (kind == StripKind.Tool) return new ToolStripButton();
            return new ToolStripStatusLabel();
        }

        internal ToolStripItem CreateView(StripKind kind, LinkPersistInfo link)
        {
            ToolStripItem v = NewView(kind);
            v.Tag = this;
            v.Text = caption;
            v.Enabled = enabled;
            v.Image = glyph;
            BarItemPaintStyle style = (link.UserDefine & BarLinkUserDefines.PaintStyle) != 0 ? link.PaintStyle : PaintStyle;
            // In a tool bar a Standard item with a glyph shows only the glyph, as DevExpress does.
            if (kind == StripKind.Tool && style == BarItemPaintStyle.Standard && glyph != null)
                v.DisplayStyle = ToolStripItemDisplayStyle.Image;
            if (v.DisplayStyle == ToolStripItemDisplayStyle.Image) v.ToolTipText = caption;
            if (Alignment == BarItemLinkAlignment.Right) v.Alignment = ToolStripItemAlignment.Right;
            ApplyAppearance(v);
            v.Click += (s, e) => ItemClick?.Invoke(this, new ItemClickEventArgs(this));
            if (kind != StripKind.Menu)
            {
                v.DoubleClickEnabled = true;
                v.DoubleClick += (s, e) => ItemDoubleClick?.Invoke(this, new ItemClickEventArgs(this));
            }
            views.Add(v);
            return v;
        }

        private void ApplyAppearance(ToolStripItem v)
        {
            if (Appearance.HasFont) v.Font = Appearance.Font;
            if (!Appearance.ForeColor.IsEmpty) v.ForeColor = Appearance.ForeColor;
        }

        // Replaces the ToolStripItems in target by views of the links; beginGroup gives a separator.
        internal static void Fill(ToolStripItemCollection target, LinksInfo links, StripKind kind)
        {
            Release(target);
            foreach (LinkPersistInfo link in links)
            {
                if (link.Item == null) continue;
                if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(link.Item.CreateView(kind, link));
            }
        }

        internal static void Release(ToolStripItemCollection items)
        {
            ToolStripItem[] old = items.Cast<ToolStripItem>().ToArray();
            items.Clear();
            foreach (ToolStripItem v in old)
            {
                BarItem owner = v.Tag as BarItem;
                if (owner != null) owner.views.Remove(v);
                ToolStripDropDownItem dd = v as ToolStripDropDownItem;
                if (dd != null) Release(dd.DropDownItems);
                v.Dispose();
            }
        }

        internal IEnumerable<ToolStripItem> Views { get { return views.ToArray(); } }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarCheckItem : BarItem
    {
    }

    public class BarSubItem : BarItem
    {
        public BarSubItem() { LinksPersistInfo = new LinksInfo(Relink); }

        public LinksInfo LinksPersistInfo { get; private set; }

        internal override ToolStripItem NewView(StripKind kind)
        {
            ToolStripDropDownItem v = kind == StripKind.Menu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            Fill(v.DropDownItems, LinksPersistInfo, StripKind.Menu);
            return v;
        }

        private void Relink()
        {
            foreach (ToolStripItem v in Views)
                Fill(((ToolStripDropDownItem)v).DropDownItems, LinksPersistInfo, StripKind.Menu);
        }
    }

    public class BarStaticItem : BarItem
    {
        public BarStaticItemSize AutoSize { get; set; }
        public int Width { get; set; }
        public StringAlignment TextAlignment { get; set; }

        internal override ToolStripItem NewView(StripKind kind)
        {
            ToolStripItem v = kind == StripKind.Status ? new ToolStripStatusLabel()
                : kind == StripKind.Tool ? (ToolStripItem)new ToolStripLabel() : new ToolStripMenuItem();
            v.TextAlign = TextAlignment == StringAlignment.Near ? ContentAlignment.MiddleLeft
                : TextAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
            if (AutoSize == BarStaticItemSize.None && Width > 0)
            {
                // A fixed width: the caption can change every second without moving the others.
                v.AutoSize = false;
                v.Width = Width;
            }
            ToolStripStatusLabel label = v as ToolStripStatusLabel;
            if (label != null && AutoSize == BarStaticItemSize.Spring) label.Spring = true;
            return v;
        }
    }
}
