/*
 * Trims old end-of-day rows per symbol in SQLite stores and, if the checkbox is ticked, runs
 * VACUUM over numbered database files, all on a background thread behind a modal progress dialog.
 * The OK handler, or the Shown handler when hidden, captures the checkbox, disables both buttons,
 * starts the 900 ms timer and launches Worker. Worker writes the status message, counters and
 * percent into fields, and each timer tick copies them into the labels and progress bar. Only the
 * message is read and written under the lock. When Worker clears isRun, the next tick re-enables
 * Cancel and stops the timer, and in hidden mode Worker closes the dialog itself.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using WelreTro.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public sealed class CacheRebuildDialog : BaseForm
{
    private DateTime dtStart;
    private bool hidden;
    private bool isRun;
    private bool updateAll;
    private int maxProgress;
    private int progress;
    private int percent;
    /// <summary>
    /// Rows kept per symbol, and trimming only starts at 1.2 times this count, which is 54000 rows.
    /// </summary>
    private int keepRows = 45000;
    /// <summary>
    /// Kept-row count for symbols found in the symbols list, giving a trimming threshold of 108000
    /// rows.
    /// </summary>
    private int keepRowsSpecial = 90000;
    private string _message = string.Empty;
    /// <summary>
    /// Guards _message between the worker thread and the timer tick, and also wraps the final
    /// hidden or restart step.
    /// </summary>
    private object locker = new object();
    private IContainer _Container;
    private SimpleButton _CancelButton;
    private SimpleButton _OKButton;
    private CheckEdit _UpdateAll;
    private LabelControl _CurrentStateLabel;
    private LabelControl _CurrentStateText;
    private ProgressBarControl _ProgressBar;
    private LabelControl _CommonProgressLabel;
    private LabelControl _CommonProgressText;
    private System.Windows.Forms.Timer _SleepTimer;
    private LabelControl _TimerText;
    /// <summary>
    /// Codes compared with SymbolInfo.Symbol; a match selects keepRowsSpecial instead of keepRows.
    /// </summary>
    private List<string> symbols = new List<string>(new string[] { "0205", "0204", "0203", "0202" });

    public CacheRebuildDialog()
    {
        this.InitializeComponent();
        // The list is sorted in place, but lookups use IndexOf, so the order does not change which
        // symbols match.
        this.symbols.Sort(new Comparison<string>(string.Compare));
    }

    /// <summary>
    /// When not hidden, asks for confirmation on the main window and returns on Cancel; hidden mode
    /// skips the prompt. ShowDialog blocks until the dialog closes.
    /// </summary>
    public static void Launch(bool hidden)
    {
        if ((!hidden && (BaseForm.ShowMessageBoxOnWindow(MainForm.GetInstance(), "Software will close. Proceed with optimization? ", "", "Make your database faster!", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)))
        {
            return;
        }
        CacheRebuildDialog dialog = new CacheRebuildDialog();
        dialog.hidden = hidden;
        dialog.ShowDialog();
    }

    private void _OKButton_Click(object sender, EventArgs e)
    {
        // Loops, showing a wait message on each pass, for as long as any process with this name is
        // running.
        while (Process.GetProcessesByName("BackupFavorite").Length != 0)
        {
            BaseForm.ShowMessageOnWindow(MainForm.GetInstance(), LocalizeHelper.GetText("Don't open software in other folder on computer", ""), LocalizeHelper.GetText("Please wait a few seconds...", ""));
        }
        // The checkbox state is copied here, before the thread starts, so Worker reads a settled
        // value.
        this.updateAll = this._UpdateAll.Checked;
        this._OKButton.Enabled = this._CancelButton.Enabled = false;
        this._SleepTimer.Enabled = true;
        this.isRun = true;
        this.dtStart = DateTime.Now;
        new Thread(new ThreadStart(this.Worker)).Start();
    }

    private void Worker()
    {
        int keepCount;
        int trimThreshold;
        SQLiteCommand command = null;
        int fileNumber;
        // Marks the application inactive and waits for the database manager to go idle before any
        // connection opens; the finally block always sets it active again.
        SettingsStore.SetIsActive(false);
        DatabaseManager.WaitForIdle();
        SQLiteConnection connection = null;
        try
        {
            connection = null;
            // Without this license no database work happens, and only the finally block runs.
            if (SettingsStore.HasProLicense())
            {
                lock (this.locker)
                {
                    this._message = LocalizeHelper.GetText("Optimizing commun subscription...", "");
                }
                this.maxProgress = DatabaseManager.GetSymbolCache().Count;
                this.progress = 0;
                command = new SQLiteCommand();
                foreach (SymbolInfo item in DatabaseManager.GetSymbolCache())
                {
                    try
                    {
                        // With keepCount 45000, the threshold is (int)(45000 * 1.2) = 54000, so a
                        // symbol with 53999 rows is left alone and one with 60000 is trimmed.
                        keepCount = this.symbols.IndexOf(item.Symbol) >= 0 ? this.keepRowsSpecial : this.keepRows;
                        trimThreshold = (int)(keepCount * 1.2);
                        connection = DatabaseManager.OpenConnectionWithOptions(ConnectionKind.M, item.CID, false);
                        // Returning here still runs both finally blocks, so the connection is
                        // closed, isRun is cleared and the application is marked active again.
                        if (connection == null)
                        {
                            return;
                        }
                        command.CommandText = "select count(*) from SecuritiesEOD where (Date is not null) and (SecKey = @p1)";
                        command.Connection = connection;
                        // The one command object is reused for every symbol, so its parameter is
                        // cleared and added again each time.
                        command.Parameters.Clear();
                        DbParameter parameter = command.Parameters.Add("@p1", DbType.String);
                        parameter.Value = item.EncryptedSymbol;
                        if (Convert.ToInt32(command.ExecuteScalar()) >= trimThreshold)
                        {
                            // Orders this symbol's rows by ascending Date, skips the first
                            // keepCount, and deletes every row whose Date is among the rest (limit
                            // -1 means no limit). The earliest keepCount dates are kept.
                            command.CommandText = "delete from SecuritiesEOD where (SecKey = @p1) and (Date is not null) and (Date in (select Date from (select Date from SecuritiesEOD where (SecKey = @p1) order by Date limit -1 offset " + keepCount + ")))";
                            command.ExecuteNonQuery();
                        }
                        this.progress++;
                        // Integer percent: at 3 of 8 symbols it is 300 / 8 = 37. With an empty
                        // cache the loop body never runs, so there is no division by zero.
                        this.percent = (this.progress * 100) / this.maxProgress;
                    }
                    finally
                    {
                        DatabaseManager.CloseConnection(ref connection);
                        connection = null;
                    }
                }
                // Second phase: VACUUM each ConnectionKind.M file numbered 1 through
                // GetRetryCount, with the counters reset so the bar restarts at zero.
                if (this.updateAll)
                {
                    this.maxProgress = SettingsStore.GetRetryCount();
                    this.progress = 0;
                    this.percent = 0;
                    // VACUUM takes no parameters, so the @p1 left from the symbol loop is removed.
                    command.Parameters.Clear();
                    command.CommandText = "vacuum";
                    fileNumber = 1;
                    while (fileNumber <= SettingsStore.GetRetryCount())
                    {
                        lock (this.locker)
                        {
                            // The file number is padded to four digits, so 7 is shown as 0007.
                            this._message = LocalizeHelper.GetText("Optimize weekly subscription No. ", "Optimize weekly subscription No. ") + fileNumber.ToString("d4");
                        }
                        try
                        {
                            connection = DatabaseManager.OpenConnectionWithOptions(ConnectionKind.M, fileNumber, false);
                            command.Connection = connection;
                            command.ExecuteNonQuery();
                            this.progress++;
                            this.percent = (this.progress * 100) / this.maxProgress;
                        }
                        finally
                        {
                            DatabaseManager.CloseConnection(ref connection);
                            connection = null;
                        }
                        fileNumber++;
                    }
                }
                // Repeats the trim and optional VACUUM phases against ConnectionKind.T stores.
                if (SettingsStore.HasEnterpriseLicense())
                {
                    lock (this.locker)
                    {
                        this._message = LocalizeHelper.GetText("Optimizing extended subscription...", "");
                    }
                    this.maxProgress = DatabaseManager.GetSymbolCache().Count;
                    this.progress = 0;
                    this.percent = 0;
                    foreach (SymbolInfo item in DatabaseManager.GetSymbolCache())
                    {
                        try
                        {
                            keepCount = this.symbols.IndexOf(item.Symbol) >= 0 ? this.keepRowsSpecial : this.keepRows;
                            trimThreshold = (int)(keepCount * 1.2);
                            connection = DatabaseManager.OpenConnectionWithOptions(ConnectionKind.T, item.CID, false);
                            command.CommandText = "select count(*) from SecuritiesEOD where (Date is not null) and (SecKey = @p1)";
                            command.Connection = connection;
                            command.Parameters.Clear();
                            DbParameter parameter = command.Parameters.Add("@p1", DbType.String);
                            parameter.Value = item.EncryptedSymbol;
                            if (Convert.ToInt32(command.ExecuteScalar()) >= trimThreshold)
                            {
                                command.CommandText = "delete from SecuritiesEOD where (SecKey = @p1) and (Date is not null) and (Date in (select Date from (select Date from SecuritiesEOD where (SecKey = @p1) order by Date limit -1 offset " + keepCount + ")))";
                                command.ExecuteNonQuery();
                            }
                            this.progress++;
                            this.percent = (this.progress * 100) / this.maxProgress;
                        }
                        finally
                        {
                            DatabaseManager.CloseConnection(ref connection);
                            connection = null;
                        }
                    }
                    if (this.updateAll)
                    {
                        this.maxProgress = SettingsStore.GetRetryCount();
                        this.progress = 0;
                        this.percent = 0;
                        command.Parameters.Clear();
                        command.CommandText = "vacuum";
                        for (int i = 1; i <= SettingsStore.GetRetryCount(); i++)
                        {
                            lock (this.locker)
                            {
                                this._message = LocalizeHelper.GetText("Optimizing extended subscription. Subscription No. ", "") + i.ToString("d4");
                            }
                            try
                            {
                                connection = DatabaseManager.OpenConnectionWithOptions(ConnectionKind.T, i, false);
                                if (connection == null)
                                {
                                    return;
                                }
                                command.Connection = connection;
                                command.ExecuteNonQuery();
                                this.progress++;
                                this.percent = (this.progress * 100) / this.maxProgress;
                            }
                            finally
                            {
                                DatabaseManager.CloseConnection(ref connection);
                                connection = null;
                            }
                        }
                    }
                }
                // In hidden mode the close is marshalled to the UI thread with BeginInvoke,
                // because Worker runs on its own thread. Otherwise a restart message is left for
                // the timer to show.
                lock (this.locker)
                {
                    if (this.hidden)
                    {
                        base.BeginInvoke(new MethodInvoker(this.CloseDialog));
                    }
                    else
                    {
                        this._message = LocalizeHelper.GetText("Please restart your computer and run the software for better performance", "");
                    }
                }
            }
        }
        catch (Exception exception)
        {
            // The failure is logged and the main form is flagged, and the status text keeps
            // whatever message was last set.
            SettingsStore.LogException("An error has occurred during the optimization process", exception);
            MainForm.MarkError();
        }
        finally
        {
            // Clearing this lets the next timer tick re-enable Cancel and stop the timer.
            this.isRun = false;
            if (command != null)
                command.Dispose();
            SettingsStore.SetIsActive(true);
        }
    }

    private void _SleepTimer_Tick(object sender, EventArgs e)
    {
        lock (this.locker)
        {
            this._CurrentStateText.Text = this._message;
        }
        this._ProgressBar.EditValue = this.percent;
        // Shows done and total as seven-digit numbers, for example 0000012 > 0000340.
        this._CommonProgressText.Text = this.progress.ToString("d7") + " > " + this.maxProgress.ToString("d7");
        // Splits elapsed whole seconds into hours, minutes and seconds: 3725 gives 01:02:05.
        int totalSeconds = (int)DateTime.Now.Subtract(this.dtStart).TotalSeconds;
        int seconds = totalSeconds % 60;
        totalSeconds /= 60;
        int minutes = totalSeconds % 60;
        int hours = totalSeconds / 60;
        this._TimerText.Text = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
        // Runs only after the labels have been refreshed, so the final values are shown once
        // before the timer stops.
        if (!this.isRun)
        {
            this._CancelButton.Enabled = true;
            this._OKButton.Enabled = false;
            this._SleepTimer.Enabled = false;
        }
    }

    private void CacheRebuildDialog_Shown(object sender, EventArgs e)
    {
        // Hidden runs start work at once by calling the OK handler with null arguments.
        if (this.hidden)
        {
            this._OKButton_Click(null, null);
        }
    }

    private void _UpdateAll_Click(object sender, EventArgs e)
    {
        // Keeps updateAll in step with the checkbox, though the OK handler reads it again before
        // the work starts.
        this.updateAll = this._UpdateAll.Checked;
    }

    protected override void Dispose(bool disposing)
    {
        // The container owns the sleep timer, so disposing it also disposes the timer.
        if (disposing && this._Container != null)
        {
            this._Container.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and lays out the DevExpress controls. Cancel carries DialogResult.Cancel and is also
    /// the form's CancelButton, so pressing it closes the modal dialog.
    /// </summary>
    private void InitializeComponent()
    {
        this._Container = new Container();
        this._CancelButton = new SimpleButton();
        this._OKButton = new SimpleButton();
        this._UpdateAll = new CheckEdit();
        this._CurrentStateLabel = new LabelControl();
        this._CommonProgressLabel = new LabelControl();
        this._ProgressBar = new ProgressBarControl();
        this._CurrentStateText = new LabelControl();
        this._CommonProgressText = new LabelControl();
        this._SleepTimer = new System.Windows.Forms.Timer(this._Container);
        this._TimerText = new LabelControl();
        ((ISupportInitialize)this._UpdateAll.Properties).BeginInit();
        ((ISupportInitialize)this._ProgressBar.Properties).BeginInit();
        base.SuspendLayout();
        this._CancelButton.Anchor = AnchorStyles.Bottom;
        this._CancelButton.DialogResult = DialogResult.Cancel;
        this._CancelButton.ImageIndex = 9;
        this._CancelButton.Location = new Point(214, 213);
        this._CancelButton.Name = "";
        this._CancelButton.Size = new Size(75, 23);
        this._CancelButton.TabIndex = 6;
        this._CancelButton.Text = "";
        this._OKButton.Anchor = AnchorStyles.Bottom;
        this._OKButton.ImageIndex = 6;
        this._OKButton.Location = new Point(133, 213);
        this._OKButton.Name = "";
        this._OKButton.Size = new Size(75, 23);
        this._OKButton.TabIndex = 5;
        this._OKButton.Text = "";
        this._OKButton.Click += new EventHandler(this._OKButton_Click);
        this._UpdateAll.Location = new Point(27, 38);
        this._UpdateAll.Name = "";
        this._UpdateAll.Properties.Appearance.Font = new Font("", 8.25f, FontStyle.Bold);
        this._UpdateAll.Properties.Appearance.ForeColor = Color.MidnightBlue;
        this._UpdateAll.Properties.Appearance.Options.UseFont = true;
        this._UpdateAll.Properties.Appearance.Options.UseForeColor = true;
        this._UpdateAll.Properties.AutoWidth = true;
        this._UpdateAll.Properties.Caption = "";
        this._UpdateAll.Size = new Size(250, 19);
        this._UpdateAll.TabIndex = 9;
        this._UpdateAll.Click += new EventHandler(this._UpdateAll_Click);
        this._CurrentStateLabel.Appearance.Font = new Font("", 8.25f, FontStyle.Bold | FontStyle.Italic);
        this._CurrentStateLabel.Appearance.ForeColor = Color.Red;
        this._CurrentStateLabel.Appearance.Options.UseFont = true;
        this._CurrentStateLabel.Appearance.Options.UseForeColor = true;
        this._CurrentStateLabel.Appearance.Options.UseTextOptions = true;
        this._CurrentStateLabel.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
        this._CurrentStateLabel.ImeMode = ImeMode.NoControl;
        this._CurrentStateLabel.Location = new Point(29, 63);
        this._CurrentStateLabel.Name = "";
        this._CurrentStateLabel.Size = new Size(295, 13);
        this._CurrentStateLabel.TabIndex = 7;
        this._CurrentStateLabel.Text = "";
        this._CommonProgressLabel.Appearance.Font = new Font("", 8.25f, FontStyle.Italic);
        this._CommonProgressLabel.Appearance.Options.UseFont = true;
        this._CommonProgressLabel.Appearance.Options.UseTextOptions = true;
        this._CommonProgressLabel.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
        this._CommonProgressLabel.ImeMode = ImeMode.NoControl;
        this._CommonProgressLabel.Location = new Point(29, 82);
        this._CommonProgressLabel.Name = "";
        this._CommonProgressLabel.Size = new Size(287, 13);
        this._CommonProgressLabel.TabIndex = 7;
        this._CommonProgressLabel.Text = "";
        this._ProgressBar.Location = new Point(12, 127);
        this._ProgressBar.Name = "";
        this._ProgressBar.Size = new Size(398, 18);
        this._ProgressBar.TabIndex = 172;
        this._CurrentStateText.Appearance.Font = new Font("", 8.25f, FontStyle.Bold);
        this._CurrentStateText.Appearance.Options.UseFont = true;
        this._CurrentStateText.Location = new Point(12, 108);
        this._CurrentStateText.Name = "";
        this._CurrentStateText.Size = new Size(0, 13);
        this._CurrentStateText.TabIndex = 173;
        this._CommonProgressText.Appearance.Font = new Font("", 8.25f, FontStyle.Bold);
        this._CommonProgressText.Appearance.ForeColor = Color.MediumBlue;
        this._CommonProgressText.Appearance.Options.UseFont = true;
        this._CommonProgressText.Appearance.Options.UseForeColor = true;
        this._CommonProgressText.Location = new Point(182, 151);
        this._CommonProgressText.Name = "";
        this._CommonProgressText.Size = new Size(24, 13);
        this._CommonProgressText.TabIndex = 173;
        this._CommonProgressText.Text = "";
        this._SleepTimer.Interval = 900;
        this._SleepTimer.Tick += new EventHandler(this._SleepTimer_Tick);
        this._TimerText.Appearance.Font = new Font("", 8.25f, FontStyle.Bold);
        this._TimerText.Appearance.ForeColor = Color.MediumBlue;
        this._TimerText.Appearance.Options.UseFont = true;
        this._TimerText.Appearance.Options.UseForeColor = true;
        this._TimerText.Location = new Point(12, 151);
        this._TimerText.Name = "";
        this._TimerText.Size = new Size(24, 13);
        this._TimerText.TabIndex = 173;
        this._TimerText.Text = "";
        base.AcceptButton = this._OKButton;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.CancelButton = this._CancelButton;
        base.ClientSize = new Size(422, 248);
        base.ControlBox = false;
        base.Controls.Add(this._TimerText);
        base.Controls.Add(this._CommonProgressText);
        base.Controls.Add(this._CurrentStateText);
        base.Controls.Add(this._ProgressBar);
        base.Controls.Add(this._UpdateAll);
        base.Controls.Add(this._CommonProgressLabel);
        base.Controls.Add(this._CurrentStateLabel);
        base.Controls.Add(this._CancelButton);
        base.Controls.Add(this._OKButton);
        this.SetBottomPanel(true);
        base.FormBorderStyle = FormBorderStyle.FixedDialog;
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = "An error has occurred during the optimization process";
        this.Text = "";
        this.Shown += new EventHandler(this.CacheRebuildDialog_Shown);
        ((ISupportInitialize)this._UpdateAll.Properties).EndInit();
        ((ISupportInitialize)this._ProgressBar.Properties).EndInit();
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    /// <summary>
    /// Target of the worker's BeginInvoke, so Close runs on the UI thread.
    /// </summary>
    private void CloseDialog()
    {
        base.Close();
    }
}
