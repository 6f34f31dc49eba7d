/*
 * Provides a DevExpress base form that windows can derive from. It adds a form mode with change
 * notification, an optional thin separator near the bottom, Escape handling, localized message
 * boxes, and layout save and restore. SetState notifies listeners and then recomputes tab stops
 * over the whole control tree, so read-only editors are skipped by Tab in the new mode. The static
 * message helpers use MainForm.GetInstance() as owner and re-run themselves on its thread when
 * called from elsewhere. SaveLayout and RestoreLayout exchange one semicolon-separated string of
 * position, size and window state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using WelreTro.Utils;

public class BaseForm : XtraForm
{
    private IContainer components;
    /// <summary>
    /// Listeners added and removed through AddStateChanged and RemoveStateChanged; SetState raises
    /// it only when the mode actually changes.
    /// </summary>
    private EventHandler evtStateChanged;
    protected FormMode state;
    /// <summary>
    /// Set by MarkClosing; once true, ShowLocalizedWarning and ShowErrorText show nothing, so
    /// errors raised during shutdown produce no dialogs. The static helpers do not check it.
    /// </summary>
    protected bool isClosing;
    private bool isBottomPanelShown;
    /// <summary>
    /// Separator built by SetBottomPanel(true); null while the panel is hidden.
    /// </summary>
    private PanelControl panel1;
    /// <summary>
    /// While any listener is attached, Escape raises this event instead of closing the form.
    /// </summary>
    private EventHandler evtEscapePressed;
    /// <summary>
    /// Starts true; when false, SaveLayout returns an empty string.
    /// </summary>
    private bool layoutPersisted = true;

    public BaseForm()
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

    /// <summary>
    /// Synchronized locks on this instance, so adds and removes from different threads do not lose
    /// listeners; SetState raises the event without taking that lock.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddStateChanged(EventHandler aListener)
    {
        evtStateChanged += aListener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveStateChanged(EventHandler aListener)
    {
        evtStateChanged -= aListener;
    }

    public FormMode GetState()
    {
        return state;
    }

    public void SetState(FormMode newState)
    {
        // Setting the current mode again does nothing: no listener fires and tab stops are not
        // recomputed.
        if (this.state != newState)
        {
            this.state = newState;
            if (evtStateChanged != null)
            {
                // Listeners run before OnStateChanged, so they see the new mode while tab stops
                // still reflect the old one.
                evtStateChanged(this, new EventArgs());
            }
            OnStateChanged();
        }
    }

    /// <summary>
    /// KeyPreview lets the form's KeyDown see keys before the focused child control, which is what
    /// lets Escape work from any field.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseForm));
        this.SuspendLayout();
        // 
        // BaseForm
        // 
        this.ClientSize = new System.Drawing.Size(377, 241);
        this.DoubleBuffered = true;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.KeyPreview = true;
        this.Name = "XtraFormEx";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Shown += new System.EventHandler(this.XtraFormEx_Shown);
        this.Activated += new System.EventHandler(this.XtraFormEx_Activated);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.XtraFormEx_FormClosing);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.XtraFormEx_KeyDown);
        this.ResumeLayout(false);

    }

    public bool IsBottomPanelShown()
    {
        return isBottomPanelShown;
    }

    public void SetBottomPanel(bool setting)
    {
        // Repeating the current setting does nothing; each flip removes any existing panel, and
        // showing builds a new one.
        if (this.isBottomPanelShown != setting)
        {
            this.isBottomPanelShown = setting;

            if (this.panel1 != null)
            {
                this.Controls.Remove(this.panel1);
                this.panel1 = null;
            }

            if (setting)
            {
                this.panel1 = new DevExpress.XtraEditors.PanelControl();
                // The panel is 2 pixels tall and sits 80 pixels above the form's bottom edge; it
                // starts 10 pixels left of the client area and is 20 pixels wider than the form,
                // so its ends are clipped and it reads as a full-width line. Example: a 377 by 300
                // form puts it at (-10, 220) with width 397. The anchors keep it there on resize.
                this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
                this.panel1.Location = new System.Drawing.Point(-10, this.Height - 80);
                this.panel1.Name = "panel1";
                this.panel1.Size = new System.Drawing.Size(this.Width + 20, 2);
                this.Controls.Add(this.panel1);
            }
        }
    }

    /// <summary>
    /// Suppresses this form's instance error dialogs from now on and passes its window handle to
    /// AppInfo.CloseForm.
    /// </summary>
    public void MarkClosing()
    {
        this.isClosing = true;
        AppInfo.CloseForm(this.Handle);
    }

    /// <summary>
    /// The message helpers take a localization key plus a fallback text and resolve both through
    /// LocalizeHelper.GetText. The instance versions use this form as owner; the OnWindow versions
    /// accept any owner.
    /// </summary>
    protected DialogResult ShowMessage(string textKey, string textValue)
    {
        return this.ShowMessageWithCaption(textKey, textValue, "Common:Information", "Information");
    }

    protected static DialogResult ShowMessageOnWindow(IWin32Window owner, string textKey, string textValue)
    {
        return ShowMessageWithCaptionOnWindow(owner, textKey, textValue, "Common:Information", "Information");
    }

    protected DialogResult ShowMessageWithCaption(string textKey, string textValue, string captionKey, string captionValue)
    {
        return this.ShowMessageBox(textKey, textValue, captionKey, captionValue, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    protected static DialogResult ShowMessageWithCaptionOnWindow(IWin32Window owner, string textKey, string textValue, string captionKey, string captionValue)
    {
        return ShowMessageBoxOnWindow(owner, textKey, textValue, captionKey, captionValue, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    public DialogResult ShowMessageBox(string textKey, string textValue, string captionKey, string captionValue, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        return ShowMessageBoxOnWindow(this, textKey, textValue, captionKey, captionValue, buttons, icon);
    }

    public static DialogResult ShowMessageBoxOnWindow(IWin32Window owner, string textKey, string textValue, string captionKey, string captionValue, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        return XtraMessageBox.Show(owner, LocalizeHelper.GetText(textKey, textValue), LocalizeHelper.GetText(captionKey, captionValue), buttons, icon);
    }

    /// <summary>
    /// Shows text and caption exactly as given, with no localization.
    /// </summary>
    public static DialogResult ShowMessageWithButtonsOnWindow(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        return XtraMessageBox.Show(owner, text, caption, buttons, icon);
    }

    public DialogResult ShowMessageWithButtons(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        return ShowMessageWithButtonsOnWindow(this, text, caption, buttons, icon);
    }

    protected void ShowLocalizedWarning(string textKey, string textValue)
    {
        // Shows only at run time, never in the designer, and never after MarkClosing.
        if (LicenseManager.UsageMode == LicenseUsageMode.Runtime && !isClosing)
        {
            XtraMessageBox.Show(this, LocalizeHelper.GetText(textKey, textValue), LocalizeHelper.GetText("Common:Error", "Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    protected void ShowErrorText(string text)
    {
        if (LicenseManager.UsageMode == LicenseUsageMode.Runtime && !isClosing)
        {
            XtraMessageBox.Show(this, text, LocalizeHelper.GetText("Common:Error", "Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    /// <summary>
    /// Only one level is unwrapped. Example: a TargetInvocationException wrapping an IOException
    /// shows "System.IO.IOException: " followed by the IOException's message.
    /// </summary>
    protected void ShowException(Exception exc)
    {
        if (exc.InnerException != null)
        {
            exc = exc.InnerException;
        }
        this.ShowErrorText(exc.GetType().ToString() + ": " + exc.Message);
    }

    /// <summary>
    /// When called off the main form's thread, it re-runs itself through Invoke, which blocks the
    /// caller until the dialog closes. With no main form, the dialog is shown on the calling thread
    /// with a null owner.
    /// </summary>
    public static void ShowLocalizedMessage(string textKey, string textValue)
    {
        if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
        {
            if (MainForm.GetInstance() != null && MainForm.GetInstance().InvokeRequired)
            {
                MainForm mainForm = MainForm.GetInstance();
                mainForm.Invoke((MethodInvoker)delegate { ShowLocalizedMessage(textKey, textValue); });
                return;
            }
            XtraMessageBox.Show(MainForm.GetInstance(), LocalizeHelper.GetText(textKey, textValue), LocalizeHelper.GetText("Common:Error", "Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    /// <summary>
    /// Same thread handling as ShowLocalizedMessage, but the message is shown as given.
    /// </summary>
    public static void ShowMessageSafe(string message)
    {
        if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
        {
            if (MainForm.GetInstance() != null && MainForm.GetInstance().InvokeRequired)
            {
                MainForm mainForm = MainForm.GetInstance();
                mainForm.Invoke((MethodInvoker)delegate { ShowMessageSafe(message); });
                return;
            }
            XtraMessageBox.Show(MainForm.GetInstance(), message, LocalizeHelper.GetText("Common:Error", "Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    public static void ShowExceptionSafe(Exception exc)
    {
        if (exc.InnerException != null)
        {
            exc = exc.InnerException;
        }
        ShowMessageSafe(exc.GetType().ToString() + ": " + exc.Message);
    }

    /// <summary>
    /// NotLoggedIn and KickedOut show nothing; any other status, success included, is shown as
    /// "Status: Message".
    /// </summary>
    public static void ShowResponseError(LoginResponse response)
    {
        if (response.Status == ResultCode.NotLoggedIn || response.Status == ResultCode.KickedOut)
        {
            return;
        }
        ShowMessageSafe(string.Concat(response.Status, ": ", response.Message));
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddEscapePressed(EventHandler aListener)
    {
        evtEscapePressed += aListener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveEscapePressed(EventHandler aListener)
    {
        evtEscapePressed -= aListener;
    }

    private void XtraFormEx_KeyDown(object sender, KeyEventArgs e)
    {
        // KeyData includes modifier keys, so only a plain Escape matches; Shift+Escape does not.
        if (e.KeyData == Keys.Escape)
        {
            if (evtEscapePressed != null)
            {
                evtEscapePressed(this, new EventArgs());
                return;
            }
            this.Close();
        }
    }

    private void OnStateChanged()
    {
        ApplyTabStops(this);
    }

    /// <summary>
    /// Walks the control tree depth-first. Each DevExpress editor becomes a tab stop only when it
    /// is not read-only; other controls keep their TabStop, but their children are still visited.
    /// </summary>
    private static void ApplyTabStopsTo(Control control)
    {
        if (control == null)
        {
            return;
        }
        if (control is BaseEdit)
        {
            control.TabStop = !(((BaseEdit)control).Properties.ReadOnly);
        }
        if (control.Controls != null)
        {
            foreach (Control childControl in control.Controls)
            {
                ApplyTabStopsTo(childControl);
            }
        }
    }

    public static void ApplyTabStops(Control control)
    {
        ApplyTabStopsTo(control);
    }

    public bool IsLayoutPersisted()
    {
        return layoutPersisted;
    }

    public void SetLayoutPersisted(bool value)
    {
        this.layoutPersisted = value;
    }

    /// <summary>
    /// Reads "Left;Top;Width;Height;WindowState[;extra]" as SaveLayout writes it, with the state
    /// given by enum name such as "Maximized"; an unknown name leaves WindowState unchanged. Fewer
    /// than four fields return null and change nothing. Non-numeric numbers make int.Parse throw.
    /// Example: "10;20;800;600;Normal;grid" moves and sizes the form and returns "grid" for a
    /// derived form to use.
    /// </summary>
    public virtual string RestoreLayout(string config)
    {
        string[] parmList = config.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        if (parmList.Length < 4)
        {
            return null;
        }
        this.Left = int.Parse(parmList[0]);
        this.Top = int.Parse(parmList[1]);
        this.Width = int.Parse(parmList[2]);
        this.Height = int.Parse(parmList[3]);
        string windowState = parmList[4];
        if (windowState == FormWindowState.Maximized.ToString())
        {
            this.WindowState = FormWindowState.Maximized;
        }
        else if (windowState == FormWindowState.Normal.ToString())
        {
            this.WindowState = FormWindowState.Normal;
        }
        else if (windowState == FormWindowState.Minimized.ToString())
        {
            this.WindowState = FormWindowState.Minimized;
        }
        if (parmList.Length > 5)
        {
            return parmList[5];
        }
        return null;
    }

    /// <summary>
    /// Produces, for example, "10;20;800;600;Normal"; an override can append a sixth field that
    /// RestoreLayout returns.
    /// </summary>
    public virtual string SaveLayout()
    {
        if (IsLayoutPersisted() == false)
        {
            return string.Empty;
        }
        return string.Format("{0};{1};{2};{3}", this.Left, this.Top, this.Width, this.Height) + ";" + this.WindowState;
    }

    private void XtraFormEx_FormClosing(object sender, FormClosingEventArgs e)
    {
    }

    private void XtraFormEx_Shown(object sender, EventArgs e)
    {
    }

    private void XtraFormEx_Activated(object sender, EventArgs e)
    {
    }
}
