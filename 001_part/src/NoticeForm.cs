using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;

/// <summary>
/// The notice, shown modally at every start (Program, with its check box) and from Help ▸ Notice
/// (MainForm, without it). The notice's text is not in the sources, so the memo shows its own
/// name. GetCachedMachineKey is this machine's key in the login request (TradingApi.Login).
/// </summary>
public sealed class NoticeForm : BaseForm
{
    private static string cachedMachineKey;
    private MemoEdit noticeMemo;
    private CheckEdit noticeCheck;
    private SimpleButton okButton;

    public NoticeForm()
    {
        InitializeComponent();
    }

    public void SetNoticeVisible(bool visible)
    {
        this.noticeCheck.Visible = visible;
    }

    /// <summary>
    /// An MD5 hash of the machine and user names in hex, computed once: it identifies this
    /// machine and user to the server and opens nothing by itself.
    /// </summary>
    public static string GetCachedMachineKey()
    {
        if (cachedMachineKey == null)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + Environment.UserName));
            StringBuilder key = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                key.Append(hash[i].ToString("X2"));
            }
            cachedMachineKey = key.ToString();
        }
        return cachedMachineKey;
    }

    private void InitializeComponent()
    {
        this.noticeMemo = new MemoEdit();
        this.noticeCheck = new CheckEdit();
        this.okButton = new SimpleButton();
        ((ISupportInitialize)this.noticeMemo.Properties).BeginInit();
        ((ISupportInitialize)this.noticeCheck.Properties).BeginInit();
        base.SuspendLayout();
        this.noticeMemo.Location = new Point(12, 12);
        this.noticeMemo.Name = "noticeMemo";
        this.noticeMemo.Properties.ReadOnly = true;
        this.noticeMemo.Size = new Size(456, 220);
        this.noticeMemo.TabIndex = 0;
        this.noticeMemo.EditValue = this.noticeMemo.Name;
        this.noticeCheck.Location = new Point(12, 242);
        this.noticeCheck.Name = "noticeCheck";
        this.noticeCheck.Properties.Caption = this.noticeCheck.Name;
        this.noticeCheck.Size = new Size(300, 20);
        this.noticeCheck.TabIndex = 1;
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Location = new Point(393, 285);
        this.okButton.Name = "okButton";
        this.okButton.Size = new Size(75, 23);
        this.okButton.TabIndex = 2;
        this.okButton.Text = this.okButton.Name;
        base.AcceptButton = this.okButton;
        base.ClientSize = new Size(480, 320);
        base.Controls.Add(this.noticeMemo);
        base.Controls.Add(this.noticeCheck);
        base.Controls.Add(this.okButton);
        base.FormBorderStyle = FormBorderStyle.FixedSingle;
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = "NoticeForm";
        this.Text = base.Name;
        ((ISupportInitialize)this.noticeMemo.Properties).EndInit();
        ((ISupportInitialize)this.noticeCheck.Properties).EndInit();
        base.ResumeLayout(false);
    }
}
