/*
 * Collects a user's profile fields from the editors built in the designer part, checks the
 * required ones and sends them to TradingApi.SaveUserInfo. On load it applies read-only styling to
 * several editors and then fetches the signature photo by calling the refresh handler directly, so
 * a failed fetch shows a message while the form opens. Saving runs its checks in a fixed order,
 * stops at the first failure and focuses that editor. A successful save shows a notice and closes
 * the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// 用户表单保存界面
/// </summary>
public sealed partial class RegistrationForm : BaseForm
{
    /// <summary>
    /// InitializeComponent must run first, since the load, save and refresh handlers all read
    /// editors it creates.
    /// </summary>
    public RegistrationForm()
    {
        InitializeComponent();
    }
    #region 界面事件

    /// <summary>
    /// 界面加载事件
    /// </summary>
    /// <param name="sender">被触发的对象</param>
    /// <param name="e">系统参数对象</param>
    private void RegistrationForm_Load(object sender, System.EventArgs e)
    {
        /* 根据系统设定进行相应值的设定 */
        AppInfo.SetReadOnlyStyle(MOBILEt, MOBILEt.Properties.ReadOnly);
        // Each call takes the editor to style and a read-only flag, and that flag is read from the
        // editor passed as the second argument, which need not be the styled editor itself.
        AppInfo.SetReadOnlyStyle(UIDt, NICKNAMEt.Properties.ReadOnly);
        AppInfo.SetReadOnlyStyle(PWDt, MOBILEt.Properties.ReadOnly);
        AppInfo.SetReadOnlyStyle(PWD1t, UNITt.Properties.ReadOnly);
        AppInfo.SetReadOnlyStyle(PWD0t, UNITt.Properties.ReadOnly);
        AppInfo.SetReadOnlyStyle(PWDt, NICKNAMEt.Properties.ReadOnly);
        AppInfo.SetReadOnlyStyle(UserLevelT, UserLevelT.Properties.ReadOnly);
        //加载用户头像
        simpleButton1_Click(null, null);
    }
    /// <summary>
    /// 界面保存事件
    /// </summary>
    /// <param name="sender">被触发的对象</param>
    /// <param name="e">系统参数对象</param>
    private void okBtn_Click(object sender, System.EventArgs e)
    {
        // Each required-field check treats null and empty text alike; text made only of spaces
        // passes.
        if (PWDt.EditValue == null || PWDt.EditValue.ToString() == string.Empty)
        {
            PWDt.Focus();
            BaseForm.ShowLocalizedMessage("身份证号码不能为空", "提示信息");
            return;
        }
        if (UIDt.EditValue == null || UIDt.EditValue.ToString() == string.Empty)
        {
            UIDt.Focus();
            BaseForm.ShowLocalizedMessage("姓名不能为空", "提示信息");
            return;
        }
        if (PWD1t.EditValue == null || PWD1t.EditValue.ToString() == string.Empty)
        {
            PWD1t.Focus();
            BaseForm.ShowLocalizedMessage("原始密码不能为空", "提示信息");
            return;
        }
        if (PWD0t.EditValue == null || PWD0t.EditValue.ToString() == string.Empty)
        {
            PWD0t.Focus();
            BaseForm.ShowLocalizedMessage("密码不能为空", "提示信息");
            return;
        }
        // Both password editors are already known to be non-null here, so ToString cannot fail;
        // the comparison is exact and case-sensitive.
        if (PWD1t.EditValue.ToString() != PWD0t.EditValue.ToString())
        {
            PWD0t.Focus();
            BaseForm.ShowLocalizedMessage("输入的密码和原始密码不一致，请重新输入", "提示信息");
            return;
        }
        if (MOBILEt.EditValue == null || MOBILEt.EditValue.ToString() == string.Empty)
        {
            MOBILEt.Focus();
            BaseForm.ShowLocalizedMessage("单位代码不能为空", "提示信息");
            return;
        }
        if (UserLevelT.EditValue == null || UserLevelT.EditValue.ToString() == string.Empty)
        {
            UserLevelT.Focus();
            BaseForm.ShowLocalizedMessage("用户级别不能为空", "提示信息");
            return;
        }
        // Only values above 27 are rejected, so 27 itself passes. Text that is not a whole number
        // gets the same message.
        long userLevel;
        // Zero and negative numbers parse and pass, so "-5" is accepted, "28" is rejected and
        // "abc" is rejected.
        if (!long.TryParse(UserLevelT.EditValue.ToString(), out userLevel) || userLevel > 27)
        {
            UserLevelT.Focus();
            BaseForm.ShowLocalizedMessage("用户级别不能大于27", "提示信息");
            return;
        }
        // An empty LastLogin is sent as DateTime.MinValue; otherwise EditValue is cast straight to
        // DateTime. Fields read through EditValue.ToString() were checked non-empty above, while
        // those read through Text may be sent empty.
        LoginResponse response = TradingApi.SaveUserInfo(UIDt.EditValue.ToString(), NICKNAMEt.Text, MOBILEt.EditValue.ToString(), UNITt.Text, CERTINOt.Text, (LastLogin.EditValue == null || LastLogin.EditValue.ToString() == string.Empty) ? DateTime.MinValue : (DateTime)LastLogin.EditValue, PWDt.EditValue.ToString(), PWD1t.Text, EMAILt.Text, NAMEt.Text, PHONEt.Text, UserLevelT.EditValue.ToString(), this.FromMachineIPT.Text, this.FromNetIPT.Text);
        // Only a Success status closes the form; any other status shows the server's message and
        // leaves the input in place for correction.
        if (response.Status == ResultCode.Success)
        {
            BaseForm.ShowMessageWithCaptionOnWindow(this, "保存用户个人信息成功。\n如用户原来已登录，退出界面需重新登录方能生效！", "警告信息", CallerInspector.GetText(-1676009329), CallerInspector.GetText(-1676009313));
            this.Close();
        }
        else
        {
            BaseForm.ShowMessageSafe(response.Message);
        }
    }
    /// <summary>
    /// 取消按钮点击
    /// </summary>
    /// <param name="sender">被触发的对象</param>
    /// <param name="e">系统参数对象</param>
    private void cancelBtn_Click(object sender, System.EventArgs e)
    {
        // The form closes only on OK; Cancel keeps the form open with its edits.
        if (BaseForm.ShowMessageBoxOnWindow(this, "是否忽略并关闭？", "提示信息", CallerInspector.GetText(-1676009203), CallerInspector.GetText(-1676009198), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
        {
            this.Close();
        }
    }
    /// <summary>
    /// 加载用户头像
    /// </summary>
    /// <param name="sender">被触发的对象</param>
    /// <param name="e">系统参数对象</param>
    private void simpleButton1_Click(object sender, EventArgs e)
    {
        // Runs both from the button and from the load handler with null arguments; it reads
        // neither sender nor e.
        LoginResponse response = TradingApi.GetPhoto();
        byte[] buffer = null;
        if (response.Status == ResultCode.Success)
        {
            // Fields[0] carries the signature photo as Base64 text; an empty field means no photo.
            buffer = Convert.FromBase64String(response.Fields[0]);
            if (buffer.Length > 0)
            {
                // The MemoryStream is left open because GDI+ needs the source stream for as long
                // as the image is used.
                this.SIGNPHOTO.Image = System.Drawing.Image.FromStream(new System.IO.MemoryStream(buffer));
            }
            else
            {
                // Clears any earlier image, so a refresh that returns an empty field leaves no
                // stale photo on screen.
                this.SIGNPHOTO.Image = null;
            }
        }
        else
            BaseForm.ShowMessageSafe(response.Message);
        
    }
    #endregion
}
