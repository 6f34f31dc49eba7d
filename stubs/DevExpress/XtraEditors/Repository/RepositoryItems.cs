// Stand-in for the DevExpress.XtraEditors.Repository settings classes behind each editor's
// Properties. Settings that change the editor call OnChanged; the rest are stored only.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        private char passwordChar;
        private int maxLength;
        private CharacterCasing characterCasing;

        public char PasswordChar { get { return passwordChar; } set { Set(ref passwordChar, value); } }
        public int MaxLength { get { return maxLength; } set { Set(ref maxLength, value); } }
        public CharacterCasing CharacterCasing { get { return characterCasing; } set { Set(ref characterCasing, value); } }
        public MaskProperties Mask { get; } = new MaskProperties();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public string NullValuePrompt { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit { }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles textEditStyle;

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { Set(ref textEditStyle, value); } }
    }

    public class RepositoryItemLookUpEditBase : RepositoryItemButtonEdit
    {
        private object dataSource;
        private string displayMember = "";
        private string valueMember = "";
        private string nullText = "[EditValue is null]";

        public object DataSource { get { return dataSource; } set { Set(ref dataSource, value); } }
        public string DisplayMember { get { return displayMember; } set { Set(ref displayMember, value); } }
        public string ValueMember { get { return valueMember; } set { Set(ref valueMember, value); } }
        public string NullText { get { return nullText; } set { Set(ref nullText, value); } }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox() { Items = new ComboBoxItemCollection(OnChanged); }

        public ComboBoxItemCollection Items { get; private set; }
    }

    public class RepositoryItemImageComboBox : RepositoryItemButtonEdit
    {
        public ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public ImageList SmallImages { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = "Check";

        public string Caption { get { return caption; } set { Set(ref caption, value); } }
        public bool AutoWidth { get; set; }
        public bool UseParentBackground { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public string DisplayValueChecked { get; set; }
        public string DisplayValueGrayed { get; set; }
        public string DisplayValueUnchecked { get; set; }
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit { }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemTimeEdit VistaTimeProperties { get; } = new RepositoryItemTimeEdit();
    }

    public class RepositoryItemPictureEdit : RepositoryItem { }

    public class RepositoryItemProgressBar : RepositoryItem { }

    // The items of a combo box; each change refreshes the editor's list.
    public class ComboBoxItemCollection : Collection<object>
    {
        private readonly Action changed;
        private bool adding;

        internal ComboBoxItemCollection(Action changed) { this.changed = changed; }

        public void AddRange(ICollection items)
        {
            adding = true;
            foreach (object item in items) Add(item);
            adding = false;
            changed();
        }

        protected override void InsertItem(int index, object item) { base.InsertItem(index, item); if (!adding) changed(); }
        protected override void SetItem(int index, object item) { base.SetItem(index, item); changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); changed(); }
        protected override void ClearItems() { base.ClearItems(); changed(); }
    }
}
