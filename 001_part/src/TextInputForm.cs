using System.Windows.Forms;

public sealed class TextInputForm : BaseForm
{
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraEditors.SimpleButton simpleButton1;
    private DevExpress.XtraEditors.SimpleButton simpleButton2;
    private DevExpress.XtraEditors.TextEdit textBox1;
    private DevExpress.XtraEditors.LabelControl myLabel;

    public TextInputForm()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextInputForm));
        this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
        this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
        this.textBox1 = new DevExpress.XtraEditors.TextEdit();
        this.myLabel = new DevExpress.XtraEditors.LabelControl();
        ((System.ComponentModel.ISupportInitialize)(this.textBox1.Properties)).BeginInit();
        base.SuspendLayout();
        this.simpleButton1.AccessibleDescription = null;
        this.simpleButton1.AccessibleName = null;
        resources.ApplyResources(this.simpleButton1, CallerInspector.amt(-1676007457));
        this.simpleButton1.BackgroundImage = null;
        this.simpleButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.simpleButton1.Name = CallerInspector.amt(-1676007457);
        this.simpleButton2.AccessibleDescription = null;
        this.simpleButton2.AccessibleName = null;
        resources.ApplyResources(this.simpleButton2, CallerInspector.amt(-1676008708));
        this.simpleButton2.BackgroundImage = null;
        this.simpleButton2.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.simpleButton2.Name = CallerInspector.amt(-1676008708);
        resources.ApplyResources(this.textBox1, CallerInspector.amt(-1675990528));
        this.textBox1.BackgroundImage = null;
        this.textBox1.EditValue = null;
        this.textBox1.Name = CallerInspector.amt(-1675990528);
        this.textBox1.Properties.AccessibleDescription = null;
        this.textBox1.Properties.AccessibleName = null;
        this.textBox1.Properties.AutoHeight = (bool)resources.GetObject(CallerInspector.amt(-1675990509));
        this.textBox1.Properties.Mask.AutoComplete = (DevExpress.XtraEditors.Mask.AutoCompleteType)resources.GetObject(CallerInspector.amt(-1675990328));
        this.textBox1.Properties.Mask.BeepOnError = (bool)resources.GetObject(CallerInspector.amt(-1675990362));
        this.textBox1.Properties.Mask.EditMask = resources.GetString(CallerInspector.amt(-1675990379));
        this.textBox1.Properties.Mask.IgnoreMaskBlank = (bool)resources.GetObject(CallerInspector.amt(-1675990705));
        this.textBox1.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject(CallerInspector.amt(-1675990722));
        this.textBox1.Properties.Mask.PlaceHolder = (char)resources.GetObject(CallerInspector.amt(-1675990552));
        this.textBox1.Properties.Mask.SaveLiteral = (bool)resources.GetObject(CallerInspector.amt(-1675990585));
        this.textBox1.Properties.Mask.ShowPlaceHolders = (bool)resources.GetObject(CallerInspector.amt(-1675990606));
        this.textBox1.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject(CallerInspector.amt(-1675990940));
        this.textBox1.Properties.NullValuePrompt = resources.GetString(CallerInspector.amt(-1675990996));
        this.textBox1.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject(CallerInspector.amt(-1675991016));
        this.myLabel.AccessibleDescription = null;
        this.myLabel.AccessibleName = null;
        resources.ApplyResources(this.myLabel, CallerInspector.amt(-1675990841));
        this.myLabel.Appearance.Options.UseTextOptions = true;
        this.myLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        this.myLabel.Name = CallerInspector.amt(-1675990841);
        base.AcceptButton = this.simpleButton2;
        this.AccessibleDescription = null;
        this.AccessibleName = null;
        resources.ApplyResources(this, CallerInspector.amt(-1676008747));
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.CancelButton = this.simpleButton1;
        base.Controls.Add(this.simpleButton1);
        base.Controls.Add(this.simpleButton2);
        base.Controls.Add(this.textBox1);
        base.Controls.Add(this.myLabel);
        this.SetBottomPanel(true);
        base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = CallerInspector.amt(-1675990830);
        ((System.ComponentModel.ISupportInitialize)(this.textBox1.Properties)).EndInit();
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    public static string ShowInputDialog(string pSSETK)
    {
        TextInputForm queryPassword = new TextInputForm();
        if (!string.IsNullOrEmpty(pSSETK))
        {
            queryPassword.Text = pSSETK;
        }
        if (queryPassword.ShowDialog() == DialogResult.OK)
        {
            return queryPassword.textBox1.Text;
        }
        return null;
    }

    public static string ShowPrompt()
    {
        return ShowInputDialog(null);
    }

}
