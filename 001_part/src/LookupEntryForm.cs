using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

/// <summary>
/// 项目更换界面
/// </summary>
public sealed class LookupEntryForm
    : BaseForm
{
    private IContainer components;
    private LabelControl labelControl1;
    private LookUpEdit BLLArticle;
    private SimpleButton btnOK;
    private SimpleButton btnCancel;
    private LabelControl labelControl2;
    private LabelControl labelControl3;
    private TextEdit sCreateTime;
    private LabelControl labelControl4;
    private TextEdit sItemUserCode;
    private LookUpEdit BLLSubArticle;
    private LabelControl labelControl5;
    private TextEdit sModifyTime;
    private LabelControl labelControl6;
    private TextEdit sItemName;
    private LabelControl labelControl7;
    private MemoEdit sRemark;
    private LabelControl labelControl8;
    private TextEdit txtPassword;
    private LabelControl labelControl9;
    private LabelControl labelControl10;

    public LookupEntryForm()
    {
        InitializeComponent();
    }

    private void LookupEntryForm_Load(object sender, EventArgs e)
    {
        LoginResponse res = TradingApi.GetRegionInfo();
        if (res.Status == ResultCode.Success)
        {
            this.BLLSubArticle.Properties.DataSource =
                TradingApi.ParseDataTable(res.Fields[0].ToString());
        }
        else
        {
            ShowResponseError(res);
        }
        // Set after the area list's data source so the change handler can find the selected row.
        // Assigning it runs that handler, which loads the area's project list.
        this.BLLSubArticle.EditValue = SettingsStore.GetLicenseType();
        AppInfo.SetReadOnlyStyle(BLLSubArticle, BLLSubArticle.Properties.ReadOnly);
        AppInfo.SetReadOnlyStyle(BLLArticle, BLLArticle.Properties.ReadOnly);
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
        if (this.BLLSubArticle.EditValue == null)
        {
            this.BLLSubArticle.Focus();
            ShowLocalizedMessage("请选择测区！", "提示信息");
            return;
        }
        if (this.BLLArticle.EditValue == null)
        {
            this.BLLArticle.Focus();
            ShowLocalizedMessage("请选择项目！", "提示信息");
            return;
        }

        // The loss warning appears only when the chosen area differs from the stored one; for the
        // same area the switch runs at once. Only an OK result switches; otherwise the dialog
        // stays open.
        if (SettingsStore.GetLicenseType() != this.BLLSubArticle.EditValue.ToString())
        {
            if (ShowMessageBoxOnWindow(this,
                "切换项目后，不保存将会丢失，是否继续切换？",
                "注意事项！",
                "去保存", "马上切换！",
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Asterisk) == DialogResult.OK)
            {
                SwitchArticle();
            }
        }
        else
        {
            SwitchArticle();
        }
    }

    private void SwitchArticle()
    {
        // The password editor upper-cases typed input, so the text is sent in upper case.
        LoginResponse res = TradingApi.SendTriple(
            this.BLLArticle.EditValue.ToString(),
            CallerInspector.amt(-1676008035),
            this.txtPassword.Text);
        if (res.Status == ResultCode.Success)
        {
            string tmpFile = res.Fields[0].ToString();
            RecordEditForm frm = new RecordEditForm(tmpFile);
            // This call is modal: the main window is refreshed and this dialog closed only after
            // the record editor closes.
            frm.ShowDialog();
            MainForm.GetInstance().PollServer(null, null);
            this.Close();
        }
        else
        {
            ShowResponseError(res);
        }
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        if (ShowMessageBoxOnWindow(this,
            "确定要取消切换项目？",
            "注意事项！",
            "取消切换", "继续切换",
            MessageBoxButtons.OKCancel,
            MessageBoxIcon.Asterisk) == DialogResult.OK)
        {
            this.Close();
        }
    }

    private void lookUpEdit1_EditValueChanged(object sender, EventArgs e)
    {
        // EditValue is null when no project is selected; the detail fields are then left
        // unchanged.
        if (this.BLLArticle.EditValue != null)
        {
            DataRow row = ((DataRowView)
                this.BLLArticle.GetSelectedDataRow()).Row;
            this.sItemUserCode.EditValue = row[CallerInspector.amt(-1676008204)];
            this.sCreateTime.EditValue = row[CallerInspector.amt(-1676008231)];
            this.sItemName.EditValue = row[CallerInspector.amt(-1676008238)];
            this.sModifyTime.EditValue = row[CallerInspector.amt(-1676008283)];
        }
    }

    private void lookUpEdit2_EditValueChanged(object sender, EventArgs e)
    {
        // No area of the list is chosen (none stored, one not in the list, or no list).
        if (this.BLLSubArticle.GetSelectedDataRow() == null)
        {
            return;
        }
        LoginResponse res = TradingApi.GetProjects(this.BLLSubArticle.EditValue.ToString());
        DataRow row = ((DataRowView)
            this.BLLSubArticle.GetSelectedDataRow()).Row;
        // Remark lines arrive joined by "ROW;", and each marker becomes a line break. This runs
        // before the status check, so the remark shows even if the project list fails to load.
        this.sRemark.EditValue = row[CallerInspector.amt(-1676008265)].ToString().Replace("ROW;", "\r\n");
        if (res.Status == ResultCode.Success)
        {
            this.BLLArticle.Properties.DataSource =
                TradingApi.ParseDataTable(res.Fields[0].ToString());
            // The project and its details from the previous area are cleared once the new list
            // loads.
            this.BLLArticle.EditValue = null;
            this.sItemUserCode.EditValue = null;
            this.sCreateTime.EditValue = null;
            this.sItemName.EditValue = null;
            this.sModifyTime.EditValue = null;
        }
        else
        {
            ShowResponseError(res);
        }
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
        ComponentResourceManager resources = new ComponentResourceManager(typeof(LookupEntryForm));
        this.labelControl1 = new LabelControl();
        this.BLLArticle = new LookUpEdit();
        this.btnOK = new SimpleButton();
        this.btnCancel = new SimpleButton();
        this.labelControl7 = new LabelControl();
        this.sRemark = new MemoEdit();
        this.BLLSubArticle = new LookUpEdit();
        this.labelControl5 = new LabelControl();
        this.sModifyTime = new TextEdit();
        this.labelControl6 = new LabelControl();
        this.sItemName = new TextEdit();
        this.labelControl2 = new LabelControl();
        this.labelControl3 = new LabelControl();
        this.sCreateTime = new TextEdit();
        this.labelControl4 = new LabelControl();
        this.sItemUserCode = new TextEdit();
        this.labelControl8 = new LabelControl();
        this.txtPassword = new TextEdit();
        this.labelControl9 = new LabelControl();
        this.labelControl10 = new LabelControl();
        ((ISupportInitialize)(this.BLLArticle.Properties)).BeginInit();
        ((ISupportInitialize)(this.sRemark.Properties)).BeginInit();
        ((ISupportInitialize)(this.BLLSubArticle.Properties)).BeginInit();
        ((ISupportInitialize)(this.sModifyTime.Properties)).BeginInit();
        ((ISupportInitialize)(this.sItemName.Properties)).BeginInit();
        ((ISupportInitialize)(this.sCreateTime.Properties)).BeginInit();
        ((ISupportInitialize)(this.sItemUserCode.Properties)).BeginInit();
        ((ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
        this.SuspendLayout();
        // 
        // labelControl1
        // 
        this.labelControl1.Appearance.Options.UseTextOptions = true;
        this.labelControl1.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(this.labelControl1, CallerInspector.amt(-1676008320));
        this.labelControl1.Name = CallerInspector.amt(-1676008320);
        // 
        // BLLArticle
        // 
        resources.ApplyResources(this.BLLArticle, CallerInspector.amt(-1676008300));
        this.BLLArticle.Name = CallerInspector.amt(-1676008300);
        this.BLLArticle.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton((ButtonPredefines)resources.GetObject(CallerInspector.amt(-1676006533)))});
        this.BLLArticle.Properties.Columns.AddRange(new LookUpColumnInfo[] {
            new LookUpColumnInfo(
                resources.GetString(CallerInspector.amt(-1676006573)),
                resources.GetString(CallerInspector.amt(-1676006645))),
            new LookUpColumnInfo(
                resources.GetString(CallerInspector.amt(-1676006430)),
                resources.GetString(CallerInspector.amt(-1676006435)),
                (int)resources.GetObject(CallerInspector.amt(-1676006476)),
                (FormatType)resources.GetObject(CallerInspector.amt(-1676006801)),
                resources.GetString(CallerInspector.amt(-1676006842)),
                (bool)resources.GetObject(CallerInspector.amt(-1676006863)),
                (HorzAlignment)resources.GetObject(CallerInspector.amt(-1676006680))),
            new LookUpColumnInfo(
                resources.GetString(CallerInspector.amt(-1676006717)),
                resources.GetString(CallerInspector.amt(-1676006726))),
            new LookUpColumnInfo(
                resources.GetString(CallerInspector.amt(-1676006764)),
                resources.GetString(CallerInspector.amt(-1676007090)),
                (int)resources.GetObject(CallerInspector.amt(-1676007112)),
                (FormatType)resources.GetObject(CallerInspector.amt(-1676007150)),
                resources.GetString(CallerInspector.amt(-1676006964)),
                (bool)resources.GetObject(CallerInspector.amt(-1676007002)),
                (HorzAlignment)resources.GetObject(CallerInspector.amt(-1676007024))),
            new LookUpColumnInfo(
                resources.GetString(CallerInspector.amt(-1676007350)),
                resources.GetString(CallerInspector.amt(-1676007388)),
                (int)resources.GetObject(CallerInspector.amt(-1676007394)),
                (FormatType)resources.GetObject(CallerInspector.amt(-1676007224)),
                resources.GetString(CallerInspector.amt(-1676007262)),
                (bool)resources.GetObject(CallerInspector.amt(-1676007268)),
                (HorzAlignment)resources.GetObject(CallerInspector.amt(-1676005514)))});
        this.BLLArticle.Properties.DisplayMember = CallerInspector.amt(-1676005600);
        this.BLLArticle.Properties.NullText = resources.GetString(CallerInspector.amt(-1676005571));
        this.BLLArticle.Properties.ValueMember = CallerInspector.amt(-1676005612);
        this.BLLArticle.EditValueChanged += new EventHandler(this.lookUpEdit1_EditValueChanged);
        // 
        // btnOK
        // 
        resources.ApplyResources(this.btnOK, CallerInspector.amt(-1676008708));
        this.btnOK.Name = CallerInspector.amt(-1676008708);
        this.btnOK.Click += new EventHandler(this.btnOK_Click);
        // 
        // btnCancel
        // 
        resources.ApplyResources(this.btnCancel, CallerInspector.amt(-1676007457));
        this.btnCancel.Name = CallerInspector.amt(-1676007457);
        this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
        // 
        // labelControl7
        // 
        this.labelControl7.Appearance.Options.UseTextOptions = true;
        this.labelControl7.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(this.labelControl7, CallerInspector.amt(-1676005383));
        this.labelControl7.Name = CallerInspector.amt(-1676005383);
        // 
        // sRemark
        // 
        resources.ApplyResources(this.sRemark, CallerInspector.amt(-1676005427));
        this.sRemark.Name = CallerInspector.amt(-1676005427);
        this.sRemark.Properties.ReadOnly = true;
        // 
        // BLLSubArticle
        // 
        resources.ApplyResources(this.BLLSubArticle, CallerInspector.amt(-1676005410));
        this.BLLSubArticle.Name = CallerInspector.amt(-1676005410);
        this.BLLSubArticle.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton((ButtonPredefines)resources.GetObject(CallerInspector.amt(-1676005470)))});
        this.BLLSubArticle.Properties.Columns.AddRange(new LookUpColumnInfo[] {
            new LookUpColumnInfo(
                resources.GetString(CallerInspector.amt(-1676005477)),
                resources.GetString(CallerInspector.amt(-1676005776))),
            new LookUpColumnInfo(
                resources.GetString(CallerInspector.amt(-1676005848)),
                resources.GetString(CallerInspector.amt(-1676005888)))});
        this.BLLSubArticle.Properties.DisplayMember = CallerInspector.amt(-1676005600);
        this.BLLSubArticle.Properties.NullText = resources.GetString(CallerInspector.amt(-1676005640));
        this.BLLSubArticle.Properties.ValueMember = CallerInspector.amt(-1676005680);
        this.BLLSubArticle.EditValueChanged += new EventHandler(this.lookUpEdit2_EditValueChanged);
        // 
        // labelControl5
        // 
        this.labelControl5.Appearance.Options.UseTextOptions = true;
        this.labelControl5.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(this.labelControl5, CallerInspector.amt(-1676005725));
        this.labelControl5.Name = CallerInspector.amt(-1676005725);
        // 
        // sModifyTime
        // 
        resources.ApplyResources(this.sModifyTime, CallerInspector.amt(-1676005705));
        this.sModifyTime.Name = CallerInspector.amt(-1676005705);
        this.sModifyTime.Properties.Mask.EditMask = resources.GetString(CallerInspector.amt(-1676005755));
        this.sModifyTime.Properties.Mask.MaskType = (MaskType)resources.GetObject(CallerInspector.amt(-1676006022));
        this.sModifyTime.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject(CallerInspector.amt(-1676006061));
        this.sModifyTime.Properties.ReadOnly = true;
        // 
        // labelControl6
        // 
        this.labelControl6.Appearance.Options.UseTextOptions = true;
        this.labelControl6.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(this.labelControl6, CallerInspector.amt(-1676006138));
        this.labelControl6.Name = CallerInspector.amt(-1676006138);
        // 
        // sItemName
        // 
        resources.ApplyResources(this.sItemName, CallerInspector.amt(-1676005910));
        this.sItemName.Name = CallerInspector.amt(-1676005910);
        this.sItemName.Properties.Mask.EditMask = resources.GetString(CallerInspector.amt(-1676005889));
        this.sItemName.Properties.Mask.MaskType = (MaskType)resources.GetObject(CallerInspector.amt(-1676005973));
        this.sItemName.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject(CallerInspector.amt(-1676006009));
        this.sItemName.Properties.ReadOnly = true;
        // 
        // labelControl2
        // 
        this.labelControl2.Appearance.Options.UseTextOptions = true;
        this.labelControl2.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(this.labelControl2, CallerInspector.amt(-1676006335));
        this.labelControl2.Name = CallerInspector.amt(-1676006335);
        // 
        // labelControl3
        // 
        this.labelControl3.Appearance.Options.UseTextOptions = true;
        this.labelControl3.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(this.labelControl3, CallerInspector.amt(-1676006315));
        this.labelControl3.Name = CallerInspector.amt(-1676006315);
        // 
        // sCreateTime
        // 
        resources.ApplyResources(this.sCreateTime, CallerInspector.amt(-1676006343));
        this.sCreateTime.Name = CallerInspector.amt(-1676006343);
        this.sCreateTime.Properties.ReadOnly = true;
        // 
        // labelControl4
        // 
        this.labelControl4.Appearance.Options.UseTextOptions = true;
        this.labelControl4.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(this.labelControl4, CallerInspector.amt(-1676007492));
        this.labelControl4.Name = CallerInspector.amt(-1676007492);
        // 
        // sItemUserCode
        // 
        resources.ApplyResources(this.sItemUserCode, CallerInspector.amt(-1676006345));
        this.sItemUserCode.Name = CallerInspector.amt(-1676006345);
        this.sItemUserCode.Properties.ReadOnly = true;
        // 
        // labelControl8
        // 
        this.labelControl8.Appearance.Options.UseTextOptions = true;
        this.labelControl8.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
        resources.ApplyResources(this.labelControl8, CallerInspector.amt(-1676006374));
        this.labelControl8.Name = CallerInspector.amt(-1676006374);
        // 
        // txtPassword
        // 
        resources.ApplyResources(this.txtPassword, CallerInspector.amt(-1676006162));
        this.txtPassword.Name = CallerInspector.amt(-1676006162);
        this.txtPassword.Properties.CharacterCasing = CharacterCasing.Upper;
        // 
        // labelControl9
        // 
        this.labelControl9.Appearance.Options.UseTextOptions = true;
        this.labelControl9.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
        resources.ApplyResources(this.labelControl9, CallerInspector.amt(-1676006153));
        this.labelControl9.Name = CallerInspector.amt(-1676006153);
        // 
        // labelControl10
        // 
        this.labelControl10.Appearance.Font = new Font(CallerInspector.amt(-1676008760), 8.25f, FontStyle.Italic);
        this.labelControl10.Appearance.Options.UseFont = true;
        resources.ApplyResources(this.labelControl10, CallerInspector.amt(-1676006182));
        this.labelControl10.Name = CallerInspector.amt(-1676006182);
        // 
        // LookupEntryForm
        // 
        resources.ApplyResources(this, CallerInspector.amt(-1676008747));
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.labelControl10);
        this.Controls.Add(this.labelControl9);
        this.Controls.Add(this.labelControl8);
        this.Controls.Add(this.txtPassword);
        this.Controls.Add(this.labelControl7);
        this.Controls.Add(this.sRemark);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.BLLSubArticle);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.labelControl5);
        this.Controls.Add(this.BLLArticle);
        this.Controls.Add(this.sModifyTime);
        this.Controls.Add(this.labelControl6);
        this.Controls.Add(this.sItemName);
        this.Controls.Add(this.labelControl1);
        this.Controls.Add(this.labelControl2);
        this.Controls.Add(this.labelControl3);
        this.Controls.Add(this.sItemUserCode);
        this.Controls.Add(this.sCreateTime);
        this.Controls.Add(this.labelControl4);
        this.SetBottomPanel(true);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = CallerInspector.amt(-1676006239);
        this.Load += new EventHandler(this.LookupEntryForm_Load);
        ((ISupportInitialize)(this.BLLArticle.Properties)).EndInit();
        ((ISupportInitialize)(this.sRemark.Properties)).EndInit();
        ((ISupportInitialize)(this.BLLSubArticle.Properties)).EndInit();
        ((ISupportInitialize)(this.sModifyTime.Properties)).EndInit();
        ((ISupportInitialize)(this.sItemName.Properties)).EndInit();
        ((ISupportInitialize)(this.sCreateTime.Properties)).EndInit();
        ((ISupportInitialize)(this.sItemUserCode.Properties)).EndInit();
        ((ISupportInitialize)(this.txtPassword.Properties)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
