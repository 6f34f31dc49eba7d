/*
 * Takes one value, has the user confirm it, sends it trimmed to TradingApi.LoadItem and reports
 * the result in message boxes. The form stays open after every outcome; only the Cancel button
 * closes it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

public sealed class SingleValueForm : BaseForm
{
    private System.ComponentModel.IContainer components;
    private SimpleButton okButton;
    private SimpleButton cancelButton;
    private LabelControl newPwdLb;
    private TextEdit newPwd2Text;
    public SingleValueForm()
	{
		InitializeComponent();
	}
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows 窗体设计器生成的代码

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器 
    /// 修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.okButton = new DevExpress.XtraEditors.SimpleButton();
        this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
        this.newPwdLb = new DevExpress.XtraEditors.LabelControl();
        this.newPwd2Text = new DevExpress.XtraEditors.TextEdit();
        ((System.ComponentModel.ISupportInitialize)(this.newPwd2Text.Properties)).BeginInit();
        this.SuspendLayout();
        // 
        // okButton
        // 
        this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.okButton.Location = new System.Drawing.Point(110, 63);
        this.okButton.Name = "okButton";
        this.okButton.Size = new System.Drawing.Size(75, 23);
        this.okButton.TabIndex = 1;
        this.okButton.Text = "确定(&O)";
        this.okButton.Click += new System.EventHandler(this.okButton_Click);
        // 
        // cancelButton
        // 
        this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.cancelButton.Location = new System.Drawing.Point(191, 63);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new System.Drawing.Size(75, 23);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = "取消(&C)";
        this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
        // 
        // newPwdLb
        // 
        this.newPwdLb.Appearance.Options.UseTextOptions = true;
        this.newPwdLb.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.newPwdLb.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.newPwdLb.Location = new System.Drawing.Point(14, 12);
        this.newPwdLb.Name = "newPwdLb";
        this.newPwdLb.Size = new System.Drawing.Size(133, 20);
        this.newPwdLb.TabIndex = 83;
        this.newPwdLb.Text = "新密码：";
        // 
        // newPwd2Text
        // 
        this.newPwd2Text.Location = new System.Drawing.Point(153, 12);
        this.newPwd2Text.Name = "newPwd2Text";
        this.newPwd2Text.Size = new System.Drawing.Size(212, 20);
        this.newPwd2Text.TabIndex = 0;
        // 
        // SingleValueForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(377, 98);
        this.Controls.Add(this.newPwdLb);
        this.Controls.Add(this.newPwd2Text);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.SetBottomPanel(true);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "UserPasswordModifyForm";
        this.Text = "修改操作员密码";
        this.Load += new System.EventHandler(this.SingleValueForm_Load);
        ((System.ComponentModel.ISupportInitialize)(this.newPwd2Text.Properties)).EndInit();
        this.ResumeLayout(false);

	}
	#endregion

    private void okButton_Click(object sender, EventArgs e)
    {
        // EditValue is null when nothing was entered, and a value of only spaces is rejected here
        // too, before any confirmation.
        if (newPwd2Text.EditValue == null || newPwd2Text.EditValue.ToString().Trim() == string.Empty)
        {
            XtraMessageBox.Show(this, "密码不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            newPwd2Text.Focus();
            return;
        }

        // Choosing Cancel or closing the confirmation box stops here without sending anything.
        DialogResult boxResult = XtraMessageBox.Show(this, "确定要修改登录密码？设置的新密码为："
            + newPwd2Text.EditValue.ToString(), "询问", MessageBoxButtons.OKCancel);

        if (boxResult != DialogResult.OK)
        {
            return;
        }

        // The sent value is trimmed, like the check above, while the messages use the untrimmed
        // value.
        LoginResponse response = TradingApi.LoadItem(newPwd2Text.Text.Trim());
        if (response.Status == ResultCode.Success)
        {
            // When the call succeeds, the first field is parsed as an integer code: 1 selects the
            // permission message, and any other value, such as 0, selects the not-found message.
            int errcode = int.Parse(response.Fields[0].ToString());
            if (errcode == 1)
            {
                XtraMessageBox.Show("你没有权限修改账户"
                    + newPwd2Text.EditValue.ToString(), "错误");
            }
            else
            {
                XtraMessageBox.Show("没有找到账户" + newPwd2Text.EditValue.ToString(), "错误");
            }
            return;
        }

        // A failed status skips the code check and is reported through the shared response error
        // display.
        ShowResponseError(response);
        return;
    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void SingleValueForm_Load(object sender, EventArgs e)
    {
        AppInfo.SelectAll(this.newPwd2Text, false);
    }
}
