// Stand-in for DevExpress.XtraBars Bar and its links (LinkPersistInfo, LinksPersistInfo, ItemLinks):
// a bar is shown as one ToolStrip (MenuStrip, ToolStrip or StatusStrip) by its BarManager; links
// added at any time are shown at once.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Top, Bottom }
    public enum BarCanDockStyle { All, Bottom }
    [Flags] public enum BarLinkUserDefines { None = 0, PaintStyle = 1 }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle) : this(item)
        {
            UserDefine = userDefine;
            PaintStyle = paintStyle;
        }

        public BarItem Item { get; private set; }
        public bool BeginGroup { get; private set; }
        internal BarLinkUserDefines UserDefine { get; private set; }
        internal BarItemPaintStyle PaintStyle { get; private set; }
    }

    // The links of a bar, sub menu or popup menu; every change is passed to the owner.
    public class LinksInfo : Collection<LinkPersistInfo>
    {
        private readonly Action changed;

        internal LinksInfo(Action changed) { this.changed = changed; }

        public void AddRange(LinkPersistInfo[] links)
        {
            foreach (LinkPersistInfo link in links) Items.Add(link);
            changed();
        }

        protected override void InsertItem(int index, LinkPersistInfo item) { base.InsertItem(index, item); changed(); }
        protected override void SetItem(int index, LinkPersistInfo item) { base.SetItem(index, item); changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); changed(); }
        protected override void ClearItems() { base.ClearItems(); changed(); }
    }

    public class BarItemLinkCollection
    {
        private readonly LinksInfo links;

        internal BarItemLinkCollection(LinksInfo links) { this.links = links; }

        public void Add(BarItem item, bool beginGroup) { links.Add(new LinkPersistInfo(item, beginGroup)); }
    }

    public class OptionsBar
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        private ToolStrip strip;
        private StripKind kind;

        public Bar()
        {
            LinksPersistInfo = new LinksInfo(Relink);
            ItemLinks = new BarItemLinkCollection(LinksPersistInfo);
            OptionsBar = new OptionsBar();
        }

        public string BarName { get; set; }
        public string Text { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public int DockRow { get; set; }
        public int DockCol { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public Point FloatLocation { get; set; }
        public OptionsBar OptionsBar { get; private set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public BarItemLinkCollection ItemLinks { get; private set; }

        internal ToolStrip CreateStrip(StripKind stripKind, DockStyle dock)
        {
            kind = stripKind;
            strip = kind == StripKind.Menu ? new MenuStrip() : kind == StripKind.Status ? new StatusStrip() : new ToolStrip();
            strip.Text = Text;
            strip.Dock = dock;
            if (kind == StripKind.Status)
            {
                // One row: Mono's table layout would size the strip to the sum of its items' heights.
                // A label's height (24 with Mono's font), so that what a form places over the bar
                // (its designer laid out for a bar that height) sits in the middle of it.
                strip.AutoSize = false;
                strip.Height = strip.Font.Height + 6;
            }
            Relink();
            return strip;
        }

        private void Relink()
        {
            if (strip != null) BarItem.Fill(strip.Items, LinksPersistInfo, kind);
        }
    }
}
