/*
 * A DevExpress user control that keeps a busy flag, which outside code reads and sets through a
 * method pair, and passes messages and exceptions on to static helpers of BaseForm.
 */
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System;
using System.ComponentModel;
using System.Windows.Forms;

public sealed class BusyAwareControl : DevExpress.XtraEditors.XtraUserControl
{
    private System.ComponentModel.IContainer components;

    protected bool IsLoading;

    /// <summary>
    /// A plain field with no locking and no change event, so SetIsBusy simply overwrites it and the
    /// last caller wins.
    /// </summary>
    protected bool IsBusy;


    public BusyAwareControl()
    {
        this.InitializeComponent();
    }


    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }


    private void InitializeComponent()
    {
        base.SuspendLayout();
        base.Name = CallerInspector.GetString(-1676008595);
        base.ResumeLayout(false);
    }


    public bool GetIsBusy()
    {
        return this.IsBusy;
    }


    public void SetIsBusy(bool value)
    {
        this.IsBusy = value;
    }


    protected void ShowMessage(string caption, string text)
    {
        BaseForm.ShowLocalizedMessage(caption, text);
    }


    /// <summary>
    /// The exception goes to the BaseForm helper rather than being shown here, so this control
    /// reports errors the same way the forms that use that helper do.
    /// </summary>
    protected void ShowError(System.Exception exception)
    {
        BaseForm.ShowExceptionSafe(exception);
    }


    public void OnStarting()
    {
    }


    public void OnStopping()
    {
    }
}
