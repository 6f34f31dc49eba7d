// Stand-in for DevExpress.XtraEditors.ComboBoxEdit and LookUpEdit (and their common base
// PopupBaseEdit): a WinForms ComboBox whose list holds (value, text) pairs. EditValue is the chosen
// value; a value not in the list is kept and shown as text (NullText for a lookup with no value).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public abstract class PopupBaseEdit : BaseEdit
    {
        private readonly ComboBox box = new ComboBox();
        private readonly List<object> values = new List<object>();

        protected PopupBaseEdit()
        {
            box.DropDownStyle = ComboBoxStyle.DropDown;
            box.SelectedIndexChanged += (s, e) =>
            {
                if (!Updating && box.SelectedIndex >= 0) ChangeValue(values[box.SelectedIndex], false);
            };
            box.TextChanged += (s, e) =>
            {
                if (!Updating && !ListOnly && box.SelectedIndex < 0) ChangeValue(box.Text, false);
            };
            // A list-only editor takes no typing.
            box.KeyPress += (s, e) => { if (ListOnly) e.Handled = true; };
            box.KeyDown += (s, e) => { if (ListOnly && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)) e.SuppressKeyPress = true; };
            Host(box);
            Size = new Size(100, 20);
        }

        protected virtual bool ListOnly { get { return true; } }

        // The text shown for a value that is not in the list.
        protected virtual string TextOfMissing(object value)
        {
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }

        public override string Text
        {
            get { return box.Text; }
            set { EditValue = value; }
        }

        protected int IndexOfValue(object value)
        {
            if (value == null || value == DBNull.Value) return -1;
            for (int i = 0; i < values.Count; i++)
            {
                if (DataMember.Same(values[i], value)) return i;
            }
            return -1;
        }

        // Replaces the list with these values and texts and shows the current value again.
        protected void SetItems(List<object> newValues, List<string> texts)
        {
            Updating = true;
            box.BeginUpdate();
            box.Items.Clear();
            values.Clear();
            values.AddRange(newValues);
            foreach (string text in texts) box.Items.Add(text);
            box.EndUpdate();
            Updating = false;
            ShowValue();
        }

        protected override void ShowValue()
        {
            Updating = true;
            int index = IndexOfValue(EditValue);
            box.SelectedIndex = index;
            if (index < 0) box.Text = TextOfMissing(EditValue);
            Updating = false;
        }

        protected override void OnPropertiesChanged()
        {
            box.Enabled = !Properties.ReadOnly;
            Properties.Appearance.ApplyTo(box);
        }
    }

    public class ComboBoxEdit : PopupBaseEdit
    {
        public ComboBoxEdit() { OnPropertiesChanged(); }

        protected override RepositoryItem CreateProperties() { return new RepositoryItemComboBox(); }

        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }

        public event EventHandler SelectedValueChanged;

        protected override bool ListOnly { get { return Properties.TextEditStyle != TextEditStyles.Standard; } }

        public int SelectedIndex
        {
            get { return Properties.Items.IndexOf(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
        }

        protected override void OnEditValueChanged(EventArgs e)
        {
            base.OnEditValueChanged(e);
            SelectedValueChanged?.Invoke(this, e);
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            List<object> items = new List<object>(Properties.Items);
            SetItems(items, items.ConvertAll(i => i == null ? "" : i.ToString()));
        }
    }

    public class LookUpEdit : PopupBaseEdit
    {
        private List<object> rows = new List<object>();

        public LookUpEdit() { OnPropertiesChanged(); }

        protected override RepositoryItem CreateProperties() { return new RepositoryItemLookUpEdit(); }

        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }

        protected override string TextOfMissing(object value)
        {
            return value == null || value == DBNull.Value ? Properties.NullText : value.ToString();
        }

        // The row (a DataRowView for a DataTable source, else the list item) whose value is EditValue.
        public object GetSelectedDataRow()
        {
            int index = IndexOfValue(EditValue);
            return index >= 0 ? rows[index] : null;
        }

        protected override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            RepositoryItemLookUpEdit p = Properties;
            rows = DataMember.Rows(p.DataSource);
            List<object> values = rows.ConvertAll(r => DataMember.Get(r, p.ValueMember));
            List<string> texts = rows.ConvertAll(r => Convert.ToString(DataMember.Get(r, p.DisplayMember)));
            SetItems(values, texts);
        }
    }
}
