/*
 * Shows a modal login dialog, sends the typed account and password to TradingApi.Login, and on
 * acceptance stores the returned license details and login state in SettingsStore. ShowLogin is
 * the entry point and reports whether the dialog closed with OK. OK comes from the OK button or,
 * when the form is first shown in mode NotExistedYet, from an automatic login with the stored
 * account and password. Cancel and the language switch set ShutdownSignal and then exit or restart
 * the whole application.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using DevExpress.XtraEditors;
using WelreTro.Utils;


/// <summary>
/// Form nhập tên tài khoản và mật khẩu, dùng để xác thực người dùng của chương trình.
/// </summary>
internal sealed class LoginForm : BaseForm
{
    #region Members

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.PictureBox picWallpaper;
    private DevExpress.XtraEditors.TextEdit txtAccount;
    private DevExpress.XtraEditors.LabelControl lblAccount;
    private WelreTro.CustomTextEdit txtPassword;
    private DevExpress.XtraEditors.LabelControl lblPassword;
    private DevExpress.XtraEditors.SimpleButton btnOK;
    private DevExpress.XtraEditors.SimpleButton btnCancel;
    private System.Windows.Forms.LinkLabel linkChangePassword;
    private System.Windows.Forms.LinkLabel linkCheckNewVersion;
    private DevExpress.XtraEditors.CheckEdit chkSaveAccount;
    private DevExpress.XtraEditors.LabelControl lblCompany;
    private DevExpress.XtraEditors.SimpleButton btnHelp;
    private System.Windows.Forms.LinkLabel linkHomePage;
    private LabelControl lblResetAccount;
    #endregion Members

    #region Constructor

    /// <summary>
    /// Only builds the controls; stored values are loaded later in the Shown handler.
    /// </summary>
    public LoginForm()
    {
        #region InitializeComponent Events

        InitializeComponent();
        #endregion InitializeComponent Events

    }

    /// <summary>
    /// Opens RegistrationForm modally and disposes it once it closes; nothing on the login form
    /// changes.
    /// </summary>
    private void linkChangePasswordClick(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        RegistrationForm frm = new RegistrationForm();
        frm.ShowDialog();
        frm.Dispose();
    }
    

    private void linkCheckNewVersionClick(object sender, LinkLabelLinkClickedEventArgs e)
    {
        SingleValueForm frm = new SingleValueForm();
        frm.ShowDialog();
        frm.Dispose();
    }
    #endregion Constructor

    #region Methods

    /// <summary>
    /// Returns true with no dialog once DoLogin has set the mode to PermittedThenLogined, so calls
    /// after a successful login skip the form.
    /// </summary>
    public static bool ShowLogin(IWin32Window owner)
    {
        if (SettingsStore.GetCurrentMode() == AppMode.PermittedThenLogined)
            return true;
        // Control continues after this message, so the dialog below still opens in this mode.
        if (SettingsStore.GetCurrentMode() == AppMode.PermittedButAccountLockedWhenLogin)
        {
            BaseForm.ShowMessageSafe("FRM AUTHORIZATION - Lỗi không thể đăng nhập tài khoản. Ứng dụng sẽ dừng hoạt động.");
            
        }
        LoginForm frm = new LoginForm();
        System.Windows.Forms.DialogResult res = frm.ShowDialog(owner);
        frm.Dispose();
        // True only when OK_Click or the Shown handler set DialogResult to OK; the Cancel button
        // yields Cancel.
        return res == System.Windows.Forms.DialogResult.OK;

    }

    private void OK_Click(object sender, EventArgs e)
    {
        // Emptiness is tested on the raw text, so a whitespace-only entry passes and reaches
        // DoLogin trimmed to an empty string.
        if (txtAccount.Text == string.Empty)
        {
            BaseForm.ShowLocalizedMessage(CallerInspector.amt(-1675989155), CallerInspector.amt(-1675989248));
            txtAccount.Focus();
            return;
        }
        if (txtPassword.Text == string.Empty)
        {
            BaseForm.ShowLocalizedMessage(CallerInspector.amt(-1676004106), CallerInspector.amt(-1675989014));
            txtPassword.Focus();
            return;
        }
        String s_UserName = txtAccount.Text.Trim();
        String s_Password = txtPassword.Text.Trim();
        if (DoLogin(s_UserName, s_Password))
        {
            DialogResult = DialogResult.OK;
        }
        else
        {
            // A failed login clears only the password and keeps the account for the next try.
            txtPassword.Text = string.Empty;
            txtPassword.Focus();
        }
    }

    private bool DoLogin(string account, string password)
    {
        LoginResponse result = TradingApi.Login(account, password);

        if (result.Status == ResultCode.Permitted)
        {
            // Fields[0] holds five ';'-separated values: a permit flag, the expiry as yyyyMMdd,
            // user name, license type and retry count; fewer parts, or a non-numeric flag or
            // count, throw.
            string[] loginInfo = result.Fields[0].ToString().Split(new char[] { ';' });

            int permitted = int.Parse(loginInfo[0]);

            // A flag of 0 refuses the login even though the status was Permitted, and nothing is
            // stored.
            if (permitted == 0)
            {
                BaseForm.ShowLocalizedMessage(CallerInspector.amt(-1675989004), CallerInspector.amt(-1675989109));
                return false;
            }
            // The key is taken from the account box, not from the account parameter, so the
            // automatic login stores the text the Shown handler put there.
            SettingsStore.SetLicenseKey(txtAccount.Text);
            SettingsStore.SetExpiryDate(DateTime.ParseExact(loginInfo[1], "yyyyMMdd", null));
            SettingsStore.SetUserName(loginInfo[2]);
            SettingsStore.SetLicenseType(loginInfo[3]);
            SettingsStore.SetRetryCount(int.Parse(loginInfo[4]));
            // This mode makes later ShowLogin calls return true at once.
            SettingsStore.SetCurrentMode(AppMode.PermittedThenLogined);

            // With the box unchecked an empty password is stored, which also prevents the next
            // automatic login.
            if (chkSaveAccount.Checked)
                SettingsStore.SetEncryptedPassword(txtPassword.Text);
            else
                SettingsStore.SetEncryptedPassword(string.Empty);

            SettingsStore.SetAutoSave(chkSaveAccount.Checked);
            return true;
        }

        WelreTro.Utils.Log.Write("FRM AUTHORIZATION - Người dùng & RDPro ko thể nhận diện phản hồi " + result.Message);
        // A failure message without SERVER (any case) is shown and ends the attempt; one
        // containing it blocks the calling thread for three seconds and retries with the same
        // credentials, repeating while the reply still contains SERVER.
        if (result.Message.ToUpper().IndexOf("SERVER") < 0)
        {
            BaseForm.ShowMessageSafe(result.Message);
            return false;
        }
        else
        {
            System.Threading.Thread.Sleep(3000);
            return DoLogin(account, password);
        }
    }
          

    private void SwitchLanguage(object sender, EventArgs e)
    {
        string cap = WelreTro.Utils.LocalizeHelper.GetText("CONFIRM SWITCH LANGUAGE", "HỎI LẠI VỀ ĐỔI NGÔN NGỮ");
        string msg = WelreTro.Utils.LocalizeHelper.GetText("Do you want to switch languare ?", "Bạn có muốn đổi ngôn ngữ hay không ?");
        // On OK the setting is saved, the registry key flushed, shutdown signalled and the
        // application restarted, so the new language applies from startup.
        if (DevExpress.XtraEditors.XtraMessageBox.Show(this, msg, cap, MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
        {
            SettingsStore.SetUseEnglish(WelreTro.Utils.LocalizeHelper.Vietnamese);
            // Mono writes registry values to disk seconds later; the restarted program reads the file.
            Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Program.GetRegistryKey().Substring(Microsoft.Win32.Registry.CurrentUser.Name.Length + 1)).Flush();

            // 07/10/2020: Thoat het de binh thuong nhe
            WelreTro.Utils.ShutdownSignal.Set();
            // end

            System.Windows.Forms.Application.Restart();
        }
    }

    /// <summary>
    /// This is the form's CancelButton, so Escape also runs it; it exits the whole application
    /// rather than only closing the dialog.
    /// </summary>
    private void Cancel_Click(object sender, EventArgs e)
    {
        // 07/10/2020: Thoat het de binh thuong nhe
        WelreTro.Utils.ShutdownSignal.Set();
        // end

        System.Windows.Forms.Application.Exit();
    }


    private void linkHomePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        // The visible link text is what gets handed to the shell to open.
        Process.Start(linkHomePage.Text);
    }
    private void lblResetAccount_Click(object sender, EventArgs e)
    {
        SettingsForm f = new SettingsForm();
        f.ShowDialog();
        f.Dispose();
    }

    /// <summary>
    /// Prefills both boxes and the checkbox from SettingsStore, then focuses the first empty box,
    /// or OK when both are filled.
    /// </summary>
    private void frmAuthorization_Shown(object sender, EventArgs e)
    {
        txtAccount.Text = SettingsStore.GetLicenseKey();
        txtPassword.Text = SettingsStore.GetEncryptedPassword();
        chkSaveAccount.Checked = SettingsStore.GetAutoSave();

        if (txtAccount.Text == string.Empty)
        {
            txtAccount.Focus();
        }
        else if (txtPassword.Text == string.Empty)
        {
            txtPassword.Focus();
        }
        else
        {
            btnOK.Focus();
        }

        // Automatic login runs only in mode NotExistedYet and only when both a stored key and a
        // stored password exist; if it fails, the form stays open with the prefilled values.
        if (SettingsStore.GetCurrentMode() == AppMode.NotExistedYet)
        {
            if (!String.IsNullOrEmpty(SettingsStore.GetEncryptedPassword()) && !String.IsNullOrEmpty(SettingsStore.GetLicenseKey()))
            {
                if (DoLogin(SettingsStore.GetLicenseKey(), SettingsStore.GetEncryptedPassword()))
                {
                    DialogResult = DialogResult.OK;
                }
            }
        }
    }

    #endregion


    /// <summary>
    /// Releases the designer component container, then the base form's resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }


    #region Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
        this.txtAccount = new DevExpress.XtraEditors.TextEdit();
        this.lblAccount = new DevExpress.XtraEditors.LabelControl();
        this.txtPassword = new WelreTro.CustomTextEdit();
        this.lblPassword = new DevExpress.XtraEditors.LabelControl();
        this.linkChangePassword = new System.Windows.Forms.LinkLabel();
        this.linkCheckNewVersion = new System.Windows.Forms.LinkLabel();
        this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
        this.btnOK = new DevExpress.XtraEditors.SimpleButton();
        this.chkSaveAccount = new DevExpress.XtraEditors.CheckEdit();
        this.lblCompany = new DevExpress.XtraEditors.LabelControl();
        this.btnHelp = new DevExpress.XtraEditors.SimpleButton();
        this.picWallpaper = new System.Windows.Forms.PictureBox();
        this.linkHomePage = new System.Windows.Forms.LinkLabel();
        this.lblResetAccount = new DevExpress.XtraEditors.LabelControl();
        ((System.ComponentModel.ISupportInitialize)(this.txtAccount.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.chkSaveAccount.Properties)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.picWallpaper)).BeginInit();
        this.SuspendLayout();
        // 
        // txtAccount
        // 
        resources.ApplyResources(this.txtAccount, "txtAccount");
        this.txtAccount.BackgroundImage = null;
        this.txtAccount.EditValue = null;
        this.txtAccount.Name = "txtAccount";
        this.txtAccount.Properties.AccessibleDescription = null;
        this.txtAccount.Properties.AccessibleName = null;
        this.txtAccount.Properties.AutoHeight = ((bool)(resources.GetObject("txtAccount.Properties.AutoHeight")));
        this.txtAccount.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtAccount.Properties.Mask.AutoComplete")));
        this.txtAccount.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtAccount.Properties.Mask.BeepOnError")));
        this.txtAccount.Properties.Mask.EditMask = null;
        this.txtAccount.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtAccount.Properties.Mask.IgnoreMaskBlank")));
        this.txtAccount.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtAccount.Properties.Mask.MaskType")));
        this.txtAccount.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtAccount.Properties.Mask.PlaceHolder")));
        this.txtAccount.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtAccount.Properties.Mask.SaveLiteral")));
        this.txtAccount.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtAccount.Properties.Mask.ShowPlaceHolders")));
        this.txtAccount.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtAccount.Properties.Mask.UseMaskAsDisplayFormat")));
        this.txtAccount.Properties.NullValuePrompt = null;
        this.txtAccount.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtAccount.Properties.NullValuePromptShowForEmptyValue")));
        // 
        // lblAccount
        // 
        this.lblAccount.AccessibleDescription = null;
        this.lblAccount.AccessibleName = null;
        resources.ApplyResources(this.lblAccount, "lblAccount");
        this.lblAccount.Appearance.Options.UseTextOptions = true;
        this.lblAccount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.lblAccount.Name = "lblAccount";
        // 
        // txtPassword
        // 
        resources.ApplyResources(this.txtPassword, "txtPassword");
        this.txtPassword.BackgroundImage = null;
        this.txtPassword.EditValue = null;
        this.txtPassword.Name = "txtPassword";
        this.txtPassword.Properties.AccessibleDescription = null;
        this.txtPassword.Properties.AccessibleName = null;
        this.txtPassword.Properties.AutoHeight = ((bool)(resources.GetObject("txtPassword.Properties.AutoHeight")));
        this.txtPassword.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtPassword.Properties.Mask.AutoComplete")));
        this.txtPassword.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtPassword.Properties.Mask.BeepOnError")));
        this.txtPassword.Properties.Mask.EditMask = null;
        this.txtPassword.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtPassword.Properties.Mask.IgnoreMaskBlank")));
        this.txtPassword.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtPassword.Properties.Mask.MaskType")));
        this.txtPassword.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtPassword.Properties.Mask.PlaceHolder")));
        this.txtPassword.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtPassword.Properties.Mask.SaveLiteral")));
        this.txtPassword.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtPassword.Properties.Mask.ShowPlaceHolders")));
        this.txtPassword.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtPassword.Properties.Mask.UseMaskAsDisplayFormat")));
        this.txtPassword.Properties.NullValuePrompt = null;
        this.txtPassword.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtPassword.Properties.NullValuePromptShowForEmptyValue")));
        this.txtPassword.Properties.PasswordChar = '*';
        // 
        // lblPassword
        // 
        this.lblPassword.AccessibleDescription = null;
        this.lblPassword.AccessibleName = null;
        resources.ApplyResources(this.lblPassword, "lblPassword");
        this.lblPassword.Appearance.Options.UseTextOptions = true;
        this.lblPassword.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.lblPassword.Name = "lblPassword";
        // 
        // linkChangePassword
        // 
        this.linkChangePassword.AccessibleDescription = null;
        this.linkChangePassword.AccessibleName = null;
        resources.ApplyResources(this.linkChangePassword, "linkChangePassword");
        this.linkChangePassword.Font = null;
        this.linkChangePassword.Name = "linkChangePassword";
        this.linkChangePassword.TabStop = true;
        this.linkChangePassword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkChangePasswordClick);
        // 
        // linkCheckNewVersion
        // 
        this.linkCheckNewVersion.AccessibleDescription = null;
        this.linkCheckNewVersion.AccessibleName = null;
        resources.ApplyResources(this.linkCheckNewVersion, "linkCheckNewVersion");
        this.linkCheckNewVersion.Font = null;
        this.linkCheckNewVersion.Name = "linkCheckNewVersion";
        this.linkCheckNewVersion.TabStop = true;
        this.linkCheckNewVersion.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkCheckNewVersionClick);
        // 
        // btnCancel
        // 
        this.btnCancel.AccessibleDescription = null;
        this.btnCancel.AccessibleName = null;
        resources.ApplyResources(this.btnCancel, "btnCancel");
        this.btnCancel.BackgroundImage = null;
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Click += new System.EventHandler(this.Cancel_Click);
        // 
        // btnOK
        // 
        this.btnOK.AccessibleDescription = null;
        this.btnOK.AccessibleName = null;
        resources.ApplyResources(this.btnOK, "btnOK");
        this.btnOK.BackgroundImage = null;
        this.btnOK.Name = "btnOK";
        this.btnOK.Click += new System.EventHandler(this.OK_Click);
        // 
        // chkSaveAccount
        // 
        resources.ApplyResources(this.chkSaveAccount, "chkSaveAccount");
        this.chkSaveAccount.BackgroundImage = null;
        this.chkSaveAccount.Name = "chkSaveAccount";
        this.chkSaveAccount.Properties.AccessibleDescription = null;
        this.chkSaveAccount.Properties.AccessibleName = null;
        this.chkSaveAccount.Properties.AutoHeight = ((bool)(resources.GetObject("chkSaveAccount.Properties.AutoHeight")));
        this.chkSaveAccount.Properties.Caption = resources.GetString("chkSaveAccount.Properties.Caption");
        this.chkSaveAccount.Properties.DisplayValueChecked = resources.GetString("chkSaveAccount.Properties.DisplayValueChecked");
        this.chkSaveAccount.Properties.DisplayValueGrayed = resources.GetString("chkSaveAccount.Properties.DisplayValueGrayed");
        this.chkSaveAccount.Properties.DisplayValueUnchecked = resources.GetString("chkSaveAccount.Properties.DisplayValueUnchecked");
        // 
        // lblCompany
        // 
        this.lblCompany.AccessibleDescription = null;
        this.lblCompany.AccessibleName = null;
        resources.ApplyResources(this.lblCompany, "lblCompany");
        this.lblCompany.Appearance.Options.UseTextOptions = true;
        this.lblCompany.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.lblCompany.Name = "lblCompany";
        // 
        // btnHelp
        // 
        this.btnHelp.AccessibleDescription = null;
        this.btnHelp.AccessibleName = null;
        resources.ApplyResources(this.btnHelp, "btnHelp");
        this.btnHelp.BackgroundImage = null;
        this.btnHelp.Name = "btnHelp";
        this.btnHelp.Click += new System.EventHandler(this.SwitchLanguage);
        // 
        // picWallpaper
        // 
        this.picWallpaper.AccessibleDescription = null;
        this.picWallpaper.AccessibleName = null;
        resources.ApplyResources(this.picWallpaper, "picWallpaper");
        this.picWallpaper.BackgroundImage = null;
        this.picWallpaper.Font = null;
        this.picWallpaper.ImageLocation = null;
        this.picWallpaper.Name = "picWallpaper";
        this.picWallpaper.TabStop = false;
        // 
        // linkHomePage
        // 
        this.linkHomePage.AccessibleDescription = null;
        this.linkHomePage.AccessibleName = null;
        resources.ApplyResources(this.linkHomePage, "linkHomePage");
        this.linkHomePage.BackColor = System.Drawing.Color.Transparent;
        this.linkHomePage.Name = "linkHomePage";
        this.linkHomePage.TabStop = true;
        this.linkHomePage.UseWaitCursor = true;
        this.linkHomePage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkHomePage_LinkClicked);
        // 
        // lblResetAccount
        // 
        this.lblResetAccount.AccessibleDescription = null;
        this.lblResetAccount.AccessibleName = null;
        resources.ApplyResources(this.lblResetAccount, "lblResetAccount");
        this.lblResetAccount.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)(((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic) 
        | System.Drawing.FontStyle.Underline))));
        this.lblResetAccount.Appearance.Options.UseFont = true;
        this.lblResetAccount.Cursor = System.Windows.Forms.Cursors.Hand;
        this.lblResetAccount.Name = "lblResetAccount";
        this.lblResetAccount.Click += new System.EventHandler(this.lblResetAccount_Click);
        // 
        // frmAuthorization
        // 
        this.AcceptButton = this.btnOK;
        this.AccessibleDescription = null;
        this.AccessibleName = null;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        this.ControlBox = false;
        this.Controls.Add(this.lblResetAccount);
        this.Controls.Add(this.linkHomePage);
        this.Controls.Add(this.lblCompany);
        this.Controls.Add(this.btnHelp);
        this.Controls.Add(this.chkSaveAccount);
        this.Controls.Add(this.linkCheckNewVersion);
        this.Controls.Add(this.linkChangePassword);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.lblPassword);
        this.Controls.Add(this.lblAccount);
        this.Controls.Add(this.txtPassword);
        this.Controls.Add(this.txtAccount);
        this.Controls.Add(this.picWallpaper);
        this.SetBottomPanel(true);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmAuthorization";
        this.Shown += new System.EventHandler(this.frmAuthorization_Shown);
        ((System.ComponentModel.ISupportInitialize)(this.txtAccount.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.chkSaveAccount.Properties)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.picWallpaper)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
    
}
