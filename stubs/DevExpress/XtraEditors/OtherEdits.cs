// Stand-in for DevExpress.XtraEditors.CheckEdit, DateEdit, PictureEdit and ProgressBarControl: each
// hosts the matching WinForms control (CheckBox, DateTimePicker, PictureBox, ProgressBar) and keeps
// its EditValue in it.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox box = new CheckBox();

        public CheckEdit()
        {
            box.CheckedChanged += (s, e) => { if (!Updating) ChangeValue(box.Checked, false); };
            Host(box);
            Size = new Size(75, 19);
            EditValue = false;
            OnPropertiesChanged();
        }

        protected override RepositoryItem CreateProperties() { return new RepositoryItemCheckEdit(); }

        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }

        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get { return EditValue is bool && (bool)EditValue; }
            set { EditValue = value; }
        }

        public override string Text
        {
            get { return Properties.Caption; }
            set { Properties.Caption = value; }
        }

        protected override void ShowValue()
        {
            Updating = true;
            box.Checked = Checked;
            Updating = false;
        }

        protected override void OnEditValueChanged(EventArgs e)
        {
            base.OnEditValueChanged(e);
            CheckedChanged?.Invoke(this, e);
        }

        protected override void OnPropertiesChanged()
        {
            RepositoryItemCheckEdit p = Properties;
            box.Text = p.Caption;
            box.AutoCheck = !p.ReadOnly;
            p.Appearance.ApplyTo(box);
        }
    }

    // EditValue is a DateTime, or null when the picker's box is unchecked.
    public class DateEdit : BaseEdit
    {
        private readonly DateTimePicker picker = new DateTimePicker();

        public DateEdit()
        {
            picker.ShowCheckBox = true;
            picker.Checked = false;
            picker.ValueChanged += (s, e) => { if (!Updating) ChangeValue(picker.Checked ? (object)picker.Value : null, false); };
            Host(picker);
            Size = new Size(100, 20);
            OnPropertiesChanged();
        }

        protected override RepositoryItem CreateProperties() { return new RepositoryItemDateEdit(); }

        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }

        protected override void ShowValue()
        {
            Updating = true;
            if (EditValue is DateTime)
            {
                DateTime d = (DateTime)EditValue;
                picker.Value = d < picker.MinDate ? picker.MinDate : d > picker.MaxDate ? picker.MaxDate : d;
                picker.Checked = true;
            }
            else
            {
                picker.Checked = false;
            }
            Updating = false;
        }

        protected override void OnPropertiesChanged() { picker.Enabled = !Properties.ReadOnly; }
    }

    // EditValue is the Image shown.
    public class PictureEdit : BaseEdit
    {
        private readonly PictureBox box = new PictureBox();

        public PictureEdit()
        {
            box.SizeMode = PictureBoxSizeMode.Zoom;
            box.BorderStyle = BorderStyle.FixedSingle;
            Host(box);
            Size = new Size(100, 96);
        }

        protected override RepositoryItem CreateProperties() { return new RepositoryItemPictureEdit(); }

        public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }

        public Image Image
        {
            get { return EditValue as Image; }
            set { EditValue = value; }
        }

        protected override void ShowValue() { box.Image = Image; }
    }

    // EditValue is the position, 0 to 100.
    public class ProgressBarControl : BaseEdit
    {
        private readonly ProgressBar bar = new ProgressBar();

        public ProgressBarControl()
        {
            Host(bar);
            Size = new Size(100, 18);
        }

        protected override RepositoryItem CreateProperties() { return new RepositoryItemProgressBar(); }

        public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }

        protected override void ShowValue()
        {
            int value = EditValue == null ? 0 : Convert.ToInt32(EditValue);
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value));
        }
    }
}
