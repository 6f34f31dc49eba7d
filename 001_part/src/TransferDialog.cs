/*
 * A modal dialog that moves the account to another region. Load fills both lookups from one region
 * table returned by TradingApi.GetRegionInfo and selects the region given to the constructor in
 * the read-only current lookup. Each selection change copies a text column of the chosen row into
 * the matching memo. Confirm asks first, checks that a target is chosen and differs from the
 * current region, then sends it with GetStatement. On success it locks the form, sets DialogResult
 * to OK, logs out and usually switches to relogin mode and resets the session.
 */
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System;
using System.ComponentModel;
using System.Windows.Forms;

public sealed class TransferDialog : BaseForm
{
    /// <summary>
    /// Stays null when the parameterless constructor is used. It must equal a ValueMember value to
    /// select a row.
    /// </summary>
    private string currentRegion;

    private System.ComponentModel.IContainer components;

    private DevExpress.XtraEditors.LookUpEdit currentRegionLookUp;

    private DevExpress.XtraEditors.LabelControl currentRegionLabel;

    private DevExpress.XtraEditors.LookUpEdit targetRegionLookUp;

    private DevExpress.XtraEditors.LabelControl targetRegionLabel;

    private DevExpress.XtraEditors.MemoEdit currentRegionMemo;

    private DevExpress.XtraEditors.MemoEdit targetRegionMemo;

    private DevExpress.XtraEditors.SimpleButton cancelButton;

    private DevExpress.XtraEditors.SimpleButton confirmButton;


    public TransferDialog()
    {
        this.InitializeComponent();
    }


    public TransferDialog(string region)
    {
        this.InitializeComponent();
        this.currentRegion = region;
    }


    /// <summary>
    /// Returns true only when DialogResult is OK, which only a successful GetStatement sets.
    /// Closing through Cancel returns false.
    /// </summary>
    public static bool ConfirmTransfer(System.Windows.Forms.IWin32Window owner, string region)
    {
        System.Windows.Forms.DialogResult result = new TransferDialog(region).ShowDialog(owner);
        return result == System.Windows.Forms.DialogResult.OK;
    }


