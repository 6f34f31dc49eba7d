/*
 * Shows one notification in an embedded WebBrowser. On load the form takes its caption from the
 * item and asks TradingApi.GetNotice for the notice, passing OnNotificationLoaded as the callback.
 * That callback wraps the response in a UiInvokeState and runs its Apply on the UI thread. The
 * Navigating handler keeps the browser on its page while allowNavigation is false, and hands web
 * and mail links to the system instead.
 */
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

public sealed partial class NotificationBrowserForm : BaseForm
{
    /// <summary>
    /// While true, every navigation proceeds inside the browser. OnFormLoad sets it before the
    /// notice is fetched.
    /// </summary>
    private bool allowNavigation;

    private NotificationItem notification;

    private string content;

    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.WebBrowser webBrowser;


    public NotificationBrowserForm(NotificationItem item)
    {
        this.content = System.String.Empty;
        this.InitializeComponent();
        this.notification = item;
    }


    private void OnCloseClick(object sender, System.EventArgs e)
    {
        base.Close();
    }


    /// <summary>
    /// Navigations that target a named frame always pass.
    /// </summary>
    private void OnBrowserNavigating(object sender, System.Windows.Forms.WebBrowserNavigatingEventArgs e)
    {
        if (this.allowNavigation || !System.String.IsNullOrEmpty(e.TargetFrameName))
        {
            return;
        }
        // Cancel is set before the URI checks, so relative or unsupported links are blocked as
        // well and simply do nothing.
        e.Cancel = true;
        System.Uri url = e.Url;
        if (url == null || !url.IsAbsoluteUri)
        {
            return;
        }
        // Only absolute http, https and mailto URIs are handed to Process.Start. For example, a
        // click on a mailto link opens the mail handler while the form stays on its page.
        if (url.Scheme == System.Uri.UriSchemeHttp || url.Scheme == System.Uri.UriSchemeHttps || url.Scheme == System.Uri.UriSchemeMailto)
        {
            System.Diagnostics.Process.Start(url.ToString());
        }
    }


    private void OnFormLoad(object sender, System.EventArgs e)
    {
        this.allowNavigation = true;
        base.Text = this.notification.Title;
        TradingApi.GetNotice(this.notification.NotificationId, null, new TradingApi.ResultCallback(this.OnNotificationLoaded));
    }


    /// <summary>
    /// This may run on a worker thread. Only the response and this form are passed on to Apply.
    /// BeginInvoke queues it without blocking the caller, and on the UI thread it runs directly.
    /// </summary>
    private void OnNotificationLoaded(string code, string message, object userState, LoginResponse response)
    {
        System.Windows.Forms.MethodInvoker invoker;
        NotificationBrowserForm.UiInvokeState state = new NotificationBrowserForm.UiInvokeState();
        state.Response = response;
        state.Owner = this;
        invoker = new System.Windows.Forms.MethodInvoker(state.Apply);
        if (base.InvokeRequired)
        {
            base.BeginInvoke(invoker);
            return;
        }
        invoker.Invoke();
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationBrowserForm));
        this.webBrowser = new System.Windows.Forms.WebBrowser();
        base.SuspendLayout();
        resources.ApplyResources(this.webBrowser, CallerInspector.GetString(-1676003054));
        this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
        this.webBrowser.Name = CallerInspector.GetString(-1676003054);
        this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.OnBrowserNavigating);
        resources.ApplyResources(this, CallerInspector.GetString(-1676008747));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.Controls.Add(this.webBrowser);
        base.Name = CallerInspector.GetString(-1676002846);
        this.Load += new System.EventHandler(this.OnFormLoad);
        base.ResumeLayout(false);
    }


    private sealed partial class UiInvokeState
    {
        /// <summary>
        /// Carries the form and the response into Apply, so the call can be marshalled as a
        /// parameterless MethodInvoker.
        /// </summary>
        public NotificationBrowserForm Owner;

        public LoginResponse Response;
    }
}
