using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using WelreTro.Utils;

public sealed class ActivationCodeForm : BaseForm
{
    private IContainer components;
    private SimpleButton simpleButton1;
    private SimpleButton simpleButton2;
    private TextEdit textBox1;
    private LabelControl MyLabel;
    private string mSSETK = string.Empty;

    public ActivationCodeForm()
    {
        InitializeComponent();
    }

    public ActivationCodeForm(string pSSETK)
    {
        InitializeComponent();
        mSSETK = pSSETK;
    }

    private void OnAcceptButtonClick(object sender, EventArgs e)
    {
        if (XtraMessageBox.Show(this, LocalizeHelper.GetText(CallerInspector.amt(-1676008823), CallerInspector.amt(-1676009132)), LocalizeHelper.GetText(CallerInspector.amt(-1676009203), CallerInspector.amt(-1676009198)),
            MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
        {
            if (string.IsNullOrEmpty(textBox1.Text))
            {
                textBox1.Focus();
                BaseForm.ShowLocalizedMessage(CallerInspector.amt(-1676008992), CallerInspector.amt(-1676009053));
                return;
            }

            LoginResponse lRDProMessage = TradingApi.GetByCode(textBox1.Text);
            if (lRDProMessage.Status == 0)
            {
                XtraMessageBox.Show(this, LocalizeHelper.GetText(CallerInspector.amt(-1676009086), CallerInspector.amt(-1676009221)), LocalizeHelper.GetText(CallerInspector.amt(-1676009329), CallerInspector.amt(-1676009313)));
                Close();
            }
            else
            {
                BaseForm.ShowResponseError(lRDProMessage);
            }
        }
    }

    private void OnCancelButtonClick(object sender, EventArgs e)
    {
        if (XtraMessageBox.Show(this, LocalizeHelper.GetText(CallerInspector.amt(-1676007570), CallerInspector.amt(-1676007659)), LocalizeHelper.GetText(CallerInspector.amt(-1676009203), CallerInspector.amt(-1676009198)),
            MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
        {
            Close();
        }
    }

    private void ActivationCodeForm_Load(object sender, EventArgs e)
    {
        textBox1.Focus();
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
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ActivationCodeForm));
        simpleButton1 = new SimpleButton();
        simpleButton2 = new SimpleButton();
        textBox1 = new TextEdit();
        MyLabel = new LabelControl();
        ((ISupportInitialize)textBox1.Properties).BeginInit();
        base.SuspendLayout();
        resources.ApplyResources(simpleButton1, CallerInspector.amt(-1676008708));
        simpleButton1.Name = CallerInspector.amt(-1676008708);
        simpleButton1.Click += new EventHandler(OnAcceptButtonClick);
        resources.ApplyResources(simpleButton2, CallerInspector.amt(-1676007457));
        simpleButton2.Name = CallerInspector.amt(-1676007457);
        simpleButton2.Click += new EventHandler(OnCancelButtonClick);
        resources.ApplyResources(textBox1, CallerInspector.amt(-1676007505));
        textBox1.Name = CallerInspector.amt(-1676007505);
        MyLabel.Appearance.Options.UseTextOptions = true;
        MyLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
        resources.ApplyResources(MyLabel, CallerInspector.amt(-1676007492));
        MyLabel.Name = CallerInspector.amt(-1676007492);
        resources.ApplyResources(this, CallerInspector.amt(-1676008747));
        base.AutoScaleMode = AutoScaleMode.Font;
        base.Controls.Add(textBox1);
        base.Controls.Add(MyLabel);
        base.Controls.Add(simpleButton2);
        base.Controls.Add(simpleButton1);
        this.SetBottomPanel(true);
        base.FormBorderStyle = FormBorderStyle.FixedSingle;
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = CallerInspector.amt(-1676007552);
        this.Load += new EventHandler(ActivationCodeForm_Load);
        ((ISupportInitialize)textBox1.Properties).EndInit();
        base.ResumeLayout(false);
        base.PerformLayout();
    }
}
