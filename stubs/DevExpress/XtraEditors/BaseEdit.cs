// Stand-in for DevExpress.XtraEditors.BaseEdit, TextEdit and MemoEdit: each editor is a Control that
// hosts one WinForms control. EditValue and Text agree; EditValueChanged is raised whenever the value
// changes, whether the user or the code changed it; the Properties settings reach the hosted control.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class BaseEdit : Control
    {
        private readonly RepositoryItem properties;
        private object editValue;

        // True while the editor writes into its hosted control, so that control's events are not
        // taken for user input.
        protected bool Updating;

        public BaseEdit()
        {
            properties = CreateProperties();
            properties.OwnerEdit = this;
            properties.Changed += (s, e) => OnPropertiesChanged();
            SetStyle(ControlStyles.Selectable, false);
        }

        protected virtual RepositoryItem CreateProperties() { return new RepositoryItem(); }

        public RepositoryItem Properties { get { return properties; } }

        public object MenuManager { get; set; }

        public bool EnterMoveNextControl { get; set; }

        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return editValue; }
            set { ChangeValue(value, true); }
        }

        // Sets the value; shows it in the hosted control unless it came from there; raises the events
        // when it differs from the old one.
        protected void ChangeValue(object value, bool show)
        {
            bool changed = !Equals(editValue, value);
            editValue = value;
            if (show) ShowValue();
            if (changed) OnEditValueChanged(EventArgs.Empty);
        }

        protected virtual void ShowValue() { }

        protected virtual void OnPropertiesChanged() { }

        protected virtual void OnEditValueChanged(EventArgs e) { EditValueChanged?.Invoke(this, e); }

        // Puts the WinForms control that does the work inside the editor.
        protected void Host(Control inner)
        {
            inner.Dock = DockStyle.Fill;
            inner.Click += (s, e) => OnClick(e);
            inner.KeyDown += (s, e) =>
            {
                if (EnterMoveNextControl && e.KeyCode == Keys.Enter && Parent != null)
                {
                    Parent.SelectNextControl(this, true, true, true, true);
                    e.SuppressKeyPress = true;
                }
            };
            Controls.Add(inner);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (Controls.Count > 0) Controls[0].Focus();
        }

        protected override void OnTabStopChanged(EventArgs e)
        {
            base.OnTabStopChanged(e);
            foreach (Control c in Controls) c.TabStop = TabStop;
        }
    }

    public class TextEdit : BaseEdit
    {
        private readonly TextBox box = new TextBox();

        public TextEdit()
        {
            box.TextChanged += (s, e) => { if (!Updating) ChangeValue(box.Text, false); };
            Host(box);
            Size = new Size(100, 20);
            OnPropertiesChanged();
        }

        protected override RepositoryItem CreateProperties() { return new RepositoryItemTextEdit(); }

        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }

        protected TextBox Box { get { return box; } }

        public void SelectAll() { box.SelectAll(); }

        public override string Text
        {
            get { return box.Text; }
            set { EditValue = value; }
        }

        protected override void ShowValue()
        {
            Updating = true;
            box.Text = EditValue == null ? "" : Convert.ToString(EditValue);
            Updating = false;
        }

        protected override void OnPropertiesChanged()
        {
            RepositoryItemTextEdit p = Properties;
            box.ReadOnly = p.ReadOnly;
            box.PasswordChar = p.PasswordChar;
            box.MaxLength = p.MaxLength > 0 ? p.MaxLength : 32767;
            box.CharacterCasing = p.CharacterCasing;
            p.Appearance.ApplyTo(box);
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Box.Multiline = true;
            Box.AcceptsReturn = true;
            Box.ScrollBars = ScrollBars.Vertical;
            // Mono makes a text box's window with the size last set on the box itself, not the docked one.
            SizeChanged += (s, e) => Box.Size = ClientSize;
        }

        protected override RepositoryItem CreateProperties() { return new RepositoryItemMemoEdit(); }

        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
    }
}
