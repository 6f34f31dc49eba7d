using System;
using System.ComponentModel;
using System.Windows.Forms;

public sealed class HtmlViewerForm : BaseForm
{
    private IContainer components;
    private System.Windows.Forms.WebBrowser webBrowser1;
    private string recordId = string.Empty;

    public HtmlViewerForm()
    {
        InitializeComponent();
    }

    public HtmlViewerForm(string recordId)
    {
        InitializeComponent();
        this.recordId = recordId;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.webBrowser1 = new System.Windows.Forms.WebBrowser();
        this.SuspendLayout();
        // 
        // webBrowser1
        // 
        this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.webBrowser1.Location = new System.Drawing.Point(0, 0);
        this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
        this.webBrowser1.Name = CallerInspector.amt(-1676016669);
        this.webBrowser1.Size = new System.Drawing.Size(942, 575);
        this.webBrowser1.TabIndex = 0;
        // 
        // HtmlViewerForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(942, 575);
        this.Controls.Add(this.webBrowser1);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = CallerInspector.amt(-1676016654);
        this.Text = CallerInspector.amt(-1676016677);
        this.Load += new System.EventHandler(this.HtmlViewerForm_Load);
        this.ResumeLayout(false);

    }

    private void HtmlViewerForm_Load(object sender, EventArgs e)
    {
        LoginResponse response = TradingApi.GetRecordHtml(recordId);
        if (response.Status == ResultCode.Success)
        {
            webBrowser1.DocumentText = response.Fields[0].ToString();
        }
        else
        {
            BaseForm.ShowResponseError(response);
        }
    }
}