    /// <summary>
    /// If the first prompt is declined, nothing happens.
    /// </summary>
    private void OnConfirmClick(object sender, System.EventArgs e)
    {
        if (BaseForm.ShowMessageBoxOnWindow(this, CallerInspector.GetString(-1676015385), CallerInspector.GetString(-1676015478), CallerInspector.GetString(-1676009203), CallerInspector.GetString(-1676009198), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.OK)
        {
            // EditValue is null while nothing is chosen and the lookup shows its NullText.
            if (this.targetRegionLookUp.EditValue == null)
            {
                this.targetRegionLookUp.Focus();
                BaseForm.ShowLocalizedMessage(CallerInspector.GetString(-1676013711), CallerInspector.GetString(-1676013790));
                return;
            }
            string targetRegion = this.targetRegionLookUp.EditValue.ToString();
            // An ordinal string comparison of the value text. For example, a current region "A"
            // and a chosen "A" give a warning and no request.
            if (targetRegion == this.currentRegion)
            {
                this.targetRegionLookUp.Focus();
                BaseForm.ShowLocalizedMessage(CallerInspector.GetString(-1676013812), CallerInspector.GetString(-1676013659));
                return;
            }
            // Success means the server accepted the move. Any other status is reported and the
            // dialog stays open for another choice.
            LoginResponse response = TradingApi.GetStatement(targetRegion);
            if (response.Status == ResultCode.Success)
            {
                BaseForm.ShowMessageWithCaptionOnWindow(this, CallerInspector.GetString(-1676013958), CallerInspector.GetString(-1676014029), CallerInspector.GetString(-1676009329), CallerInspector.GetString(-1676009313));
                // Locking the target and the button stops a second submit. On a modal form,
                // setting DialogResult closes it once this handler returns.
                this.targetRegionLookUp.Properties.ReadOnly = true;
                this.confirmButton.Enabled = false;
                base.DialogResult = System.Windows.Forms.DialogResult.OK;
                try
                {
                    LoginResponse logoutResponse = TradingApi.Logout();
                    // These two statuses return early, skipping SetCurrentMode and ResetSession,
                    // while the dialog still closes with OK.
                    if (logoutResponse.Status == ResultCode.KickedOut || logoutResponse.Status == ResultCode.NotLoggedIn)
                    {
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    // A failed logout is only reported, and the relogin steps below still run.
                    BaseForm.ShowMessageSafe(System.String.Format(CallerInspector.GetString(-1676013845), CallerInspector.GetString(-1676013834), ex.Message));
                }
                SettingsStore.SetCurrentMode(AppMode.Relogin);
                MainForm.ResetSession();
                return;
            }
            // On any non-success status the form stays open with its choice unchanged.
            BaseForm.ShowResponseError(response);
        }
    }


    private void OnCancelClick(object sender, System.EventArgs e)
    {
        // Closing needs its own confirmation, and declining keeps the dialog open.
        if (BaseForm.ShowMessageBoxOnWindow(this, CallerInspector.GetString(-1676013883), CallerInspector.GetString(-1676008417), CallerInspector.GetString(-1676009203), CallerInspector.GetString(-1676009198), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.OK)
        {
            base.Close();
        }
    }


    private void OnFormLoad(object sender, System.EventArgs e)
    {
        // This call is synchronous, so the form waits for the reply before it is shown.
        LoginResponse response = TradingApi.GetRegionInfo();
        if (response.Status == ResultCode.Success)
        {
            // Both lookups share one table. If the request fails, the lists stay empty and Confirm
            // can only warn that no target is chosen.
            System.Data.DataTable regions = TradingApi.ParseDataTable(response.Fields[0].ToString());
            this.currentRegionLookUp.Properties.DataSource = regions;
            this.targetRegionLookUp.Properties.DataSource = regions;
            // Setting EditValue raises OnCurrentRegionChanged, which fills the current memo.
            this.currentRegionLookUp.EditValue = this.currentRegion;
            return;
        }
        BaseForm.ShowResponseError(response);
    }


    private void OnCurrentRegionChanged(object sender, System.EventArgs e)
    {
        // A region that is not in the list selects no row.
        if (this.currentRegionLookUp.GetSelectedDataRow() == null)
        {
            return;
        }
        System.Data.DataRow row = ((System.Data.DataRowView)this.currentRegionLookUp.GetSelectedDataRow()).Row;
        // Reads the named column of the selected row and replaces one fixed substring with another
        // before display.
        this.currentRegionMemo.EditValue = row[CallerInspector.GetString(-1676014942)].ToString().Replace(CallerInspector.GetString(-1676008956), CallerInspector.GetString(-1676008932));
    }


    private void OnTargetRegionChanged(object sender, System.EventArgs e)
    {
        // A cleared choice selects no row.
        if (this.targetRegionLookUp.GetSelectedDataRow() == null)
        {
            return;
        }
        System.Data.DataRow row = ((System.Data.DataRowView)this.targetRegionLookUp.GetSelectedDataRow()).Row;
        this.targetRegionMemo.EditValue = row[CallerInspector.GetString(-1676014942)].ToString().Replace(CallerInspector.GetString(-1676008956), CallerInspector.GetString(-1676008932));
    }


    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }


    /// <summary>
    /// Both lookups use the same display and value members. Only the target lookup is editable and
    /// has NullText, and BeginInit/EndInit bracket the property setup.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransferDialog));
        this.currentRegionLookUp = new DevExpress.XtraEditors.LookUpEdit();
        this.currentRegionLabel = new DevExpress.XtraEditors.LabelControl();
        this.targetRegionLookUp = new DevExpress.XtraEditors.LookUpEdit();
        this.targetRegionLabel = new DevExpress.XtraEditors.LabelControl();
        this.currentRegionMemo = new DevExpress.XtraEditors.MemoEdit();
        this.targetRegionMemo = new DevExpress.XtraEditors.MemoEdit();
        this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
        this.confirmButton = new DevExpress.XtraEditors.SimpleButton();
        this.currentRegionLookUp.Properties.BeginInit();
        this.targetRegionLookUp.Properties.BeginInit();
        this.currentRegionMemo.Properties.BeginInit();
        this.targetRegionMemo.Properties.BeginInit();
        base.SuspendLayout();
        resources.ApplyResources(this.currentRegionLookUp, CallerInspector.GetString(-1676005049));
        this.currentRegionLookUp.Name = CallerInspector.GetString(-1676005049);
        this.currentRegionLookUp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
        {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject(CallerInspector.GetString(-1676005036)))
        });
        this.currentRegionLookUp.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[]
        {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString(CallerInspector.GetString(-1676005066)), resources.GetString(CallerInspector.GetString(-1676004888))),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString(CallerInspector.GetString(-1676004915)), resources.GetString(CallerInspector.GetString(-1676004946)))
        });
        this.currentRegionLookUp.Properties.DisplayMember = CallerInspector.GetString(-1676005600);
        this.currentRegionLookUp.Properties.ReadOnly = true;
        this.currentRegionLookUp.Properties.ValueMember = CallerInspector.GetString(-1676005680);
        this.currentRegionLookUp.EditValueChanged += new System.EventHandler(this.OnCurrentRegionChanged);
        this.currentRegionLabel.Appearance.Options.UseTextOptions = true;
        this.currentRegionLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.currentRegionLabel, CallerInspector.GetString(-1676005021));
        this.currentRegionLabel.Name = CallerInspector.GetString(-1676005021);
        resources.ApplyResources(this.targetRegionLookUp, CallerInspector.GetString(-1676014266));
        this.targetRegionLookUp.Name = CallerInspector.GetString(-1676014266);
        this.targetRegionLookUp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
        {
            new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject(CallerInspector.GetString(-1676014296)))
        });
        this.targetRegionLookUp.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[]
        {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString(CallerInspector.GetString(-1676014321)), resources.GetString(CallerInspector.GetString(-1676014110))),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString(CallerInspector.GetString(-1676014120)), resources.GetString(CallerInspector.GetString(-1676014146)))
        });
        this.targetRegionLookUp.Properties.DisplayMember = CallerInspector.GetString(-1676005600);
        this.targetRegionLookUp.Properties.NullText = resources.GetString(CallerInspector.GetString(-1676014188));
        this.targetRegionLookUp.Properties.ValueMember = CallerInspector.GetString(-1676005680);
        this.targetRegionLookUp.EditValueChanged += new System.EventHandler(this.OnTargetRegionChanged);
        this.targetRegionLabel.Appearance.Options.UseTextOptions = true;
        this.targetRegionLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        resources.ApplyResources(this.targetRegionLabel, CallerInspector.GetString(-1676008320));
        this.targetRegionLabel.Name = CallerInspector.GetString(-1676008320);
        resources.ApplyResources(this.currentRegionMemo, CallerInspector.GetString(-1676014518));
        this.currentRegionMemo.Name = CallerInspector.GetString(-1676014518);
        this.currentRegionMemo.Properties.ReadOnly = true;
        resources.ApplyResources(this.targetRegionMemo, CallerInspector.GetString(-1676014504));
        this.targetRegionMemo.Name = CallerInspector.GetString(-1676014504);
        this.targetRegionMemo.Properties.ReadOnly = true;
        resources.ApplyResources(this.cancelButton, CallerInspector.GetString(-1676007457));
        this.cancelButton.Name = CallerInspector.GetString(-1676007457);
        this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
        resources.ApplyResources(this.confirmButton, CallerInspector.GetString(-1676008708));
        this.confirmButton.Name = CallerInspector.GetString(-1676008708);
        this.confirmButton.Click += new System.EventHandler(this.OnConfirmClick);
        resources.ApplyResources(this, CallerInspector.GetString(-1676008747));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.Controls.Add(this.confirmButton);
        base.Controls.Add(this.cancelButton);
        base.Controls.Add(this.targetRegionMemo);
        base.Controls.Add(this.currentRegionMemo);
        base.Controls.Add(this.targetRegionLookUp);
        base.Controls.Add(this.targetRegionLabel);
        base.Controls.Add(this.currentRegionLookUp);
        base.Controls.Add(this.currentRegionLabel);
        this.SetBottomPanel(true);
        base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        base.Name = CallerInspector.GetString(-1676014549);
        this.Load += new System.EventHandler(this.OnFormLoad);
        this.currentRegionLookUp.Properties.EndInit();
        this.targetRegionLookUp.Properties.EndInit();
        this.currentRegionMemo.Properties.EndInit();
        this.targetRegionMemo.Properties.EndInit();
        base.ResumeLayout(false);
    }
}
