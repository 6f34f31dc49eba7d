/*
 * Collects the current password and a new one typed twice, and only asks TradingApi.ChangePassword
 * to apply the change once the two new entries match. The OK handler does all the work, and the
 * form closes itself only when the server's code reports success, so any failure leaves the typed
 * values in place for another try.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using WelreTro;

public sealed class ChangePasswordForm : BaseForm
{
    private System.ComponentModel.IContainer components;
    private CustomTextEdit newPwd2;
    private CustomTextEdit newPwd;
    private LabelControl userIDLb;
    private LabelControl newPwd2Lb;
    private LabelControl newPwdLb;
    private SimpleButton cancelButton;
    private SimpleButton okButton;
    private CustomTextEdit orginPwd;

	public ChangePasswordForm()
	{
		InitializeComponent();
	}

    private void okButton_Click(object sender, EventArgs e)
    {
        // All three inputs are trimmed, so outer spaces never reach the server and an all-space
        // entry becomes empty.
        string oldPassword = this.orginPwd.Text.Trim();
        string newPassword = this.newPwd.Text.Trim();
        string confirmPassword = this.newPwd2.Text.Trim();

        SettingsStore.GetLicenseKey();
        
        // The comparison is exact and case-sensitive; on a mismatch no request is sent and focus
        // returns to the confirmation box.
        if (newPassword != confirmPassword)
        {
            ShowLocalizedMessage("输入二次密码不一致。", "错误信息");
            this.newPwd2.Focus();
            return;
        }
        LoginResponse result = TradingApi.ChangePassword(oldPassword, newPassword);

        if (result.Status != ResultCode.Success)
        {
            ShowResponseError(result);
            return;
        }

        // A successful status only means the call went through; the first field holds the outcome,
        // where 1 means changed and any other integer means unchanged.
        int errcode = int.Parse(result.Fields[0].ToString());
        if (errcode == 1)
        {
            ShowMessageWithCaptionOnWindow(this, "您的资金密码已修改成功！", "消息", "错误", "信息");
            this.Close();
            return;
        }
        ShowLocalizedMessage("您的资金密码未修改。", "信息");
        return;
    }

    private void ChangePasswordForm_Load(object sender, EventArgs e)
    {
        AppInfo.SelectAll(this.newPwd);
        AppInfo.SelectAll(this.orginPwd);
        AppInfo.SelectAll(this.newPwd2);
    }

	#region Windows 窗体设计器支持所需的方法
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

	/// <summary>
	/// 设计器支持所需的方法 - 不要使用代码编辑器 
	/// 修改此方法的内容。
	/// </summary>
	private void InitializeComponent()
	{
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePasswordForm));
        this.newPwd2 = new WelreTro.CustomTextEdit();
        this.newPwd = new WelreTro.CustomTextEdit();
        this.newPwd2Lb = new DevExpress.XtraEditors.LabelControl();
        this.newPwdLb = new DevExpress.XtraEditors.LabelControl();
        this.userIDLb = new DevExpress.XtraEditors.LabelControl();
        this.orginPwd = new WelreTro.CustomTextEdit();
        this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
        this.okButton = new DevExpress.XtraEditors.SimpleButton();
        ((System.ComponentModel.ISupportInitialize)(this.newPwd2.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.newPwd.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.orginPwd.Properties)).BeginInit();
        this.SuspendLayout();
        // 
        // newPwd2
        // 
        this.newPwd2.EnterMoveNextControl = true;
        resources.ApplyResources(this.newPwd2, "newPwd2");
        this.newPwd2.Name = "newPwd2";
        this.newPwd2.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
        this.newPwd2.Properties.MaxLength = 30;
        this.newPwd2.Properties.PasswordChar = '*';
        // 
        // newPwd
        // 
        this.newPwd.EnterMoveNextControl = true;
        resources.ApplyResources(this.newPwd, "newPwd");
        this.newPwd.Name = "newPwd";
        this.newPwd.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
        this.newPwd.Properties.MaxLength = 30;
        this.newPwd.Properties.PasswordChar = '*';
        // 
        // newPwd2Lb
        // 
        this.newPwd2Lb.Appearance.Options.UseTextOptions = true;
        this.newPwd2Lb.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.newPwd2Lb, "newPwd2Lb");
        this.newPwd2Lb.Name = "newPwd2Lb";
        // 
        // newPwdLb
        // 
        this.newPwdLb.Appearance.Options.UseTextOptions = true;
        this.newPwdLb.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.newPwdLb, "newPwdLb");
        this.newPwdLb.Name = "newPwdLb";
        // 
        // userIDLb
        // 
        this.userIDLb.Appearance.Options.UseTextOptions = true;
        this.userIDLb.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.userIDLb, "userIDLb");
        this.userIDLb.Name = "userIDLb";
        // 
        // orginPwd
        // 
        this.orginPwd.EnterMoveNextControl = true;
        resources.ApplyResources(this.orginPwd, "orginPwd");
        this.orginPwd.Name = "orginPwd";
        this.orginPwd.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
        this.orginPwd.Properties.MaxLength = 30;
        this.orginPwd.Properties.PasswordChar = '*';
        // 
        // cancelButton
        // 
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.ImageIndex = 9;
        resources.ApplyResources(this.cancelButton, "cancelButton");
        this.cancelButton.Name = "cancelButton";
        // 
        // okButton
        // 
        this.okButton.ImageIndex = 6;
        resources.ApplyResources(this.okButton, "okButton");
        this.okButton.Name = "okButton";
        this.okButton.Click += new System.EventHandler(this.okButton_Click);
        // 
        // ChangePasswordForm
        // 
        this.AcceptButton = this.okButton;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.orginPwd);
        this.Controls.Add(this.userIDLb);
        this.Controls.Add(this.newPwd2Lb);
        this.Controls.Add(this.newPwdLb);
        this.Controls.Add(this.newPwd2);
        this.Controls.Add(this.newPwd);
        this.SetBottomPanel(true);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.LookAndFeel.SkinName = "Caramel";
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "BorrowPasswordModifyForm";
        this.Load += new System.EventHandler(this.ChangePasswordForm_Load);
        ((System.ComponentModel.ISupportInitialize)(this.newPwd2.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.newPwd.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.orginPwd.Properties)).EndInit();
        this.ResumeLayout(false);

	}
	#endregion
}
